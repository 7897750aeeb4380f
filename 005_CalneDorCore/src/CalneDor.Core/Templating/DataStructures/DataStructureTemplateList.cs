/*
 * Read-only list of data structure template summaries filtered by a templateset value. The factory
 * wraps the templateset in Criteria and asks the data portal to fetch. The server-side fetch
 * passes it to the injected repository and turns each returned DTO into a
 * DataStructureTemplateInfo child, in the order the repository returns them. Fetching requires the
 * "Users" role.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataStructures.DataAccess;

namespace CalneDor.Core.Templating.DataStructures
{
	[Serializable]
	public class DataStructureTemplateList : ReadOnlyListBase<DataStructureTemplateList, DataStructureTemplateInfo>
	{
		private DataStructureTemplateList()
		{ /* Require use of factory methods */ }

		public static async Task<DataStructureTemplateList> GetDataStructureTemplateListAsync(DataStructureTemplatesets templateset)
		{
			return await DataPortal.FetchAsync<DataStructureTemplateList>(
				new Criteria(templateset));
		}

		/// <summary>
		/// The templateset is set once through the constructor; the private setter stores it with
		/// LoadProperty.
		/// </summary>
		[Serializable]
		private class Criteria : CriteriaBase<Criteria>
		{
			public Criteria()
			{ }

			public Criteria(DataStructureTemplatesets templateset)
			{
				Templateset = templateset;
			}

			public DataStructureTemplatesets Templateset
			{
				get { return ReadProperty(_templatesetsProperty); }
				private set { LoadProperty(_templatesetsProperty, value); }
			}

			private static readonly PropertyInfo<DataStructureTemplatesets> _templatesetsProperty
				= RegisterProperty<DataStructureTemplatesets>(nameof(Templateset));
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            Csla.Rules.BusinessRules.AddRule(typeof(DataStructureTemplateList),
                    new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));

        }

        #region Server-side Code

        [Fetch]
        private async Task DataPortal_FetchAsync(DataStructureTemplateList.Criteria criteria, [Inject] IDataStructureTemplateRepository repository)
		{
			if (repository is null)
			{
				throw new ArgumentNullException(nameof(repository));
			}

			var data = await repository.FetchListAsync(criteria.Templateset);
			await LoadObjectsAsync(data);
		}

		// It populates the list with the set of template objects.
		private async Task LoadObjectsAsync(
			IList<DataStructureTemplateDTO> items)
		{
			// Change events are suspended and the read-only lock is lifted while children are
			// added. The lock and the caller's original event setting are then restored, so
			// listeners get no per-item events during the load.
			var raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			IsReadOnly = false;

			foreach (var item in items)
			{
				var child =
					await DataPortal.FetchChildAsync<DataStructureTemplateInfo>(item);
				Add(child);
			}

			IsReadOnly = true;
			RaiseListChangedEvents = raiseEvents;
		}
		#endregion
	}
}
