/*
 * Holds one naming convention as a read-only object whose six values come only from a
 * NamingConventionDTO. NamingConventionList fetches each instance through
 * DataPortal.FetchChildAsync, which reaches DataPortal_FetchChildAsync and then LoadObjectAsync.
 * After that, the public getters only read what that copy stored. The private constructor means
 * instances come from the data portal, not from new.
 */
using System;
using System.Threading.Tasks;
using Csla;

using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
	[Serializable]
	public class NamingConventionInfo : ReadOnlyBase<NamingConventionInfo>
	{
		#region Property Definitions

		/// <summary>
		/// The id is a short, the same type as the four *ConventionId values in
		/// LanguageDefinitionDTO.
		/// </summary>
		private static readonly PropertyInfo<short> _namingConventionIdProperty = RegisterProperty<short>(nameof(NamingConventionId));

		public short NamingConventionId => GetProperty(_namingConventionIdProperty);

		private static readonly PropertyInfo<string> _namingConventionNameProperty = RegisterProperty<string>(nameof(NamingConventionName));

		public string NamingConventionName => GetProperty(_namingConventionNameProperty);

		private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));

		public DateTime CreatedAt => GetProperty(_createdAtProperty);

		private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));

		public string CreatedBy => GetProperty(_createdByProperty);

		private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));

		public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

		private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

		public string UpdatedBy => GetProperty(_updatedByProperty);

		#endregion

		#region Factory Methods

		private NamingConventionInfo()
		{ /* Require use of factory methods */ }

		#endregion

		#region Private Data Access

		[FetchChild]
		private async Task DataPortal_FetchChildAsync(NamingConventionDTO data)
		{
			await LoadObjectAsync(data);
		}
		
		/// <summary>
		/// LoadProperty writes the fields without authorization or rule checks, which a read-only
		/// object needs because it has no setters. The copy is synchronous, so a completed task is
		/// returned to fit the async fetch.
		/// </summary>
		private Task LoadObjectAsync(NamingConventionDTO data)
		{
			LoadProperty(_namingConventionIdProperty, data.NamingConventionId);
			LoadProperty(_namingConventionNameProperty, data.NamingConventionName);
			LoadProperty(_createdAtProperty, data.CreatedAt);
			LoadProperty(_createdByProperty, data.CreatedBy);
			LoadProperty(_updatedAtProperty, data.UpdatedAt);
			LoadProperty(_updatedByProperty, data.UpdatedBy);
			return Task.CompletedTask;
		}
		#endregion
	}
}
