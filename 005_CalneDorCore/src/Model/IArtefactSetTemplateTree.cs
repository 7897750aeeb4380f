/*
 * Fetches the artefact set template tree as a read-only list, restricted to the "Users" role. Each
 * node DTO returned by FetchTreeAsync is child-fetched into an ArtefactSetTemplateTreeNode, which
 * loads its own children recursively.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
	/// <summary>
	/// Read-only tree of artefact set templates
	/// </summary>
	[Serializable()]
	public class ArtefactSetTemplateTree : ReadOnlyListBase<ArtefactSetTemplateTree, ArtefactSetTemplateTreeNode>
	{
		#region Properties
		#endregion


		#region Constructors & Factory Methods

		private ArtefactSetTemplateTree()
		{
			/* require use of factory method */
		}
		/// <summary>
		/// Takes no criteria, so the data portal calls the parameterless fetch method and supplies
		/// only the injected repository.
		/// </summary>
		public static async Task<ArtefactSetTemplateTree> GetArtefactSetTemplateTreeAsync()
		{
			return await DataPortal.FetchAsync<ArtefactSetTemplateTree>();
		}
		#endregion

		#region Authorization Rules
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
			BusinessRules.AddRule(typeof(ArtefactSetTemplateTree), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
		}

		#endregion

		#region Data Access

		[Fetch()]
		private async Task DataPortal_Fetch(
			[Inject] IArtefactSetTemplateRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			var data = await repository.FetchTreeAsync();

			await LoadObjects(data);
		}

		/// <summary>
		/// Events are muted and the list is unlocked only while nodes are added one at a time, each
		/// awaited, and then both settings are restored.
		/// </summary>
		private async Task LoadObjects(IList<ArtefactSetTemplateTreeNodeDTO> items)
		{
			var raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			IsReadOnly = false;

			foreach (var item in items)
				Add(await DataPortal.FetchChildAsync<ArtefactSetTemplateTreeNode>(item));

			IsReadOnly = true;
			RaiseListChangedEvents = raiseEvents;
		}
		#endregion
	}
}
