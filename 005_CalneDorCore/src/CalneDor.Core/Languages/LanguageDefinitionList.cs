/*
 * Loads a read-only list of LanguageDefinitionInfo rows for one coding standard id. The static
 * factory wraps the id in a private Criteria and calls the data portal. The portal runs
 * DataPortal_FetchAsync, which asks the injected repository for DTOs and turns each DTO into a
 * child through a child fetch. Only users in the "Users" role may get the list.
 */
using Csla;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class LanguageDefinitionList : ReadOnlyListBase<LanguageDefinitionList, LanguageDefinitionInfo>
    {
        #region Factory Methods

        private LanguageDefinitionList() { }

        /// <summary>
        /// The coding standard id reaches DataPortal_FetchAsync inside Criteria; the returned list
        /// is read-only and holds one row for each DTO the repository returned, in the repository's
        /// order.
        /// </summary>
        public static async Task<LanguageDefinitionList> GetLanguageDefinitionListAsync(int codingStandardId)
        {
            var criteria = new Criteria(codingStandardId);

            return await DataPortal.FetchAsync<LanguageDefinitionList>(criteria);
        }

        #endregion
        #region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // A GetObject rule for the "Users" role makes the data portal refuse the fetch for a
            // caller outside that role.
            BusinessRules.AddRule(typeof(LanguageDefinitionList), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));

        }

        #endregion
        #region Criteria
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria() { }

            public Criteria(int codingStandardId)
            {
                CodingStandardId = codingStandardId;
            }

            private static readonly PropertyInfo<int> _codingStandardIdProperty = RegisterProperty<int>(nameof(CodingStandardId));
            /// <summary>
            /// The setter is private and uses LoadProperty, so the id can only be set through the
            /// constructor and stays fixed while the criteria travels through the portal.
            /// </summary>
            public int CodingStandardId
            {
                get { return ReadProperty(_codingStandardIdProperty); }
                private set { LoadProperty(_codingStandardIdProperty, value); }
            }


        }
        #endregion
        #region Data Access

        [Fetch]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] ILanguageDefinitionRepository repository)
        {
            if(repository == null) throw new ArgumentNullException(nameof(repository));
            var result = await repository.FetchListAsync(criteria.CodingStandardId);
            await LoadObjectsAsync(result);
        }

        private async Task LoadObjectsAsync(IList<LanguageDefinitionDTO> items)
        {
            // ReadOnlyListBase rejects Add while IsReadOnly is true, so the flag is lowered during
            // loading and raised again afterwards. List-changed events are muted so one load does
            // not raise an event per item; the previous setting, kept in dirtyField, is restored
            // at the end.
            var dirtyField = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach(var item in items)
            {
                // Each child fetch runs LanguageDefinitionInfo's FetchChild handler, which also
                // fetches that row's naming templates, so the items load one after another.
                var child = await DataPortal.FetchChildAsync<LanguageDefinitionInfo>(item);
                Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = dirtyField;
        }
        #endregion
    }
}
