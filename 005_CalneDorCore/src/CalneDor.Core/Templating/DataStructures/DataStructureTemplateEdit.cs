/*
 * Editable root object for one data structure template, holding its name, PII and audit flags,
 * audit stamps, and two child collections of field and fieldset templates. Callers go through the
 * static factories, which reach the data portal methods. Create seeds defaults locally and fetch
 * loads a row and both child lists by id. Insert and update write the root row inside a
 * transaction and then push the children, and delete removes by id. The repository is injected
 * into each server-side method, and the get, create, edit and delete actions are limited to the
 * "Users" role.
 */
using CalneDor.Core.Design;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataStructures.DataAccess;
using Microsoft.Extensions.DependencyInjection;
using CalneDor.Validation.Core;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System;
using System.Threading.Tasks;
using System.Transactions;

namespace CalneDor.Core.Templating.DataStructures
{
	[Serializable]
	public class DataStructureTemplateEdit : BusinessBase<DataStructureTemplateEdit>
	{

		#region Properties

		public int DataStructureTemplateId
		{
			get
			{
				return GetProperty<int>(_dataStructureTemplateIdProperty);
			}
		}

		/// <summary>
		/// The public property has no setter, so the id changes only through LoadProperty during
		/// fetch or after the repository returns from insert.
		/// </summary>
		private static readonly PropertyInfo<int> _dataStructureTemplateIdProperty =
		RegisterProperty<int>("DataStructureTemplateId");

		[Required]
		[MaxLength(200)]
		[CharacterSet("LatinFreeText")]
		public string DataStructureTemplateName
		{
			get
			{
				return GetProperty<string>(_dataStructureTemplateNameProperty);
			}
			set
			{
				SetProperty(_dataStructureTemplateNameProperty, value);
			}
		}

		private static readonly PropertyInfo<string> _dataStructureTemplateNameProperty =
		RegisterProperty<string>("DataStructureTemplateName");

		public bool ContainsPII
		{
			get
			{
				return GetProperty<bool>(_containsPIIProperty);
			}
			set
			{
				SetProperty(_containsPIIProperty, value);
			}
		}

		private static readonly PropertyInfo<bool> _containsPIIProperty =
			RegisterProperty<bool>("ContainsPII");

		public bool IncludeAuditFields
		{
			get
			{
				return GetProperty<bool>(_includeAuditFieldsProperty);
			}
			set
			{
				SetProperty(_includeAuditFieldsProperty, value);
			}
		}

		private static readonly PropertyInfo<bool> _includeAuditFieldsProperty =
			RegisterProperty<bool>("IncludeAuditFields");

		/// <summary>
		/// Readable only from outside; the value comes from DateTime.Now on create and from the
		/// repository afterwards.
		/// </summary>
		[Required]
		public DateTime CreatedAt
		{
			get
			{
				return GetProperty<DateTime>(_createdAtProperty);
			}
		}

		private static readonly PropertyInfo<DateTime> _createdAtProperty =
		RegisterProperty<DateTime>("CreatedAt");

		[Required]
		public string CreatedBy
		{
			get
			{
				return GetProperty<string>(_createdByProperty);
			}
			set
			{
				SetProperty(_createdByProperty, value);
			}
		}

		private static readonly PropertyInfo<string> _createdByProperty =
		RegisterProperty<string>("CreatedBy");

		[Required]
		public DateTime UpdatedAt
		{
			get
			{
				return GetProperty<DateTime>(_updatedAtProperty);
			}
		}

		private static readonly PropertyInfo<DateTime> _updatedAtProperty =
		RegisterProperty<DateTime>("UpdatedAt");

		[Required]
		public string UpdatedBy
		{
			get
			{
				return GetProperty<string>(_updatedByProperty);
			}
			set
			{
				SetProperty(_updatedByProperty, value);
			}
		}

		private static readonly PropertyInfo<string> _updatedByProperty =
		RegisterProperty<string>("UpdatedBy");

		/// <summary>
		/// Read with ReadProperty, so no authorization check runs on access; there is no setter,
		/// and the instance is loaded during create or fetch.
		/// </summary>
		public FieldTemplateEdits FieldTemplates
		{
			get { return ReadProperty(_fieldTemplateEditsProperty); }
		}

		private static readonly PropertyInfo<FieldTemplateEdits> _fieldTemplateEditsProperty =
			RegisterProperty<FieldTemplateEdits>(nameof(FieldTemplates));

		public FieldsetTemplateEdits FieldsetTemplates
		{
			get { return ReadProperty(_fieldsetTemplateEditsProperty); }
		}

		private static readonly PropertyInfo<FieldsetTemplateEdits> _fieldsetTemplateEditsProperty =
			RegisterProperty<FieldsetTemplateEdits>(nameof(FieldsetTemplates));

		#endregion

		#region Constructor

