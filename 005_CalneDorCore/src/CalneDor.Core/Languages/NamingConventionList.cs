/*
 * Provides the read-only list of naming conventions through a static cache.
 * GetNamingConventionListAsync reads from _cache, which holds an async and a sync delegate that
 * each run a root DataPortal fetch, plus a fifteen-minute lifetime. That fetch resolves
 * INamingConventionRepository, reads all DTOs and builds one NamingConventionInfo child per DTO.
 * Unlike LanguageList, no method here invalidates the cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using CalneDor.BaseUtils.Caching;
using Csla.Rules;
using Csla.Rules.CommonRules;

using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
	[Serializable]
	public class NamingConventionList : ReadOnlyListBase<NamingConventionList, NamingConventionInfo>
	{

		#region Factory Methods

		private NamingConventionList()
		{ /* Require use of factory methods */ }
		private static readonly InMemoryItemCache<NamingConventionList> _cache =
					new InMemoryItemCache<NamingConventionList>(
						() => DataPortal.FetchAsync<NamingConventionList>(),
						() => DataPortal.Fetch<NamingConventionList>(),
						TimeSpan.FromMinutes(15)
					);   // NamingConventionList rarely changes, but given its small size don't make it very long
		public static async Task<NamingConventionList> GetNamingConventionListAsync()
		{
			return await _cache.GetItemAsync();
		}

		#endregion

		#region Private Data Access
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
			BusinessRules.AddRule(typeof(NamingConventionList), new IsInRole(AuthorizationActions.GetObject, "Users"));
		}

		[Fetch]
		private async Task DataPortal_FetchAsync([Inject] INamingConventionRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			var dtoList = await repository.FetchListAsync();
			await LoadObjectsAsync(dtoList);
		}

		private async Task LoadObjectsAsync(IList<NamingConventionDTO> items)
		{
			bool raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			// IsReadOnly is lifted only for the load so Add is accepted, then set back so callers
			// cannot change the list. Events are paused to avoid one notification per added item.
			IsReadOnly = false;
			foreach (var item in items)
			{
				var child = await DataPortal.FetchChildAsync<NamingConventionInfo>(item);
				Add(child);
			}
			IsReadOnly = true;
			RaiseListChangedEvents = raiseEvents;
		}

		#endregion
	}
}
