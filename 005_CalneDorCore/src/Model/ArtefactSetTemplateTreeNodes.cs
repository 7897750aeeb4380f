/*
 * Holds the read-only child nodes of one tree node, filled by the child data portal from a list of
 * node DTOs, each of which is child-fetched into an ArtefactSetTemplateTreeNode.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Collections.Generic;

namespace CalneDor.Core.Templating
{
	/// <summary>
	/// The child nodes of an artefact set template tree node
	/// </summary>
	[Serializable()]
	public class ArtefactSetTemplateTreeNodes : ReadOnlyListBase<ArtefactSetTemplateTreeNodes, ArtefactSetTemplateTreeNode>
	{
		#region Properties
		#endregion

		#region Constructors & Factory Methods

		private ArtefactSetTemplateTreeNodes()
		{
			/* require use of factory method */
		}
		#endregion

		#region Authorization Rules
		#endregion

		#region Business Rules
		#endregion

		#region  Child Data Portal 

		#region Fetch

		[FetchChild()]
		private void DataPortal_FetchChild(
			IList<ArtefactSetTemplateTreeNodeDTO> items
			)
		{
			LoadObjects(items);
		}


		/// <summary>
		/// List-changed events are muted and the list is unlocked only while adding, then both are
		/// put back, so no event fires per item; an empty input leaves an empty, read-only list.
		/// </summary>
		private void LoadObjects(IList<ArtefactSetTemplateTreeNodeDTO> items)
		{
			var raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			IsReadOnly = false;

			foreach (var item in items)
				Add(DataPortal.FetchChild<ArtefactSetTemplateTreeNode>(item));

			IsReadOnly = true;
			RaiseListChangedEvents = raiseEvents;
		}
		#endregion Fetch
		#endregion
	}
}
