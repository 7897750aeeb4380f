/*
 * Fetches every template category from the repository and exposes them as a read-only list of
 * category info objects. The static factory starts a data-portal fetch, and the portal injects the
 * repository into the fetch method. Each returned DTO is turned into a child through a child fetch
 * and appended. Only users in the Users role may fetch the list.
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
    public class ArtefactSetTemplateCategoryList : ReadOnlyListBase<ArtefactSetTemplateCategoryList, ArtefactSetTemplateCategoryInfo>
    {
        #region Constructors

        private ArtefactSetTemplateCategoryList() { /* require use of factory methods */ }

        #endregion

        #region Factory Methods

        /// <summary>
        /// No criteria are passed, so the portal picks the fetch method whose only parameter is the
        /// injected repository.
        /// </summary>
        public static async Task<ArtefactSetTemplateCategoryList> GetArtefactSetTemplateCategoryListAsync()
        {
            return await DataPortal.FetchAsync<ArtefactSetTemplateCategoryList>();
        }

        #endregion

        #region Authorization Rules

        /// <summary>
        /// CSLA calls this static method by convention to register per-type authorization; the
        /// IsInRole rule makes a fetch fail for callers outside the Users role.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(ArtefactSetTemplateCategoryList), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }

        #endregion

        #region Data Access

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int codeGenTemplateSourceId)
            {
                CodeGenTemplateSourceId = codeGenTemplateSourceId;
            }

            public int CodeGenTemplateSourceId {
                get { return ReadProperty(_codeGenTemplateSourceIdProperty); }
                private set { LoadProperty(_codeGenTemplateSourceIdProperty, value); }
            }
            private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
        }

        [Fetch]
        private async Task DataPortal_Fetch([Inject] IArtefactSetTemplateCategoryRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            var dtos = await repository.FetchListAsync();
            await LoadObjects(dtos);
        }

        private async Task LoadObjects(IList<ArtefactSetTemplateCategoryDTO> items)
        {
            // List-changed events are muted while loading so that bound listeners see no event for
            // each added item; the previous setting is restored afterwards.
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            // A read-only list refuses Add, so the flag is lifted for the load and set back once
            // all children are in place.
            IsReadOnly = false;

            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<ArtefactSetTemplateCategoryInfo>(item);
                Add(child);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }

        #endregion
    }
}
