using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <inheritdoc />
    /// <remarks>
    /// This is a read-only list object.<br />
    /// This is a generated base class
    /// of <see cref="ArtefactTemplateHelperList" /> business objects.<br />
    /// This is a collection of ArtefactTemplateHelperInfo objects.
    /// </remarks>
    [Serializable]
    public partial class ArtefactTemplateHelperList : ReadOnlyListBase<ArtefactTemplateHelperList, ArtefactTemplateHelperInfo>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtefactTemplateHelperList" /> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        private ArtefactTemplateHelperList()
        {
            // Use factory methods instead of this constructor
        }

        #endregion Constructor

        #region Data Access

        /// <summary>
        /// Loads a <see cref="ArtefactTemplateHelperList" /> object from the database.
        /// </summary>
        /// <param name="repository">The Artefact Template repository to use.</param>
        /// <param name="parentId">The Item id for the template number.</param>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IArtefactTemplateHelperInfoRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var dtos = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(dtos);
        }

        /// <summary>
        /// Loads all <see cref="ArtefactTemplateHelperInfo" /> items for the given DTOs.
        /// </summary>
        /// <param name="items">The list of DTOs to process.</param>
        private async Task LoadObjectsAsync(System.Collections.Generic.IList<ArtefactTemplateHelperInfoDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var dto in items)
            {
                var item = await DataPortal.FetchChildAsync<ArtefactTemplateHelperInfo>(dto);
                Add(item);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }

        #endregion Data Access
    }
}
