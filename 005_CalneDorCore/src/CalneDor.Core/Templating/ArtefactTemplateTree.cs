using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// Class that holds the tree structure for the templates available for each artefact type.
    /// This is because each artefact has a different template validation.
    /// </summary>
    [Serializable]
    public class ArtefactTemplateTree  : ReadOnlyListBase<ArtefactTemplateTree, ArtefactTemplateTreeNode>
    {
        #region Constructor
        private ArtefactTemplateTree()
        {
            // Use factory methods and do not use direct creation.
        }
        #endregion Constructor

        #region Editing business object factory
        /// <summary>
        /// Returns the template tree for a specific purpose
        /// </summary>
        /// <param name="purpose">Purpose for which the template tree is required.</param>
        /// <returns>Tree of available templates</returns>
        public static async Task<ArtefactTemplateTree> GetArtefactTemplateTreeAsync(TemplatePurposes purpose)
        {
            return await DataPortal.FetchAsync<ArtefactTemplateTree>(purpose);
        }
        #endregion Editing business object factory

        #region Authorization
        /// <summary>
        /// Define user permission authorization rules for this Class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Fetch CanExecuteMethod rules.
            BusinessRules.AddRule(typeof (ArtefactTemplateTree),
                new IsInRole(AuthorizationActions.GetObject, "Users"));
        }
        #endregion Authorization

        #region Business logic
        #endregion Business logic

        #region Criteria
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            #region Emplicit property definitions
            private static readonly PropertyInfo<int> _designVersionIdProperty =
                RegisterProperty<int>(nameof(DesignVersionId));

            public int DesignVersionId
            {
                get { return ReadProperty(_designVersionIdProperty); }
                private set { LoadProperty(_designVersionIdProperty, value); }
            }
            #endregion


            public Criteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }
        }
        #endregion Criteria

        #region Authorization
        #endregion Authorization

        #region Business logic
        #endregion Business logic

        #region Data Access
        /// <summary>
        /// Loads child objects.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="purpose">Purpose for which the template tree is required.</param>
        /// <param name="repository">Injected artefact template repository.</param>
        /// <exception cref="ArgumentNullException">Thrown when the injected repository is null.</exception>
        /// <returns>Task to allow the async server side data portal to await completion of this method before returning to the client side.</returns>
        [Fetch]
        private async Task DataPortal_Fetch(
            TemplatePurposes purpose,
            [Inject] IArtefactTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var nodes = await repository.FetchTreeAsync();
            await LoadObjects(nodes, purpose);
        }

        /// <summary>
        /// Loads a collection of <see cref="ArtefactTemplateTreeNode"/>. Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="items">Data Transfer Object for the collection of <see cref="ArtefactTemplateTreeNode"/></param>
        /// <param name="purpose">Purpose for which the template tree is required.</param>
        /// <returns>The awaitable task.</returns>
        private async Task LoadObjects(System.Collections.Generic.IList<ArtefactTemplateTreeNodeDTO> items, TemplatePurposes purpose)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach (var item in items)
            {
                if (purpose == TemplatePurposes.Design && item.IsEnabled == false)
                    continue;
                
                var node = await DataPortal.FetchChildAsync<ArtefactTemplateTreeNode>(item, purpose);
                Add(node);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion Data Access
    }
}