		private DataStructureTemplateEdit()
		{ /* Require use of factory methods */ }

		#endregion

		#region Factory Methods

		/// <summary>
		/// Runs DataPortal_CreateAsync, which takes no repository.
		/// </summary>
		public static async Task<DataStructureTemplateEdit> NewDataStructureTemplateEditAsync()
		{
			return await DataPortal.CreateAsync<DataStructureTemplateEdit>();
		}

		/// <summary>
		/// The id is wrapped in Criteria because the fetch and delete portal methods take the
		/// criteria object.
		/// </summary>
		public static async Task<DataStructureTemplateEdit> GetDataStructureTemplateEditAsync(int dataStructureTemplateId)
		{
			return await DataPortal.FetchAsync<DataStructureTemplateEdit>(
				new Criteria(dataStructureTemplateId));
		}

		/// <summary>
		/// Deletes straight by id without loading the object first.
		/// </summary>
		public static async Task DeleteDataStructureTemplateEditAsync(int dataStructureTemplateId)
		{
		    await DataPortal.DeleteAsync<DataStructureTemplateEdit>(
				new Criteria(dataStructureTemplateId));
		}

		#endregion

		#region Data Access

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
		}

		/// <summary>
		/// CSLA invokes this by convention to register type-level rules; each of the four actions
		/// requires the caller to be in the "Users" role.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
			Csla.Rules.BusinessRules.AddRule(typeof(DataStructureTemplateEdit),
				new IsInRole(AuthorizationActions.GetObject, "Users"));

			Csla.Rules.BusinessRules.AddRule(typeof(DataStructureTemplateEdit),
				new IsInRole(AuthorizationActions.CreateObject, "Users"));

			Csla.Rules.BusinessRules.AddRule(typeof(DataStructureTemplateEdit),
					new IsInRole(AuthorizationActions.EditObject, "Users"));

