/*
 * Loads the read-only collection of template source summaries through the CSLA data portal. The
 * static factory starts the server-side fetch. That fetch asks the injected repository for the
 * DTOs and turns each one into a child info object, in the order the repository returns them. Only
 * callers in the "Users" role may fetch it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
	[Serializable]
	public class CodeGenTemplateSourceList : ReadOnlyListBase<CodeGenTemplateSourceList, CodeGenTemplateSourceInfo>
	{
		private CodeGenTemplateSourceList()
		{ /* Require use of factory methods */ }

		public static async Task<CodeGenTemplateSourceList> GetCodeGenTemplateSourceListAsync()
		{
			return await DataPortal.FetchAsync<CodeGenTemplateSourceList>();
		}

	    [EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
            Csla.Rules.BusinessRules.AddRule(typeof(CodeGenTemplateSourceList), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
        }

		#region Server-side Code

		[Fetch]
		private async Task DataPortal_FetchAsync([Inject] ICodeGenTemplateSourceRepository repository)
		{
			if (repository is null)
			{
				throw new ArgumentNullException(nameof(repository));
			}

			var data = await repository.FetchListAsync();
			await LoadObjectsAsync(data);
		}

		// It populates the list with the set of template source objects.
		private async Task LoadObjectsAsync(
			IList<CodeGenTemplateSourceDTO> items)
		{
			// Change notifications are switched off and the list is unlocked while children are
			// added. Afterwards the lock and the caller's previous notification setting are put
			// back, so bound UI sees one finished list rather than an event per Add.
			var raiseEvents = this.RaiseListChangedEvents;
			this.RaiseListChangedEvents = false;
			IsReadOnly = false;

			foreach (var item in items)
			{
				var child = 
					await DataPortal.FetchChildAsync<CodeGenTemplateSourceInfo>(item);
				Add(child);
			}

			IsReadOnly = true;
			this.RaiseListChangedEvents = raiseEvents;
		}

		#endregion
	}
}
