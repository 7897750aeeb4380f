using System;
using System.Linq;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
	/// <summary>
	/// ArtefactTemplatePropertyEdits (editable child list).<br />
	/// This is a generated base class of <see cref="ArtefactTemplatePropertyEdits"/> business object.
	/// </summary>
	/// <remarks>
	/// This class is child of <see cref="ArtefactTemplateEdit"/> editable root object.<br />
	/// The items of the collection are <see cref="ArtefactTemplatePropertyEdit"/> objects.
	/// </remarks>
	[Serializable]
	public class ArtefactTemplatePropertyEdits : BusinessListBase<ArtefactTemplatePropertyEdits, ArtefactTemplatePropertyEdit>
	{

		#region Collection Business Methods

		// Gives the new item a sequence one above the highest sequence in the list.
		protected override ArtefactTemplatePropertyEdit AddNewCore()
		{
			var item = base.AddNewCore();
			item.Sequence = Items.Max(p => p.Sequence) + 1;			
			return item;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtefactTemplatePropertyEdits"/> class.
		/// </summary>
		/// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
		private ArtefactTemplatePropertyEdits()
		{ /* Require use of factory methods */ }


		#endregion

		#region Data Access

		/// <summary>
		/// Loads a <see cref="ArtefactTemplatePropertyEdits"/> collection.
		/// </summary>
		[FetchChild]
		private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IArtefactTemplatePropertyRepository repository)
		{
			if (repository == null)
			{
				throw new ArgumentNullException(nameof(repository));
			}

			var items = await repository.FetchListAsync(parentId);
			await LoadObjectsAsync(items);
		}

		private async Task LoadObjectsAsync(System.Collections.Generic.IList<ArtefactTemplatePropertyDTO> items)
		{
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<ArtefactTemplatePropertyEdit>(item);
                Add(child);
            }
            RaiseListChangedEvents = raiseEvents;
		}

		#endregion
    }
}