			Csla.Rules.BusinessRules.AddRule(typeof(DataStructureTemplateEdit),
										 new IsInRole(AuthorizationActions.DeleteObject, "Users"));

		}

		/// <summary>
		/// RunLocal keeps creation on the calling side. Values are written inside
		/// BypassPropertyChecks so no authorization or rule checks fire per value; rules are
		/// checked once at the end instead. CreatedBy and UpdatedBy take the current user's name,
		/// which is null when there is no user or identity.
		/// </summary>
		[Create]
		[RunLocal]
		private async Task DataPortal_CreateAsync()
		{
			using (BypassPropertyChecks)
			{
				LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
				LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
				LoadProperty(_createdAtProperty, DateTime.Now);
				LoadProperty(_updatedAtProperty, DateTime.Now);

				var fieldTemplateEdits = await DataPortal.CreateChildAsync<FieldTemplateEdits>();
				LoadProperty(_fieldTemplateEditsProperty, fieldTemplateEdits);

				var fieldsetTemplateEdits = await DataPortal.CreateChildAsync<FieldsetTemplateEdits>();
				LoadProperty(_fieldsetTemplateEditsProperty, fieldsetTemplateEdits);

				// A new template defaults to including audit fields and starts with two fieldsets:
				// one marked as primary key and one as read-only.
				LoadProperty(_includeAuditFieldsProperty, true);

				var fieldset1 = FieldsetTemplates.AddNew();
				fieldset1.FieldsetBehaviours = FieldsetBehaviours.PrimaryKey;
				fieldset1.FieldsetNamingTemplate = "Primary Key";

				var fieldset2 = FieldsetTemplates.AddNew();
				fieldset2.FieldsetBehaviours = FieldsetBehaviours.ReadOnly;
				fieldset2.FieldsetNamingTemplate = "Read-only";
			}
			BusinessRules.CheckRules();
		}

		/// <summary>
		/// Carries the template id for fetch and delete; the setter is private, so the constructor
		/// fixes the value.
		/// </summary>
		[Serializable]
		private class Criteria : CriteriaBase<Criteria>
		{
			public Criteria()
			{ }

			public Criteria(int dataStructureTemplateId)
			{
				DataStructureTemplateId = dataStructureTemplateId;
			}

			public int DataStructureTemplateId
			{
				get { return ReadProperty(_dataStructureTemplateIdProperty); }
				private set { LoadProperty(_dataStructureTemplateIdProperty, value); }
			}

			private static readonly PropertyInfo<int> _dataStructureTemplateIdProperty
				= RegisterProperty<int>(nameof(DataStructureTemplateId));
		}

		[Fetch]
		private async Task DataPortal_FetchAsync(Criteria criteria,
													  [Inject] IDataStructureTemplateRepository repository)
    {
			if (repository is null)
			{
				throw new ArgumentNullException(nameof(repository));
			}

			var data = await repository.FetchAsync(criteria.DataStructureTemplateId);
			await LoadObjectAsync(data);
		}

		/// <summary>
		/// Copies every root field from the DTO, then fetches both child collections keyed by the
		/// same template id, and runs all rules once after leaving the bypass block.
		/// </summary>
		private async Task LoadObjectAsync(DataStructureTemplateDTO data)
		{
			using (BypassPropertyChecks)
			{
				LoadProperty(_dataStructureTemplateIdProperty, data.DataStructureTemplateId);
				LoadProperty(_dataStructureTemplateNameProperty, data.DataStructureTemplateName);
				LoadProperty(_containsPIIProperty, data.ContainsPII);
				LoadProperty(_includeAuditFieldsProperty, data.IncludeAuditFields);
				LoadProperty(_createdAtProperty, data.CreatedAt);
				LoadProperty(_createdByProperty, data.CreatedBy);
				LoadProperty(_updatedAtProperty, data.UpdatedAt);
				LoadProperty(_updatedByProperty, data.UpdatedBy);

				var fieldTemplateEdits = await DataPortal.FetchChildAsync<FieldTemplateEdits>(data.DataStructureTemplateId);
				LoadProperty(_fieldTemplateEditsProperty, fieldTemplateEdits);

				var fieldsetTemplateEdits = await DataPortal.FetchChildAsync<FieldsetTemplateEdits>(data.DataStructureTemplateId);
				LoadProperty(_fieldsetTemplateEditsProperty, fieldsetTemplateEdits);
			}
			BusinessRules.CheckRules();
		}

		/// <summary>
		/// Runs in a TransactionScope at ReadCommitted with async flow enabled so the scope
		/// survives the awaits; an exception in the root insert or a child save leaves the scope
		/// uncompleted, so the whole save rolls back.
		/// </summary>
		[Insert]
		[Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
		private async Task DataPortal_InsertAsync([Inject] IDataStructureTemplateRepository repository)
		{
			if (repository is null)
			{
				throw new ArgumentNullException(nameof(repository));
			}

			var data = LoadDTO();
			// The repository returns the stored row, whose new id and timestamps are copied back
			// before children are saved, so children see the parent's id when given this.
			data = await repository.InsertAsync(data);
			LoadObjectChanges(data);
			//Then update children
			Csla.DataPortal.UpdateChild(ReadProperty(_fieldTemplateEditsProperty), this);
			FieldManager.UpdateChildren(this);
		}

		[Update]
		[Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
		private async Task DataPortal_UpdateAsync([Inject] IDataStructureTemplateRepository repository)
		{
			if (repository is null)
			{
				throw new ArgumentNullException(nameof(repository));
			}

			//First update local property values
			if (IsSelfDirty)
			{
				var data = LoadDTO();
				data = await repository.UpdateAsync(data);
				LoadObjectChanges(data);
			}

			//Then update children
			Csla.DataPortal.UpdateChild(ReadProperty(_fieldTemplateEditsProperty), this);
			FieldManager.UpdateChildren(this);
		}

		/// <summary>
		/// Builds the DTO from raw field values via ReadProperty, so no authorization check blocks
		/// the save.
		/// </summary>
		private DataStructureTemplateDTO LoadDTO()
		{
			return new DataStructureTemplateDTO
						 {
							 DataStructureTemplateId = ReadProperty(_dataStructureTemplateIdProperty),
							 DataStructureTemplateName = ReadProperty(_dataStructureTemplateNameProperty),
							 ContainsPII = ReadProperty(_containsPIIProperty),
							 IncludeAuditFields = ReadProperty(_includeAuditFieldsProperty),
							 CreatedAt = ReadProperty(_createdAtProperty),
							 CreatedBy = ReadProperty(_createdByProperty),
							 UpdatedAt = ReadProperty(_updatedAtProperty),
							 UpdatedBy = ReadProperty(_updatedByProperty)
						 };
		}

		/// <summary>
		/// Only the id and the two timestamps are taken from the repository result; name, flags and
		/// the CreatedBy/UpdatedBy values keep what the object already had.
		/// </summary>
		private void LoadObjectChanges(DataStructureTemplateDTO data)
		{
			using (BypassPropertyChecks)
			{
				LoadProperty(_dataStructureTemplateIdProperty, data.DataStructureTemplateId);
				//Updated who can't be editted, other things can
				LoadProperty(_createdAtProperty, data.CreatedAt);
				LoadProperty(_updatedAtProperty, data.UpdatedAt);
			}
		}

		/// <summary>
		/// Reached through the static delete factory; it passes the id straight to the repository
		/// without loading the object.
		/// </summary>
		[Delete]
		private async Task DataPortal_DeleteAsync(Criteria criteria,
														   [Inject] IDataStructureTemplateRepository repository)
		{
			if (repository is null)
			{
				throw new ArgumentNullException(nameof(repository));
			}

            await repository.DeleteAsync(criteria.DataStructureTemplateId);
		}

		#endregion

	}
}
