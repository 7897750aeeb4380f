/*
 * Represents one editable property of an artefact set template, saved as a child through the
 * parent ArtefactSetTemplateEdit. Create stamps the current user and time, and fetch loads from a
 * DTO supplied by the parent list. Insert, update and delete-self receive the parent and an
 * injected repository. They copy the object's state into a DTO and take back only the
 * store-generated id and timestamps. An extension method writes the validation failures of an
 * invalid property into a StringBuilder.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using CalneDor.Validation.Core;
using System.ComponentModel;
using System.Text;
using Microsoft.Extensions.DependencyInjection;

namespace CalneDor.Core.Templating
{
	/// <summary>
	/// Represents an artefact set template property
	/// </summary>
	[Serializable()]
	public class ArtefactSetTemplatePropertyEdit : BusinessBase<ArtefactSetTemplatePropertyEdit>
	{
		#region Properties

		/// <summary>
		/// There is no public setter: the id comes from a fetched DTO or, after an insert, from the
		/// row the repository returns.
		/// </summary>
		private static readonly PropertyInfo<int> _artefactSetTemplatePropertyIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplatePropertyId));
		/// <summary>
		/// Gets the ArtefactSetTemplatePropertyId
		/// </summary>
		public int ArtefactSetTemplatePropertyId
		{
			get { return GetProperty(_artefactSetTemplatePropertyIdProperty); }
		}


		private static readonly PropertyInfo<int> _artefactSetTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateId));
		/// <summary>
		/// Gets or sets the ArtefactSetTemplateId
		/// </summary>
		public int ArtefactSetTemplateId
		{
			get { return GetProperty(_artefactSetTemplateIdProperty); }
			// Any value set here is overwritten with the parent's id when the property is
			// inserted.
			set { SetProperty(_artefactSetTemplateIdProperty, value); }
		}

		private static readonly PropertyInfo<string> _propertyNameProperty = RegisterProperty<string>(nameof(PropertyName));
		/// <summary>
		/// Required and MaxLength act as validation rules through data annotations; for example, a
		/// null or empty name, or one of 101 characters, breaks a rule and makes the object
		/// invalid.
		/// </summary>
		[Required()]
		[MaxLength(100)]
		[CharacterSet("LatinFreeText")]
		public string PropertyName
		{
			get { return GetProperty(_propertyNameProperty); }
			set { SetProperty(_propertyNameProperty, value); }
		}

		private static readonly PropertyInfo<string> _propertyFriendlyNameProperty = RegisterProperty<string>(nameof(PropertyFriendlyName));
		[Required()]
		[MaxLength(150)]
		[CharacterSet("LatinFreeText")]
		public string PropertyFriendlyName
		{
			get { return GetProperty(_propertyFriendlyNameProperty); }
			set { SetProperty(_propertyFriendlyNameProperty, value); }
		}

		private static readonly PropertyInfo<string> _propertyDescriptionProperty = RegisterProperty<string>(nameof(PropertyDescription));
		[Required()]
		[MaxLength(250)]
		[CharacterSet("LatinFreeText")]
		public string PropertyDescription
		{
			get { return GetProperty(_propertyDescriptionProperty); }
			set { SetProperty(_propertyDescriptionProperty, value); }
		}


		private static readonly PropertyInfo<string> _defaultValueTemplateProperty = RegisterProperty<string>(nameof(DefaultValueTemplate));
		public string DefaultValueTemplate
		{
			get { return GetProperty(_defaultValueTemplateProperty); }
			set { SetProperty(_defaultValueTemplateProperty, value); }
		}


		private static readonly PropertyInfo<string> _validationRulesXMLProperty = RegisterProperty<string>(nameof(ValidationRulesXML));
		/// <summary>
		/// Required, so an XML value must be present even when no rules apply; a null value leaves
		/// the object invalid.
		/// </summary>
		[Required()]
		[CharacterSet("XMLFragment")]
		public string ValidationRulesXML
		{
			get { return GetProperty(_validationRulesXMLProperty); }
			set { SetProperty(_validationRulesXMLProperty, value); }
		}

		private static readonly PropertyInfo<string> _allowedValuesXMLProperty = RegisterProperty<string>(nameof(AllowedValuesXML));
		[Required()]
		[CharacterSet("XMLFragment")]
		public string AllowedValuesXML
		{
			get { return GetProperty(_allowedValuesXMLProperty); }
			set { SetProperty(_allowedValuesXMLProperty, value); }
		}

		private static readonly PropertyInfo<ArtefactSetPropertyEditorTypes> _artefactSetPropertyEditorTypeProperty = RegisterProperty<ArtefactSetPropertyEditorTypes>(nameof(ArtefactSetPropertyEditorType));
		public ArtefactSetPropertyEditorTypes ArtefactSetPropertyEditorType
		{
			get { return GetProperty(_artefactSetPropertyEditorTypeProperty); }
			set { SetProperty(_artefactSetPropertyEditorTypeProperty, value); }
		}

		private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
		public int Sequence
		{
			get { return GetProperty(_sequenceProperty); }
			set { SetProperty(_sequenceProperty, value); }
		}


		/// <summary>
		/// Read-only to callers: set at creation, on fetch, and from the repository's result after
		/// an insert or update.
		/// </summary>
		private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
		[Required()]
		public DateTime CreatedAt
		{
			get { return GetProperty(_createdAtProperty); }
		}

		private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
		[Required()]
		public string CreatedBy
		{
			get { return GetProperty(_createdByProperty); }
			set { SetProperty(_createdByProperty, value); }
		}

		private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
		[Required()]
		public DateTime UpdatedAt
		{
			get { return GetProperty(_updatedAtProperty); }
		}

		private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
		[Required()]
		public string UpdatedBy
		{
			get { return GetProperty(_updatedByProperty); }
			set { SetProperty(_updatedByProperty, value); }
		}

		#endregion

		#region Constructors & Factory Methods

		private ArtefactSetTemplatePropertyEdit()
		{
			/* require use of factory method */
		}

		#endregion

		#region Authorization Rules
		/// <summary>
		/// Registers no object-level authorization rules for this type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
		}

		#endregion

		#region Business Rules

		/// <summary>
		/// Adds nothing beyond the base rules, so validation comes from the attributes on the
		/// properties.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
		}

		#endregion

		#region  Child Data Portal 

		#region Create

		/// <summary>
		/// Stamps creator and updater with the current user's name and both times with local time;
		/// with no user or identity the names load as null and break their Required rules.
		/// CheckRules then runs, so a new object starts with broken rules for its empty required
		/// fields, such as PropertyName.
		/// </summary>
		[CreateChild()]
		private Task DataPortal_CreateAsync()
		{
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

		#region Fetch

		/// <summary>
		/// Called by the parent list with one DTO from its fetched set; all data comes from that
		/// DTO.
		/// </summary>
		[FetchChild()]
		private async Task DataPortal_FetchChildAsync(
			ArtefactSetTemplatePropertyDTO data,
			[Inject] IArtefactSetTemplatePropertyRepository repository
			)
		{
			await LoadObjectAsync(data);
		}
		#endregion
		#region LoadObject
		/// <summary>
		/// LoadProperty writes values without marking the object dirty. Rules are checked
		/// afterwards so broken rules reflect the stored data, for example a stored description
		/// over 250 characters.
		/// </summary>
		private Task LoadObjectAsync(ArtefactSetTemplatePropertyDTO data)
		{
			using (BypassPropertyChecks)
			{
				LoadProperty(_artefactSetTemplatePropertyIdProperty, data.ArtefactSetTemplatePropertyId);
				LoadProperty(_artefactSetTemplateIdProperty, data.ArtefactSetTemplateId);
				LoadProperty(_propertyNameProperty, data.PropertyName);
				LoadProperty(_propertyFriendlyNameProperty, data.PropertyFriendlyName);
				LoadProperty(_propertyDescriptionProperty, data.PropertyDescription);
				LoadProperty(_defaultValueTemplateProperty, data.DefaultValueTemplate);
				LoadProperty(_validationRulesXMLProperty, data.ValidationRulesXML);
				LoadProperty(_allowedValuesXMLProperty, data.AllowedValuesXML);
				LoadProperty(_artefactSetPropertyEditorTypeProperty, data.ArtefactSetPropertyEditorType);
				LoadProperty(_sequenceProperty, data.Sequence);
				LoadProperty(_createdAtProperty, data.CreatedAt);
				LoadProperty(_createdByProperty, data.CreatedBy);
				LoadProperty(_updatedAtProperty, data.UpdatedAt);
				LoadProperty(_updatedByProperty, data.UpdatedBy);
			}

			BusinessRules.CheckRules();
			return Task.CompletedTask;
		}
		#endregion

		#region Insert

		/// <summary>
		/// Runs when the parent saves a new property. The parent's id is loaded first so the DTO
		/// carries it. The generated id and timestamps in the returned DTO are copied back, and
		/// then any child objects of this one are saved.
		/// </summary>
		[InsertChild()]
		private void DataPortal_Insert(ArtefactSetTemplateEdit parent, [Inject] IArtefactSetTemplatePropertyRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			LoadProperty(_artefactSetTemplateIdProperty, parent.ArtefactSetTemplateId);

			var data = this.LoadDTO();

			data = repository.Insert(data);
			this.LoadObjectChanges(data);

			FieldManager.UpdateChildren(this);
		}

		#endregion Insert

		#region Update

		[UpdateChild()]
		private void DataPortal_Update(ArtefactSetTemplateEdit parent, [Inject] IArtefactSetTemplatePropertyRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			// IsSelfDirty looks only at this object's own fields, so an unchanged property makes
			// no repository call, while its children are still updated below.
			if (IsSelfDirty)
			{
				ArtefactSetTemplatePropertyDTO data = LoadDTO();
				data = repository.Update(data);
				LoadObjectChanges(data);
			} 

			FieldManager.UpdateChildren(this);
		}

		#endregion Update

		/// <summary>
		/// Snapshots every field, read without authorization checks, into a new DTO for the
		/// repository.
		/// </summary>
		private ArtefactSetTemplatePropertyDTO LoadDTO()
		{
			return new ArtefactSetTemplatePropertyDTO
			{
				ArtefactSetTemplatePropertyId = ReadProperty(_artefactSetTemplatePropertyIdProperty),

				ArtefactSetTemplateId = ReadProperty(_artefactSetTemplateIdProperty),
				PropertyName = ReadProperty(_propertyNameProperty),
				PropertyFriendlyName = ReadProperty(_propertyFriendlyNameProperty),
				PropertyDescription = ReadProperty(_propertyDescriptionProperty),
				DefaultValueTemplate = ReadProperty(_defaultValueTemplateProperty),
				ValidationRulesXML = ReadProperty(_validationRulesXMLProperty),
				AllowedValuesXML = ReadProperty(_allowedValuesXMLProperty),
				ArtefactSetPropertyEditorType = ReadProperty(_artefactSetPropertyEditorTypeProperty),
				Sequence = ReadProperty(_sequenceProperty),

				CreatedAt = ReadProperty(_createdAtProperty),
				CreatedBy = ReadProperty(_createdByProperty),
				UpdatedAt = ReadProperty(_updatedAtProperty),
				UpdatedBy = ReadProperty(_updatedByProperty)
			};
		}

		/// <summary>
		/// Takes back only the values the store sets, the id and both timestamps; the user names
		/// stay as they are in the object.
		/// </summary>
		private void LoadObjectChanges(ArtefactSetTemplatePropertyDTO data)
		{

			using (BypassPropertyChecks)
			{
				LoadProperty(_artefactSetTemplatePropertyIdProperty, data.ArtefactSetTemplatePropertyId);
				LoadProperty(_createdAtProperty, data.CreatedAt);
				LoadProperty(_updatedAtProperty, data.UpdatedAt);
			}
		}

		#region DeleteSelf

		/// <summary>
		/// Deletes the stored row by this object's id; the parent's save calls this for a property
		/// removed from its list.
		/// </summary>
		[DeleteSelfChild()]
		private void DataPortal_DeleteSelf(ArtefactSetTemplateEdit parent, [Inject] IArtefactSetTemplatePropertyRepository repository)
		{
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			var artefactSetTemplatePropertyId = ReadProperty(_artefactSetTemplatePropertyIdProperty);

			repository.Delete(artefactSetTemplatePropertyId);
		}

		#endregion DeleteSelf

		#endregion

	}

	internal static class ArtefactSetTemplatePropertyEditExtensions
	{
		/// <summary>
		/// Writes a heading and each broken rule description only when the property itself breaks
		/// rules. If only its children are invalid, IsValid is false but IsSelfValid is true, and
		/// nothing is written.
		/// </summary>
		public static void AppendValidationFailureMessages(
			this ArtefactSetTemplatePropertyEdit property,
			StringBuilder builder
			)
		{
			if (property == null)
				throw new ArgumentNullException(nameof(property));

			if (builder == null)
				throw new ArgumentNullException(nameof(builder));

			if (!property.IsValid)
			{
				if (!property.IsSelfValid)
				{
					builder.AppendLine(
						$"The Set Artefact Template Property with Name '{property.PropertyName}' is invalid."
					);

					foreach (var rule in property.BrokenRulesCollection)
						builder.AppendLine(rule.Description);
				}
			}
		}
	}
}
