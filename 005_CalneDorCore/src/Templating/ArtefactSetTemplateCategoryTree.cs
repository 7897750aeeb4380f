/*
 * Fetches the category tree from the repository as a read-only list of top-level nodes, each
 * carrying its own descendants. The factory triggers a data-portal fetch that injects the
 * repository. The loader then turns each returned DTO into a node through a child fetch. Fetching
 * is limited to users in the Users role.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateCategoryTree :
        ReadOnlyListBase<ArtefactSetTemplateCategoryTree, ArtefactSetTemplateCategoryTreeNode>

    {
        #region Constructors

        private ArtefactSetTemplateCategoryTree() { /* require use of factory methods */ }

        #endregion

        #region Factory methods

        public static async Task<ArtefactSetTemplateCategoryTree> GetArtefactSetTemplateCategoryTreeAsync()
        {
            return await DataPortal.FetchAsync<ArtefactSetTemplateCategoryTree>();
        }

        #endregion

        #region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(ArtefactSetTemplateCategoryTree), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }

        #endregion
        
        #region Data Access

        [Fetch]
        private async Task DataPortal_Fetch([Inject] IArtefactSetTemplateCategoryRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            var nodeDTOs = await repository.FetchTreeAsync();
            LoadObjects(nodeDTOs);
        }

        private void LoadObjects(IList<ArtefactSetTemplateCategoryTreeNodeDTO> items)
        {
            // Change notifications are suspended and the list unlocked only while loading; both
            // are then put back so that consumers receive a finished, locked list.
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach (var item in items)
            {
                // Each child fetch builds one node, and that node fetches its own Children, so the
                // whole subtree under each item is loaded here.
                Add(DataPortal.FetchChild<ArtefactSetTemplateCategoryTreeNode>(item));
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }

        #endregion
    }
}
