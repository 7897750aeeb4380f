using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <inheritdoc />
    /// <remarks>
    /// This is an editable child list object.<br />
    /// This is a generated base class of <see cref="ArtefactTemplateHelperEdits" /> business object.
    /// </remarks>
    [Serializable]
    public partial class ArtefactTemplateHelperEdits : BusinessListBase<ArtefactTemplateHelperEdits, ArtefactTemplateHelperEdit>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtefactTemplateHelperEdits" /> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        private ArtefactTemplateHelperEdits()
        {
            // Use factory methods instead of this constructor
        }

        #endregion Constructor

        #region Data Access

        /// <summary>
        /// Loads a <see cref="ArtefactTemplateHelperEdits" /> object from the database.
        /// </summary>
        /// <param name="repository">The Artefact Template repository to use.</param>
        /// <param name="parentId">The Item id for the template number.</param>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IArtefactTemplateHelperRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var dtos = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(dtos);
        }

        /// <summary>
        /// Loads all <see cref="ArtefactTemplateHelperEdit" /> items of the given DTOs.
        /// </summary>
        /// <param name="items">The list of DTOs to use.</param>
        private async Task LoadObjectsAsync(System.Collections.Generic.IList<ArtefactTemplateHelperDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            foreach (var dto in items)
            {
                var item = await DataPortal.FetchChildAsync<ArtefactTemplateHelperEdit>(dto);
                Add(item);
            }
            RaiseListChangedEvents = raiseEvents;
        }

        #endregion Data Access
    }
}
