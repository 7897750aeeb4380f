/*
 * Editable root business object for one artefact set template, built on CSLA. Its static factory
 * methods go through the DataPortal, which calls the private create, fetch, insert, update and
 * delete handlers with an injected IArtefactSetTemplateRepository. Fetch loads the scalar fields
 * from a DTO and then fetches the two child collections by the template id. Insert and update send
 * a DTO built from the current field values, copy back only the id and timestamps, and then save
 * the children. Validation comes from the attributes on the properties, and only members of the
 * "Users" role may get, create, edit or delete the object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Transactions;
using Csla;
using Csla.Core.FieldManager;
using Csla.Data;
using Csla.Security;
using Csla.Rules;
using Csla.Rules.CommonRules;

using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Templating
{
  [Serializable]
  public class ArtefactSetTemplateEdit : BusinessBase<ArtefactSetTemplateEdit>
  {
    /// <summary>
    /// The id has no setter. It stays at the int default of 0 on a new object until
    /// LoadObjectChanges copies in the value returned by the repository's insert.
    /// </summary>
    private static readonly PropertyInfo<int> _artefactSetTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateId));
    public int ArtefactSetTemplateId
    {
      get { return GetProperty<int>(_artefactSetTemplateIdProperty); }
    }

    private static readonly PropertyInfo<string> _artefactSetTemplateCodeProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateCode));
    /// <summary>
    /// These attributes become business rules through the base AddBusinessRules call. Required
    /// fails on a null or empty code.
    /// </summary>
    [Required]
    [MaxLength(100)]
    [CharacterSet("TemplateCode")]
    public string ArtefactSetTemplateCode
    {
      get => GetProperty(_artefactSetTemplateCodeProperty);
      set => SetProperty(_artefactSetTemplateCodeProperty, value);
    }

    private static readonly PropertyInfo<string> _artefactSetTemplateNameProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateName));
    [Required]
    [MaxLength(100)]
    [CharacterSet("LatinFreeText")]
    public string ArtefactSetTemplateName
    {
      get => GetProperty(_artefactSetTemplateNameProperty);
      set => SetProperty(_artefactSetTemplateNameProperty, value);
    }

    private static readonly PropertyInfo<string> _artefactSetTemplateDescriptionProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateDescription));
    /// <summary>
    /// Description is not required. Create loads an empty string so a new object never starts with
    /// null here, and MaxLength caps it at 250 characters.
    /// </summary>
    [MaxLength(250)]
    [CharacterSet("LatinFreeTextMultiLine")]
    public string ArtefactSetTemplateDescription
    {
      get => GetProperty(_artefactSetTemplateDescriptionProperty);
      set => SetProperty(_artefactSetTemplateDescriptionProperty, value);
    }

    /// <summary>
    /// The category and source ids carry no validation attributes, so a new object keeps 0 unless a
    /// caller sets them.
    /// </summary>
    private static readonly PropertyInfo<int> _artefactSetTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateCategoryId));
    public int ArtefactSetTemplateCategoryId
    {
      get => GetProperty(_artefactSetTemplateCategoryIdProperty);
      set => SetProperty(_artefactSetTemplateCategoryIdProperty, value);
    }

    private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
    public int CodeGenTemplateSourceId
    {
      get => GetProperty(_codeGenTemplateSourceIdProperty);
      set => SetProperty(_codeGenTemplateSourceIdProperty, value);
    }

    private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
    public int Sequence
    {
      get => GetProperty(_sequenceProperty);
      set => SetProperty(_sequenceProperty, value);
    }

    /// <summary>
    /// CreatedAt has no setter. Create stamps it with local DateTime.Now, and after an insert it is
    /// replaced by the value the repository returns.
    /// </summary>
    private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
    [Required]
    public DateTime CreatedAt
    {
      get { return GetProperty<DateTime>(_createdAtProperty); }
    }

    private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
    /// <summary>
    /// Required means a missing identity name breaks this rule. Create loads the name from
    /// ApplicationContext.User, which is null when no user is signed in.
    /// </summary>
    [Required]
    public string CreatedBy
    {
      get => GetProperty<string>(_createdByProperty);
      set => SetProperty(_createdByProperty, value);
    }

    private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
    [Required]
    public DateTime UpdatedAt
    {
      get { return GetProperty<DateTime>(_updatedAtProperty); }
    }

    private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
    [Required]
    public string UpdatedBy
    {
      get => GetProperty<string>(_updatedByProperty);
      set => SetProperty(_updatedByProperty, value);
    }

    /// <summary>
    /// The child list is exposed read-only. It is replaced as a whole on create and fetch, and is
    /// saved through FieldManager.UpdateChildren rather than by callers.
    /// </summary>
    private static readonly PropertyInfo<ArtefactSetTemplatePropertyEdits> _artefactSetTemplatePropertyEditsProperty = RegisterProperty<ArtefactSetTemplatePropertyEdits>(nameof(Properties));
    public ArtefactSetTemplatePropertyEdits Properties
    {
      get => ReadProperty(_artefactSetTemplatePropertyEditsProperty);
    }

    private static readonly PropertyInfo<ArtefactSetTemplateBatchEdits> _artefactSetTemplateBatchEditsProperty = RegisterProperty<ArtefactSetTemplateBatchEdits>(nameof(Batches));
    public ArtefactSetTemplateBatchEdits Batches
    {
      get => ReadProperty(_artefactSetTemplateBatchEditsProperty);
    }

    /// <summary>
    /// The private constructor forces every instance to come through the DataPortal factory methods
    /// below.
    /// </summary>
    private ArtefactSetTemplateEdit()
    {
      // Prevent direct creation
    }

    public static async Task<ArtefactSetTemplateEdit> NewArtefactSetTemplateEditAsync()
    {
      return await DataPortal.CreateAsync<ArtefactSetTemplateEdit>();
    }

    public static async Task<ArtefactSetTemplateEdit> GetArtefactSetTemplateEditAsync(int artefactSetTemplateId)
    {
      // The id is wrapped in Criteria so the DataPortal can route it to the [Fetch] handler that
      // takes a Criteria.
      return await DataPortal.FetchAsync<ArtefactSetTemplateEdit>(new Criteria(artefactSetTemplateId));
    }

    public static async Task DeleteArtefactSetTemplateEditAsync(int artefactSetTemplateId)
    {
      // Deletes by id straight away, without loading the object or checking whether it is dirty.
      await DataPortal.DeleteAsync<ArtefactSetTemplateEdit>(new Criteria(artefactSetTemplateId));
    }

    #region Business Rules

    protected override void AddBusinessRules()
    {
      // The base call registers the rules from the data annotation attributes. Without it,
      // Required, MaxLength and the other property attributes would not be checked.
      base.AddBusinessRules();
    }

    #endregion

    #region Authorization Rules

    /// <summary>
    /// CSLA looks up this static method by name to register type-level authorization rules.
    /// EditorBrowsable only hides it from IntelliSense.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // The same role gate applies to all four object actions, so a user outside "Users" cannot
      // fetch, create, save or delete a template.
      BusinessRules.AddRule(typeof(ArtefactSetTemplateEdit),
          new IsInRole(AuthorizationActions.GetObject, "Users"));

      BusinessRules.AddRule(typeof(ArtefactSetTemplateEdit),
          new IsInRole(AuthorizationActions.CreateObject, "Users"));

      BusinessRules.AddRule(typeof(ArtefactSetTemplateEdit),
          new IsInRole(AuthorizationActions.EditObject, "Users"));

      BusinessRules.AddRule(typeof(ArtefactSetTemplateEdit),
          new IsInRole(AuthorizationActions.DeleteObject, "Users"));
    }

    #endregion

    #region Data Access

    [Create]
    [RunLocal]
    private Task DataPortal_CreateAsync([Inject] IArtefactSetTemplateRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // BypassPropertyChecks stops each LoadProperty from running rules and authorization one by
      // one. CheckRules afterwards evaluates everything in one pass.
      using (BypassPropertyChecks)
      {
        // Both audit names come from the current identity and may be null. Both timestamps use
        // local time from two separate DateTime.Now reads.
        LoadProperty<string>(_createdByProperty, ApplicationContext.User?.Identity?.Name);
        LoadProperty<string>(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
        LoadProperty<DateTime>(_createdAtProperty, DateTime.Now);
        LoadProperty<DateTime>(_updatedAtProperty, DateTime.Now);
        LoadProperty<string>(_artefactSetTemplateDescriptionProperty, string.Empty);
        // The collections are made with CreateChild so they are marked as children and are saved
        // by FieldManager.UpdateChildren.
        LoadProperty<ArtefactSetTemplatePropertyEdits>(_artefactSetTemplatePropertyEditsProperty, DataPortal.CreateChild<ArtefactSetTemplatePropertyEdits>());
        LoadProperty<ArtefactSetTemplateBatchEdits>(_artefactSetTemplateBatchEditsProperty, DataPortal.CreateChild<ArtefactSetTemplateBatchEdits>());
      }

      // Running the rules here makes a new object invalid at once, since the code and name are
      // still null and fail Required.
      BusinessRules.CheckRules();

      return Task.CompletedTask;
    }

    [Fetch]
    private async Task DataPortal_Fetch(Criteria criteria, [Inject] IArtefactSetTemplateRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // What happens for an unknown id depends on the repository. This method uses whatever DTO
      // comes back without checking it.
      var data = await repository.FetchAsync(criteria.ArtefactSetTemplateId);

      await LoadObjectAsync(data);
    }

    private async Task LoadObjectAsync(ArtefactSetTemplateDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty<int>(_artefactSetTemplateIdProperty, data.ArtefactSetTemplateId);
        LoadProperty<string>(_artefactSetTemplateCodeProperty, data.ArtefactSetTemplateCode);
        LoadProperty<string>(_artefactSetTemplateNameProperty, data.ArtefactSetTemplateName);
        LoadProperty<string>(_artefactSetTemplateDescriptionProperty, data.ArtefactSetTemplateDescription);
        LoadProperty<int>(_artefactSetTemplateCategoryIdProperty, data.ArtefactSetTemplateCategoryId);
        LoadProperty<int>(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
        LoadProperty<int>(_sequenceProperty, data.Sequence);
        LoadProperty<DateTime>(_createdAtProperty, data.CreatedAt);
        LoadProperty<string>(_createdByProperty, data.CreatedBy);
        LoadProperty<DateTime>(_updatedAtProperty, data.UpdatedAt);
        LoadProperty<string>(_updatedByProperty, data.UpdatedBy);

        // The children are fetched only after the scalar fields are loaded, keyed by the id from
        // the DTO. They are fetched one after the other, each with its own FetchChildAsync call.
        var propertyEdits = await DataPortal.FetchChildAsync<ArtefactSetTemplatePropertyEdits>(data.ArtefactSetTemplateId);
        LoadProperty<ArtefactSetTemplatePropertyEdits>(_artefactSetTemplatePropertyEditsProperty, propertyEdits);

        var batchEdits = await DataPortal.FetchChildAsync<ArtefactSetTemplateBatchEdits>(data.ArtefactSetTemplateId);
        LoadProperty<ArtefactSetTemplateBatchEdits>(_artefactSetTemplateBatchEditsProperty, batchEdits);
      }

      // Rules are rechecked after loading, so stored data that breaks the current attributes shows
      // up as invalid rather than failing later.
      BusinessRules.CheckRules();
    }

    [Insert]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_InsertAsync([Inject] IArtefactSetTemplateRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // On insert the DTO carries an id of 0. The repository is expected to return a DTO holding
      // the assigned id and timestamps.
      var data = LoadDTO();
      data = await repository.InsertAsync(data);
      // Only the id, CreatedAt and UpdatedAt are taken from the returned DTO. Any other field the
      // repository changes is ignored.
      LoadObjectChanges(data);

      // Passing this lets each child reach its parent. That is why the new id must already be
      // loaded by the line above before the children are saved.
      FieldManager.UpdateChildren(this);
    }

    [Update]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_UpdateAsync([Inject] IArtefactSetTemplateRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // The parent row is written only when its own fields changed. The children are still saved
      // either way, so editing one child does not rewrite the parent.
      if (IsSelfDirty)
      {
        var data = LoadDTO();
        data = await repository.UpdateAsync(data);
        LoadObjectChanges(data);
      }

      FieldManager.UpdateChildren(this);
    }

    /// <summary>
    /// ReadProperty reads the field values directly, without the authorization check that
    /// GetProperty applies.
    /// </summary>
    private ArtefactSetTemplateDTO LoadDTO()
    {
      return new ArtefactSetTemplateDTO
      {
        ArtefactSetTemplateId = ReadProperty(_artefactSetTemplateIdProperty),
        ArtefactSetTemplateCode = ReadProperty(_artefactSetTemplateCodeProperty),
        ArtefactSetTemplateName = ReadProperty(_artefactSetTemplateNameProperty),
        ArtefactSetTemplateDescription = ReadProperty(_artefactSetTemplateDescriptionProperty),
        ArtefactSetTemplateCategoryId = ReadProperty(_artefactSetTemplateCategoryIdProperty),
        CodeGenTemplateSourceId = ReadProperty(_codeGenTemplateSourceIdProperty),
        Sequence = ReadProperty(_sequenceProperty),
        CreatedAt = ReadProperty(_createdAtProperty),
        CreatedBy = ReadProperty(_createdByProperty),
        UpdatedAt = ReadProperty(_updatedAtProperty),
        UpdatedBy = ReadProperty(_updatedByProperty)
      };
    }

    /// <summary>
    /// UpdatedBy and the editable fields are not refreshed here. The object keeps the values it
    /// sent.
    /// </summary>
    private void LoadObjectChanges(ArtefactSetTemplateDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_artefactSetTemplateIdProperty, data.ArtefactSetTemplateId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
      }
    }

    [Delete]
    private async Task DataPortal_DeleteAsync(Criteria criteria, [Inject] IArtefactSetTemplateRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      await repository.DeleteAsync(criteria.ArtefactSetTemplateId);
    }

    #endregion

    #region Criteria

    /// <summary>
    /// The id is a registered CSLA property so the criteria can be serialized through the data
    /// portal. Its private setter is reached only through the constructor.
    /// </summary>
    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
    {
      private static readonly PropertyInfo<int> _artefactSetTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateId));
      public int ArtefactSetTemplateId
      {
        get { return ReadProperty(_artefactSetTemplateIdProperty); }
        private set { LoadProperty(_artefactSetTemplateIdProperty, value); }
      }

      public Criteria(int artefactSetTemplateId)
      {
        ArtefactSetTemplateId = artefactSetTemplateId;
      }
    }

    #endregion
  }
}
