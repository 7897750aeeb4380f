/*
 * Holds the editable NamingTemplateEdit children of one parent, loaded through
 * INamingTemplateRepository by parent id with one child fetch per DTO. Being a BusinessListBase,
 * the list is not switched to read-only around the load. List-changed events are paused during the
 * Add calls and restored afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;

using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
	[Serializable]
	public class NamingTemplateEdits : BusinessListBase<NamingTemplateEdits, NamingTemplateEdit>
	{

		#region Factory Methods

		private NamingTemplateEdits()
		{ /* Require use of factory methods */ }

		#endregion

		#region Private Data Access

		[FetchChild]
		private async Task DataPortal_FetchChildAsync(int parentId, [Inject] INamingTemplateRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));
			var dtoList = await repository.FetchListAsync(parentId);
			await LoadObjectsAsync(dtoList);
		}

		private async Task LoadObjectsAsync(IList<NamingTemplateDTO> items)
		{
			bool raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			foreach (var item in items)
			{
				var child = await DataPortal.FetchChildAsync<NamingTemplateEdit>(item);
				Add(child);
			}
			RaiseListChangedEvents = raiseEvents;
		}
		#endregion
	}
}
