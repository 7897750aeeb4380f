using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Design.Discovery;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class ArtefactTree : ReadOnlyListBase<ArtefactTree, IArtefactTreeNode>, IArtefactTreeNodes
    {
        #region Factory Methods

        /// <summary>
        /// Factory method. Loads a <see cref="ArtefactTree"/> object.
        /// </summary>
        /// <param name="designVersionId">The primary key of the ArtefactTree to fetch.</param>
        /// <returns>A reference to the fetched <see cref="ArtefactTree"/> object.</returns>
        public static async Task<ArtefactTree> GetArtefactTreeAsync(int designVersionId)
        {
            return await DataPortal.FetchAsync<ArtefactTree>(new Criteria(designVersionId, ParentTypes.All));
        }

        /// <summary>
        /// Factory method. Loads a <see cref="ArtefactTree"/> object.
        /// </summary>
        /// <param name="designVersionId">The primary key of the ArtefactTree to fetch.</param>
        /// <param name="minimumArtefactType">The minimum artefact type to include in the tree.</param>
        /// <returns>A reference to the fetched <see cref="ArtefactTree"/> object.</returns>
        public static async Task<ArtefactTree> GetArtefactTreeAsync(int designVersionId, ArtefactTypes minimumArtefactType)
        {
            var requiredArtefactTypes = ParentTypesConverter.FromMinimumArtefactType(minimumArtefactType);

            return await DataPortal.FetchAsync<ArtefactTree>(new Criteria(designVersionId, requiredArtefactTypes));
        }
        #endregion

        #region Authorization Rules

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(ArtefactTree), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }
        #endregion

        #region Data Portal

        #region Criteria

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId
            {
                get => ReadProperty(_designVersionIdProperty);
                private set => LoadProperty(_designVersionIdProperty, value);
            }

            private static readonly PropertyInfo<ParentTypes> _artefactTypesProperty = RegisterProperty<ParentTypes>(nameof(RequiredArtefactTypes));
            public ParentTypes RequiredArtefactTypes
            {
                get => ReadProperty(_artefactTypesProperty);
                private set => LoadProperty(_artefactTypesProperty, value);
            }

            public Criteria(int designVersionId, ParentTypes requiredArtefactTypes)
            {
                DesignVersionId = designVersionId;
                RequiredArtefactTypes = requiredArtefactTypes;
            }
        }
        #endregion

        private ArtefactTree() { /* Require use of factory method */ }

        /// <summary>
        /// Load a <see cref="ArtefactTree"/> object, based on the given criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="repository">The injected <see cref="IArtefactRepository"/> instance.</param>
        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IArtefactRepository repository)
        {
            if (repository is null) throw new ArgumentNullException(nameof(repository));

            var artefacts = await repository.FetchTreeAsync(criteria.DesignVersionId);

            await LoadObjects(artefacts, criteria.RequiredArtefactTypes);
        }

        private async Task LoadObjects(IList<ArtefactTreeNodeDTO> items, ParentTypes requiredArtefactTypes)
        {
            var rlce = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var item in items)
            {
                if (ParentTypesTester.Contains(requiredArtefactTypes, item.ArtefactType))
                {
                    var treeNode = await DataPortal.FetchChildAsync<ArtefactTreeNode>(item, requiredArtefactTypes);
                    Add(treeNode);
                }
            }
            IsReadOnly = true;
            RaiseListChangedEvents = rlce;
        }
        #endregion
    }
}
