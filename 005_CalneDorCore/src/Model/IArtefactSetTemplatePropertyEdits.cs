/*
 * Holds the editable properties of one artefact set template, fetched as a child list by template
 * id. Items are kept in Sequence order when enumerated through this type and are numbered on add
 * so new items go after the highest Sequence.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;

namespace CalneDor.Core.Templating
{
	/// <summary>
	/// A list of items
	/// </summary>
	[Serializable()]
	public class ArtefactSetTemplatePropertyEdits : BusinessListBase<ArtefactSetTemplatePropertyEdits, ArtefactSetTemplatePropertyEdit>
	{

		#region Business Methods

		/// <summary>
		/// base.AddNewCore has already added the new item, so Count includes it and its Sequence is
		/// still 0. With items at 1, 2 and 5, the maximum is 5 and the new item gets 6; in an empty
		/// list Count is 1 and it gets 1.
		/// </summary>
		protected override ArtefactSetTemplatePropertyEdit AddNewCore()
		{
			var newSequence = 0;
			var result = base.AddNewCore();
			if (Items.Count > 1)
			{
				newSequence = Items.Max(f => f.Sequence);
			}

			result.Sequence = newSequence + 1;

			return result;
		}

		/// <summary>
		/// This method is not an override, so only a foreach over a variable of this class type
		/// gets Sequence order; code that uses the list through an interface gets the stored order.
		/// </summary>
		public IEnumerator<ArtefactSetTemplatePropertyEdit> GetEnumerator() 
		{
			return this.OrderBy(item => item.Sequence).GetEnumerator();
		}

		#endregion

		#region Constructors & Factory Methods

		private ArtefactSetTemplatePropertyEdits()
		{
			/* require use of factory method */
		}
		#endregion

		#region  Child Data Portal 

		#region Fetch

		[FetchChild()]
		private async Task DataPortal_FetchChildAsync(
			int artefactSetTemplateId, 
			[Inject] IArtefactSetTemplatePropertyRepository repository
			)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			IList<ArtefactSetTemplatePropertyDTO> items = await repository.FetchListAsync(artefactSetTemplateId);
			await LoadObjectsAsync(items);
		}


		private async Task LoadObjectsAsync(IList<ArtefactSetTemplatePropertyDTO> items)
		{
			var raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;

			foreach (var item in items)
				Add(await DataPortal.FetchChildAsync<ArtefactSetTemplatePropertyEdit>(item));

			RaiseListChangedEvents = raiseEvents;
		}
		#endregion Fetch
		#endregion
	}

	internal static class ArtefactSetTemplatePropertyEditsExtensions
	{
		public static void AppendValidationFailureMessages(
			this ArtefactSetTemplatePropertyEdits properties,
			StringBuilder builder
			)
		{
			if (properties == null)
				throw new ArgumentNullException(nameof(properties));

			if (builder == null)
				throw new ArgumentNullException(nameof(builder));

			foreach (var property in properties)
				property.AppendValidationFailureMessages(builder);
		}
	}
}
