using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// ArtefactTemplateList (read only list).<br />
    /// This is a generated base class of <see cref="ArtefactTemplateList"/> business object.
    /// </summary>
    /// <remarks>
    /// The items of the collection are <see cref="ArtefactTemplateInfo"/> objects.
    /// </remarks>
    [Serializable]
    public class ArtefactTemplateList : ReadOnlyListBase<ArtefactTemplateList, ArtefactTemplateInfo>
    {
        #region Factory Methods

        /// <summary>
        /// Factory method. Loads a <see cref="ArtefactTemplateList"/> collection.
        /// </summary>
        /// <returns>A reference to the fetched <see cref="ArtefactTemplateList"/> collection.</returns>
        public static async Task<ArtefactTemplateList> GetArtefactTemplateListAsync()
        {
            return await DataPortal.FetchAsync<ArtefactTemplateList>();
        }

        #endregion

        #region Authorization Rules

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            
                Csla.Rules.BusinessRules.AddRule(typeof(ArtefactTemplateList), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.EditObject, "Users"));
        }

        #endregion

        #region Constructor

        private ArtefactTemplateList()
        { 
            /* Use factory methods and do not use direct creation. */ 
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Load a ArtefactTemplateList collection from the database.
        /// </summary>
        /// <param name="repository"></param>
        /// <returns>A reference to the fetched <see cref="ArtefactTemplateList"/> collection.</returns>
        [Fetch]
        private async Task DataPortal_Fetch([Inject] IArtefactTemplateRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            IList<ArtefactTemplateDTO> items = await repository.FetchListAsync();
            await LoadObjects(items);
        }

        /// <summary>
        /// Loads <see cref="ArtefactTemplateList"/> collection from the supplied data transfer objects (DTO).
        /// </summary>
        /// <param name="items">The list of data transfer objects (DTOs) - a ArtefactTemplateList.</param>
        private async Task LoadObjects(IList<ArtefactTemplateDTO> items)
        {
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<ArtefactTemplateInfo>(item);
                Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }

        #endregion
    }
}
