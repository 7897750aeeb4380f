/*
 * Provides the read-only list of languages, built as LanguageInfo children and served through the
 * static _cache. GetLanguageListAsync only asks that cache for its item, and ClearCacheAsync only
 * calls Invalidate on it. The cache was built with an async and a sync delegate, each running a
 * root DataPortal fetch of this type, plus a one-minute lifetime. That fetch resolves
 * ILanguageRepository, reads its DTO list and turns each DTO into a child.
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
	public class LanguageList : ReadOnlyListBase<LanguageList, LanguageInfo>
	{
		#region Business Rules

		#endregion

		#region Factory Methods

		private LanguageList()
		{ /* Require use of factory methods */ }

		public static async Task<LanguageList> GetLanguageListAsync()
		{
			return await _cache.GetItemAsync();
		}

		public static Task ClearCacheAsync()
		{
			_cache.Invalidate();
			return Task.CompletedTask;
		}

		#endregion

		#region Private Data Access

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
			// Fetching this type is allowed only for principals in the Users role.
			BusinessRules.AddRule(typeof(LanguageList), new IsInRole(AuthorizationActions.GetObject, "Users"));
		}

		[Fetch]
		private async Task DataPortal_FetchAsync([Inject] ILanguageRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			var dtoList = await repository.FetchListAsync();
			await LoadObjectsAsync(dtoList);
		}

		private async Task LoadObjectsAsync(IList<LanguageDTO> items)
		{
			bool raiseEvents = RaiseListChangedEvents;
			// Events are paused while children are added and the earlier setting is restored
			// afterwards, so a load raises no per-item list notifications.
			RaiseListChangedEvents = false;
			IsReadOnly = false;
			foreach (var item in items)
			{
				var child = await DataPortal.FetchChildAsync<LanguageInfo>(item);
				Add(child);
			}
			IsReadOnly = true;
			RaiseListChangedEvents = raiseEvents;
		}

		#endregion

		private static InMemoryItemCache<LanguageList> _cache =
			new InMemoryItemCache<LanguageList>(
				() => DataPortal.FetchAsync<LanguageList>(),
				() => DataPortal.Fetch<LanguageList>(),
				TimeSpan.FromMinutes(1)
			);	// LanguageList rarely changes, but given its small size don't make it very long
	}
}
