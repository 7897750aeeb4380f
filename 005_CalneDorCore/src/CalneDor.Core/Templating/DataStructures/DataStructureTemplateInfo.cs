/*
 * Read-only summary of one data structure template, used as a list row. It is built as a child
 * from a DTO and exposes the id, the name and whether the template can be deleted.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataStructures.DataAccess;

namespace CalneDor.Core.Templating.DataStructures
{
	[Serializable]
	public class DataStructureTemplateInfo : ReadOnlyBase<DataStructureTemplateInfo>
	{
		#region Properties

		public int DataStructureTemplateId
		{
			get { return GetProperty(_dataStructureTemplateIdProperty); }
		}
		private static readonly PropertyInfo<int> _dataStructureTemplateIdProperty =
			RegisterProperty<int>(nameof(DataStructureTemplateId));

		public string DataStructureTemplateName
		{
			get { return GetProperty(_dataStructureTemplateNameProperty); }
		}
		private static readonly PropertyInfo<string> _dataStructureTemplateNameProperty =
			RegisterProperty<string>(nameof(DataStructureTemplateName));

		public bool IsDeletable
		{
			get { return GetProperty(_isDeletableProperty); }
		}
		private static readonly PropertyInfo<bool> _isDeletableProperty =
			RegisterProperty<bool>(nameof(IsDeletable));

		#endregion

		#region Child Data Access

		/// <summary>
		/// Private, so instances come from the data portal's child fetch.
		/// </summary>
		private DataStructureTemplateInfo()
		{ /* Prevent direct creation */ }

		[FetchChild]
		private async Task DataPortal_FetchChildAsync(
						DataStructureTemplateDTO data)
		{
			await LoadObjectAsync(data);
		}

		/// <summary>
		/// Loading is synchronous, so an already completed task is returned.
		/// </summary>
		private Task LoadObjectAsync(DataStructureTemplateDTO data)
		{
		    LoadProperty(_dataStructureTemplateIdProperty, data.DataStructureTemplateId);
			LoadProperty(_dataStructureTemplateNameProperty, data.DataStructureTemplateName);
			// Deletable depends on the id alone: id 12 gives true, while id 0 or a negative id
			// gives false.
			LoadProperty(_isDeletableProperty, data.DataStructureTemplateId > 0);
            return Task.CompletedTask;
		}

		#endregion
	}
}
