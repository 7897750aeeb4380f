/*
 * Editable record for one artefact template category, created, fetched, inserted, updated and
 * deleted through the CSLA data portal, which calls the private DataPortal_* methods with an
 * injected category repository. Data moves between the object and the repository as
 * ArtefactTemplateCategoryDTO: LoadObjectAsync copies a DTO into every property, LoadDTO copies
 * every property into a DTO, and LoadObjectChanges copies back only the id and timestamps after a
 * save. Callers use the static factory methods rather than the private constructor. The Users role
 * is required to create, fetch, edit and delete.
 */
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Transactions;

namespace CalneDor.Core.Templating
{
  /// <summary>
  ///   Editable business object for the Read/Write
  /// </summary>
  [Serializable]
  public class ArtefactTemplateCategoryEdit : BusinessBase<ArtefactTemplateCategoryEdit>
  {
    #region Default properties

    /// <summary>
    /// Registered CSLA property metadata backing each public property; the field manager stores the
    /// values, so the public getters and setters and every LoadProperty and ReadProperty call go
    /// through these entries.
    /// </summary>
    private static readonly PropertyInfo<int> _artefactTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateCategoryId));
    private static readonly PropertyInfo<string> _artefactTemplateCategoryCodeProperty = RegisterProperty<string>(nameof(ArtefactTemplateCategoryCode));
    private static readonly PropertyInfo<string> _artefactTemplateCategoryNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateCategoryName));
    private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
    private static readonly PropertyInfo<int> _parentArtefactTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ParentArtefactTemplateCategoryId));
    private static readonly PropertyInfo<bool> _isActiveProperty = RegisterProperty<bool>(nameof(IsActive));
    private static readonly PropertyInfo<bool> _isEnabledProperty = RegisterProperty<bool>(nameof(IsEnabled));
    private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
    private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
    private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
    private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
    private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

    /// <summary>
    /// Read-only to callers; only LoadProperty in the fetch and save paths sets it, taking the
    /// value the repository holds or returns after an insert.
    /// </summary>
    public int ArtefactTemplateCategoryId => GetProperty(_artefactTemplateCategoryIdProperty);

    /// <summary>
    /// CSLA evaluates these data annotations as rules, so a missing or over-long code shows up as a
    /// broken rule in BrokenRulesCollection and in IsValid rather than as an exception from the
    /// setter.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    [MaxLength(50)]
    [CharacterSet("TemplateCode")]
    public string ArtefactTemplateCategoryCode
    {
      get { return GetProperty(_artefactTemplateCategoryCodeProperty); }
      set { SetProperty(_artefactTemplateCategoryCodeProperty, value); }
    }

    [Required(AllowEmptyStrings = false)]
    [MaxLength(150)]
    [CharacterSet("LatinFreeText")]
    public string ArtefactTemplateCategoryName
    {
      get { return GetProperty(_artefactTemplateCategoryNameProperty); }
      set { SetProperty(_artefactTemplateCategoryNameProperty, value); }
    }

    public int CodeGenTemplateSourceId
    {
      get { return GetProperty(_codeGenTemplateSourceIdProperty); }
      set { SetProperty(_codeGenTemplateSourceIdProperty, value); }
    }

    public int ParentArtefactTemplateCategoryId
    {
      get { return GetProperty(_parentArtefactTemplateCategoryIdProperty); }
      set { SetProperty(_parentArtefactTemplateCategoryIdProperty, value); }
    }

    public bool IsActive
    {
      get { return GetProperty(_isActiveProperty); }
      set { SetProperty(_isActiveProperty, value); }
    }

    public bool IsEnabled
    {
      get { return GetProperty(_isEnabledProperty); }
      set { SetProperty(_isEnabledProperty, value); }
    }

    public int Sequence
    {
      get { return GetProperty(_sequenceProperty); }
      set { SetProperty(_sequenceProperty, value); }
    }

    /// <summary>
    /// CreatedAt and UpdatedAt have no setter; they are stamped in DataPortal_Create and afterwards
    /// taken from the repository on fetch and after each save.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public DateTime CreatedAt => GetProperty(_createdAtProperty);

    /// <summary>
    /// Set in DataPortal_Create from the current user's identity name; with no signed-in user that
    /// name is null and this required rule is broken.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string CreatedBy
    {
      get { return GetProperty(_createdByProperty); }
      set { SetProperty(_createdByProperty, value); }
    }

    [Required(AllowEmptyStrings = false)]
    public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

    [Required(AllowEmptyStrings = false)]
    public string UpdatedBy
    {
      get { return GetProperty(_updatedByProperty); }
      set { SetProperty(_updatedByProperty, value); }
    }

    #endregion

    #region Factory Methods

    /// <summary>
    /// Private so instances come only from the data portal via the factory methods below.
    /// </summary>
    private ArtefactTemplateCategoryEdit()
    { /* Require use of factory methods */ }

    /// <summary>
    /// Runs DataPortal_Create, which fills defaults but reads nothing from the repository.
    /// </summary>
    public static async Task<ArtefactTemplateCategoryEdit> NewArtefactTemplateCategoryAsync()
    {
      return await DataPortal.CreateAsync<ArtefactTemplateCategoryEdit>();
    }

    /// <summary>
    /// The Criteria wraps the id so the data portal can route it to DataPortal_Fetch; what happens
    /// for an unknown id depends on the repository.
    /// </summary>
    public static async Task<ArtefactTemplateCategoryEdit> GetArtefactTemplateCategoryAsync(int artefactTemplateCategoryId)
    {
      return await DataPortal.FetchAsync<ArtefactTemplateCategoryEdit>(new Criteria(artefactTemplateCategoryId));
    }

    /// <summary>
    /// Deletes by id without fetching first; the portal routes the Criteria to DataPortal_Delete.
    /// </summary>
    public static async Task DeleteArtefactTemplateCategoryAsync(int artefactTemplateCategoryId)
    {
      await DataPortal.DeleteAsync<ArtefactTemplateCategoryEdit>(new Criteria(artefactTemplateCategoryId));
    }

    #endregion

    #region Validation

    /// <summary>
    /// Adds no rules of its own beyond the base registration.
    /// </summary>
    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();
    }

    #endregion

    #region Authorisation rules

    /// <summary>
    /// CSLA finds and calls this static method by name, so it has no direct callers, which is what
    /// the uncalled-code warning suppression covers. Each of the four object actions requires the
    /// caller to be in the Users role.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public static new void AddObjectAuthorizationRules()
    {
      BusinessRules.AddRule(typeof(ArtefactTemplateCategoryEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
      BusinessRules.AddRule(typeof(ArtefactTemplateCategoryEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
      BusinessRules.AddRule(typeof(ArtefactTemplateCategoryEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
      BusinessRules.AddRule(typeof(ArtefactTemplateCategoryEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
    }

    #endregion

    #region Data Access

    /// <summary>
    /// RunLocal keeps creation on the calling side, which works because no data is read; the
    /// repository is injected but only null-checked here.
    /// </summary>
    [RunLocal]
    [Create]
    private Task DataPortal_Create([Inject] IArtefactTemplateCategoryRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // BypassPropertyChecks lets the defaults load without per-property authorization or rule
      // checks; CheckRules afterwards runs all rules once, so a new object starts out invalid
      // until the required code and name are set.
      using (BypassPropertyChecks)
      {
        LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
        LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
        // Both timestamps use local time, not UTC, and are two separate reads of the clock, so
        // they can differ slightly.
        LoadProperty(_createdAtProperty, DateTime.Now);
        LoadProperty(_updatedAtProperty, DateTime.Now);
        LoadProperty(_isActiveProperty, true);
        LoadProperty(_isEnabledProperty, true);
      }
      BusinessRules.CheckRules();

      return Task.CompletedTask;
    }

    [Fetch]
    private async Task DataPortal_Fetch(Criteria criteria, [Inject] IArtefactTemplateCategoryRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // The whole DTO is copied in and LoadObjectAsync then reruns all rules, so a stored record
      // that breaks a current rule still loads but reports IsValid as false.
      ArtefactTemplateCategoryDTO data = await repository.FetchAsync(criteria.ArtefactTemplateCategoryId);
      await LoadObjectAsync(data);
    }

    private Task LoadObjectAsync(ArtefactTemplateCategoryDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_artefactTemplateCategoryIdProperty, data.ArtefactTemplateCategoryId);
        LoadProperty(_artefactTemplateCategoryCodeProperty, data.ArtefactTemplateCategoryCode);
        LoadProperty(_artefactTemplateCategoryNameProperty, data.ArtefactTemplateCategoryName);
        LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
        LoadProperty(_parentArtefactTemplateCategoryIdProperty, data.ParentArtefactTemplateCategoryId);
        LoadProperty(_isActiveProperty, data.IsActive);
        LoadProperty(_isEnabledProperty, data.IsEnabled);
        LoadProperty(_sequenceProperty, data.Sequence);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_createdByProperty, data.CreatedBy);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
        LoadProperty(_updatedByProperty, data.UpdatedBy);
      }
      BusinessRules.CheckRules();
      return Task.CompletedTask;
    }

    /// <summary>
    /// The transaction scope uses ReadCommitted and flows across the await, so the repository call
    /// joins the same ambient transaction; a thrown exception leaves it uncommitted.
    /// </summary>
    [Insert]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Insert([Inject] IArtefactTemplateCategoryRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      ArtefactTemplateCategoryDTO data = LoadDTO();
      // The repository returns a DTO with the assigned id and stored timestamps; only those three
      // values are copied back, so any other change the store makes to the row is not seen until
      // the next fetch.
      data = await repository.InsertAsync(data);
      LoadObjectChanges(data);
      // Passes any child objects held by the field manager to their own save methods inside the
      // same transaction.
      FieldManager.UpdateChildren(this);
    }

    [Update]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Update([Inject] IArtefactTemplateCategoryRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // The row is written only when this object's own properties changed; children are still
      // saved either way.
      if (this.IsSelfDirty)
      {
        ArtefactTemplateCategoryDTO data = LoadDTO();
        data = await repository.UpdateAsync(data);
        LoadObjectChanges(data);
      }
      FieldManager.UpdateChildren(this);
    }

    /// <summary>
    /// Reads through ReadProperty so no authorization check runs while building the DTO sent to the
    /// repository.
    /// </summary>
    private ArtefactTemplateCategoryDTO LoadDTO()
    {
      return new ArtefactTemplateCategoryDTO
             {
               ArtefactTemplateCategoryId = ReadProperty(_artefactTemplateCategoryIdProperty),
               ArtefactTemplateCategoryCode = ReadProperty(_artefactTemplateCategoryCodeProperty),
               ArtefactTemplateCategoryName = ReadProperty(_artefactTemplateCategoryNameProperty),
               CodeGenTemplateSourceId = ReadProperty(_codeGenTemplateSourceIdProperty),
               ParentArtefactTemplateCategoryId = ReadProperty(_parentArtefactTemplateCategoryIdProperty),
               IsActive = ReadProperty(_isActiveProperty),
               IsEnabled = ReadProperty(_isEnabledProperty),
               Sequence = ReadProperty(_sequenceProperty),
               CreatedAt = ReadProperty(_createdAtProperty),
               CreatedBy = ReadProperty(_createdByProperty),
               UpdatedAt = ReadProperty(_updatedAtProperty),
               UpdatedBy = ReadProperty(_updatedByProperty),
             };
    }

    /// <summary>
    /// Copies back only the id and the two timestamps from a saved DTO; CreatedBy, UpdatedBy and
    /// all other fields keep the values held in this object.
    /// </summary>
    private void LoadObjectChanges(ArtefactTemplateCategoryDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_artefactTemplateCategoryIdProperty, data.ArtefactTemplateCategoryId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
      }
    }

    /// <summary>
    /// Reached from the static delete factory; the id comes only from the Criteria, not from this
    /// instance's properties.
    /// </summary>
    [Delete]
    private async Task DataPortal_Delete(Criteria criteria, [Inject] IArtefactTemplateCategoryRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      await repository.DeleteAsync(criteria.ArtefactTemplateCategoryId);
    }

    #endregion

    /// <summary>
    /// Serializable criteria carrying the category id across the data portal for fetch and delete;
    /// the id is set once in the constructor, and the private setter writes it with LoadProperty.
    /// </summary>
    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
    {
      private static readonly PropertyInfo<int> _artefactTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateCategoryId));

      public Criteria(int artefactTemplateCategoryId)
      {
        ArtefactTemplateCategoryId = artefactTemplateCategoryId;
      }

      public int ArtefactTemplateCategoryId
      {
        get => ReadProperty(_artefactTemplateCategoryIdProperty);
        private set => LoadProperty(_artefactTemplateCategoryIdProperty, value);
      }
    }
  }
}
