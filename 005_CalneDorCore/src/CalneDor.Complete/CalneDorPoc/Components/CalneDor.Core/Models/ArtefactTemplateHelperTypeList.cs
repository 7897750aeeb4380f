/*
 * Loads every artefact template helper type into a read-only list of
 * ArtefactTemplateHelperTypeInfo items. The static factory calls the data portal's fetch, which
 * gets all DTOs from the injected repository and turns each into a child item. Reading the list
 * requires the Users role.
 */
using System;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;
using System.ComponentModel;
using System.Collections.Generic;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactTemplateHelperTypeList : ReadOnlyListBase<ArtefactTemplateHelperTypeList, ArtefactTemplateHelperTypeInfo>
    {
        #region Constructors
        private ArtefactTemplateHelperTypeList() { }
        #endregion

        #region Factory Methods

        public async static Task<ArtefactTemplateHelperTypeList> GetArtefactTemplateHelperTypeListAsync()
        {            
            return await DataPortal.FetchAsync<ArtefactTemplateHelperTypeList>();
        }
        
        #endregion

        #region Business Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(ArtefactTemplateHelperTypeList), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }

        #endregion

        #region Data Access Portal

        [Fetch]
        private async Task DataPortal_FetchAsync([Inject] IArtefactTemplateHelperTypeRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            var data = await repository.FetchListAsync();

            await LoadObjectsAsync(data);
        }
        
        private async System.Threading.Tasks.Task LoadObjectsAsync(IList<ArtefactTemplateHelperTypeDTO> items)
        {
            // Saves the current event setting so it can be restored. Turning events off avoids
            // raising one ListChanged event per Add.
            var raiseEvents = this.RaiseListChangedEvents;

            this.RaiseListChangedEvents = false;

            // The list must be opened for Add and closed again afterwards. An empty repository
            // result leaves an empty list that is still read-only.
            this.IsReadOnly = false;

            foreach (var item in items)
            {
                // Each DTO goes through the child data portal, which runs the item's [FetchChild]
                // method.
                var obj = await DataPortal.FetchChildAsync<ArtefactTemplateHelperTypeInfo>(item);
                Add(obj);
            }

            this.IsReadOnly = true;

            this.RaiseListChangedEvents = raiseEvents;
        }

        #endregion

    }
}
