/*
 * Read-only summary of one design: its id, name, system, and who created and last updated it and
 * when. It is made only by the child data portal from a DesignDTO while DesignList loads. The
 * constructor is private and there are no setters, so the values are fixed at load. Unlike
 * DesignEdit, it carries no version ids and no tags.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
  [Serializable]
	public class DesignInfo : ReadOnlyBase<DesignInfo>
	{
		#region PropertyInfo Declaration

		private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>(nameof(DesignId));
		private static readonly PropertyInfo<string> _designNameProperty = RegisterProperty<string>(nameof(DesignName));
		private static readonly PropertyInfo<int> _systemIdProperty = RegisterProperty<int>(nameof(SystemId));
		private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
		private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
		private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
		private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

		#endregion

		#region Property Getters

		/// <summary>
		/// Getters use GetProperty, so any per-property read rules would apply; this class adds
		/// none.
		/// </summary>
		public int DesignId => GetProperty(_designIdProperty);

		public string DesignName => GetProperty(_designNameProperty);

    public int SystemId => GetProperty(_systemIdProperty);

		public DateTime CreatedAt => GetProperty(_createdAtProperty);

		public string CreatedBy => GetProperty(_createdByProperty);

		public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

		public string UpdatedBy => GetProperty(_updatedByProperty);

		#endregion
		#region Constructors
		private DesignInfo()
		{
			// Prevent direct creation
		}
		#endregion

    #region Data Access

    [FetchChild]
		private async Task DataPortal_FetchChild(DesignDTO data)
		{
			await LoadObjectAsync(data);
		}
		#endregion

		#region Data Access Helpers

		/// <summary>
		/// Copies the seven DTO fields with LoadProperty and returns a completed task, so the
		/// awaiting child fetch finishes without yielding. Nothing else is fetched.
		/// </summary>
		private Task LoadObjectAsync(DesignDTO data)
		{
			LoadProperty(_designIdProperty, data.DesignId);
			LoadProperty(_designNameProperty, data.DesignName);
      LoadProperty(_systemIdProperty, data.SystemId);
      LoadProperty(_createdAtProperty, data.CreatedAt);
			LoadProperty(_createdByProperty, data.CreatedBy);
			LoadProperty(_updatedAtProperty, data.UpdatedAt);
			LoadProperty(_updatedByProperty, data.UpdatedBy);

      return Task.CompletedTask;
		}
		#endregion
	}
}
