/*
 * Represents one editable naming template that is saved as a child of a LanguageConfigurationEdit.
 * It is created by DataPortal_CreateAsync or filled from a NamingTemplateDTO on fetch, and it is
 * validated by the data-annotation rules on its properties. It is saved through
 * INamingTemplateRepository when the parent saves, with insert, update or delete chosen by the
 * data portal from the object's state. Each save copies the fields into a DTO with LoadDTO; after
 * an insert or update, LoadObjectChanges copies back only the id and the two timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Csla;
using CalneDor.Validation.Core;

using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
	[Serializable]
	public class NamingTemplateEdit : BusinessBase<NamingTemplateEdit>
	{
		#region Property Definitions

		private static readonly PropertyInfo<int> _namingTemplateIdProperty = RegisterProperty<int>(nameof(NamingTemplateId));

		/// <summary>
		/// NamingTemplateId has no setter; it changes only through LoadProperty, on fetch or from
		/// the DTO the repository returns.
		/// </summary>
		public int NamingTemplateId => GetProperty(_namingTemplateIdProperty);

		private static readonly PropertyInfo<int> _languageConfigurationIdProperty = RegisterProperty<int>(nameof(LanguageConfigurationId));

		public int LanguageConfigurationId
		{
			get => GetProperty(_languageConfigurationIdProperty);
			set => SetProperty(_languageConfigurationIdProperty, value);
		}

		private static readonly PropertyInfo<string> _namingTemplateCodeProperty = RegisterProperty<string>(nameof(NamingTemplateCode));

		/// <summary>
		/// These attributes become CSLA validation rules, so a missing code or one longer than 200
		/// characters leaves the object invalid.
		/// </summary>
		[Required]
		[MaxLength(200)]
		[CharacterSet("LatinFreeText")]
		public string NamingTemplateCode
		{
			get => GetProperty(_namingTemplateCodeProperty);
			set => SetProperty(_namingTemplateCodeProperty, value);
		}

		private static readonly PropertyInfo<string> _namingTemplateTextProperty = RegisterProperty<string>(nameof(NamingTemplateText));

		[Required]
		public string NamingTemplateText
		{
			get => GetProperty(_namingTemplateTextProperty);
			set => SetProperty(_namingTemplateTextProperty, value);
		}

		private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));

		[Required]
		public DateTime CreatedAt => GetProperty(_createdAtProperty);

		private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));

		[Required]
		public string CreatedBy
		{
			get => GetProperty(_createdByProperty);
			set => SetProperty(_createdByProperty, value);
		}

		private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));

		[Required]
		public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

		private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

		[Required]
		public string UpdatedBy
		{
			get => GetProperty(_updatedByProperty);
			set => SetProperty(_updatedByProperty, value);
		}

		#endregion

		#region Constructor

		private NamingTemplateEdit()
		{ /* Require use of factory methods */ }

		#endregion

		#region Validation Rules

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
		}

		#endregion

		#region Authorization Rules

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
		}

		#endregion

		#region Factory Methods

		/// <summary>
		/// Initializes a new child <see cref="NamingTemplateEdit"/>.
		/// </summary>
		[CreateChild]
		private Task DataPortal_CreateAsync()
		{
			// The audit values are set before CheckRules runs. With no signed-in user both names
			// stay null, so the Required rules on CreatedBy and UpdatedBy fail along with those on
			// the still-empty code and text.
			using (BypassPropertyChecks)
			{
				LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
				LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
				LoadProperty(_createdAtProperty, DateTime.Now);
				LoadProperty(_updatedAtProperty, DateTime.Now);
			}
			BusinessRules.CheckRules();
			return Task.CompletedTask;
		}
		#endregion

		#region Data Access

		[FetchChild]
		private async Task DataPortal_FetchChildAsync(NamingTemplateDTO data, [Inject] INamingTemplateRepository repository)
		{
			await LoadObjectAsync(data);
		}
		
		private Task LoadObjectAsync(NamingTemplateDTO data)
		{
			using (BypassPropertyChecks)
			{
				LoadProperty(_namingTemplateIdProperty , data.NamingTemplateId);
				LoadProperty(_languageConfigurationIdProperty , data.LanguageConfigurationId);
				LoadProperty(_namingTemplateCodeProperty , data.NamingTemplateCode);
				LoadProperty(_namingTemplateTextProperty , data.NamingTemplateText);
				LoadProperty(_createdAtProperty , data.CreatedAt);
				LoadProperty(_createdByProperty , data.CreatedBy);
				LoadProperty(_updatedAtProperty , data.UpdatedAt);
				LoadProperty(_updatedByProperty , data.UpdatedBy);
			}
			// Rules are checked after loading, so a fetched template reports its validity for the
			// values it was loaded with.
			BusinessRules.CheckRules();
			return Task.CompletedTask;
		}

		[InsertChild]
		private void DataPortal_Insert(LanguageConfigurationEdit parent, [Inject] INamingTemplateRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			// The foreign key is taken from the parent at save time, so the caller does not need
			// to set it on a new template.
			LoadProperty(_languageConfigurationIdProperty , parent.LanguageConfigurationId);
			var dto = LoadDTO();
			// The repository returns a DTO whose id and timestamps replace the local ones. For
			// example, a new object is saved with id 0, because create never sets it, and then
			// takes whatever id the returned DTO carries.
			dto = repository.Insert(dto);
			LoadObjectChanges(dto);
			FieldManager.UpdateChildren(this);
		}

		[UpdateChild]
		private void DataPortal_Update(LanguageConfigurationEdit parent, [Inject] INamingTemplateRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			// IsSelfDirty covers only this object's own fields, so an unchanged template skips the
			// repository call while UpdateChildren still runs.
			if (IsSelfDirty)
			{
				var dto = LoadDTO();
				dto = repository.Update(dto);
				LoadObjectChanges(dto);
			}
			FieldManager.UpdateChildren(this);
		}

		#endregion

		private NamingTemplateDTO LoadDTO()
		{
			return new NamingTemplateDTO
			{
				NamingTemplateId = ReadProperty(_namingTemplateIdProperty),
				LanguageConfigurationId = ReadProperty(_languageConfigurationIdProperty),
				NamingTemplateCode = ReadProperty(_namingTemplateCodeProperty),
				NamingTemplateText = ReadProperty(_namingTemplateTextProperty),
				CreatedAt = ReadProperty(_createdAtProperty),
				CreatedBy = ReadProperty(_createdByProperty),
				UpdatedAt = ReadProperty(_updatedAtProperty),
				UpdatedBy = ReadProperty(_updatedByProperty),
			};
		}

		/// <summary>
		/// The code, text, CreatedBy and UpdatedBy keep their local values; only the id and both
		/// timestamps are taken from the returned DTO.
		/// </summary>
		private void LoadObjectChanges(NamingTemplateDTO data)
		{
			using (BypassPropertyChecks)
			{
				LoadProperty(_namingTemplateIdProperty	, data.NamingTemplateId);
				LoadProperty(_createdAtProperty	, data.CreatedAt);
				LoadProperty(_updatedAtProperty	, data.UpdatedAt);
			}
		}

		[DeleteSelfChild]
		private void DataPortal_DeleteSelf(LanguageConfigurationEdit parent, [Inject] INamingTemplateRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));
			// The delete uses the id read from the object, so it relies on an earlier fetch or
			// insert having loaded that id.
			var id = ReadProperty(_namingTemplateIdProperty);
			repository.Delete(id);
		}
	}
}
