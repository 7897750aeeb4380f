/*
 * Represents one naming template as a read-only object, with the same eight values as
 * NamingTemplateEdit but no setters, rules or save methods. NamingTemplateList creates each
 * instance through DataPortal.FetchChildAsync with a NamingTemplateDTO, which reaches
 * DataPortal_FetchChildAsync and then LoadObjectAsync. After that, the getters only read what was
 * loaded.
 */
using System;
using System.Threading.Tasks;
using Csla;

using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
	[Serializable]
	public class NamingTemplateInfo : ReadOnlyBase<NamingTemplateInfo>
	{
		#region Property Definitions

		private static readonly PropertyInfo<int> _namingTemplateIdProperty = RegisterProperty<int>(nameof(NamingTemplateId));

		public int NamingTemplateId => GetProperty(_namingTemplateIdProperty);

		private static readonly PropertyInfo<int> _languageConfigurationIdProperty = RegisterProperty<int>(nameof(LanguageConfigurationId));

		public int LanguageConfigurationId => GetProperty(_languageConfigurationIdProperty);

		private static readonly PropertyInfo<string> _namingTemplateCodeProperty = RegisterProperty<string>(nameof(NamingTemplateCode));

		public string NamingTemplateCode => GetProperty(_namingTemplateCodeProperty);

		private static readonly PropertyInfo<string> _namingTemplateTextProperty = RegisterProperty<string>(nameof(NamingTemplateText));

		public string NamingTemplateText => GetProperty(_namingTemplateTextProperty);

		/// <summary>
		/// Timestamps and user names are copied exactly as the DTO holds them; nothing here fills
		/// them in, unlike the create method of NamingTemplateEdit.
		/// </summary>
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

		private NamingTemplateInfo()
		{ /* Require use of factory methods */ }

		#endregion

		#region Private Data Access

		[FetchChild]
		private async Task DataPortal_FetchChildAsync(NamingTemplateDTO data)
		{
			await LoadObjectAsync(data);
		}
		
		/// <summary>
		/// LoadProperty is used because the read-only object has no setters, and it skips
		/// authorization and rule checks. Unlike NamingTemplateEdit, no BypassPropertyChecks block
		/// or CheckRules call follows, since this type defines no rules. The copy is synchronous,
		/// so a completed task is returned to fit the async fetch.
		/// </summary>
		private Task LoadObjectAsync(NamingTemplateDTO data)
		{
			LoadProperty(_namingTemplateIdProperty , data.NamingTemplateId);
			LoadProperty(_languageConfigurationIdProperty , data.LanguageConfigurationId);
			LoadProperty(_namingTemplateCodeProperty , data.NamingTemplateCode);
			LoadProperty(_namingTemplateTextProperty , data.NamingTemplateText);
			LoadProperty(_createdAtProperty , data.CreatedAt);
			LoadProperty(_createdByProperty , data.CreatedBy);
			LoadProperty(_updatedAtProperty , data.UpdatedAt);
			LoadProperty(_updatedByProperty , data.UpdatedBy);
			return Task.CompletedTask;
		}
		#endregion
	}
}
