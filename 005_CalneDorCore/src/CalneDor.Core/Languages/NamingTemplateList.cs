/*
 * Provides a read-only list of NamingTemplateInfo items for one language configuration id, loaded
 * as a child object through INamingTemplateRepository. The read-only flag is lifted only while
 * DTOs are turned into children and added. List-changed events are paused for that loop and then
 * restored to their earlier setting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;

using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
	[Serializable]
	public class NamingTemplateList : ReadOnlyListBase<NamingTemplateList, NamingTemplateInfo>
	{

		#region Factory Methods

		private NamingTemplateList()
		{ /* Require use of factory methods */ }

		#endregion

		#region Private Data Access

		[FetchChild]
		private async Task DataPortal_FetchChildAsync(int languageConfigurationId, [Inject] INamingTemplateRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			var dtoList = await repository.FetchListAsync(languageConfigurationId);
			await LoadObjectsAsync(dtoList);
		}

		private async Task LoadObjectsAsync(IList<NamingTemplateDTO> items)
		{
			bool raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			IsReadOnly = false;
			foreach (var item in items)
			{
				var child = await DataPortal.FetchChildAsync<NamingTemplateInfo>(item);
				Add(child);
			}
			IsReadOnly = true;
			RaiseListChangedEvents = raiseEvents;
		}

		#endregion
	}
}
