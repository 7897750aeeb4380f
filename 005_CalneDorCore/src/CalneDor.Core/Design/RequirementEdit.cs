/*
 * Edits the requirements text of one design version, stored as a declaration of type Requirements.
 * GetRequirementEditAsync fetches through the data portal with a Criteria holding the design
 * version id. The Fetch method loads the first matching DeclarationDTO and, for a DTO flagged
 * IsNew, stamps the current user and marks the object new. Saving then reaches Insert or Update,
 * each inside a TransactionScope, which build a DTO with LoadDTO and read the store's id and
 * timestamps back. All four object actions require the Users role.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Rules.CommonRules;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class RequirementEdit : BusinessBase<RequirementEdit>
  {
    #region Properties

    private static readonly PropertyInfo<int> _declarationIdProperty = RegisterProperty<int>(nameof(DeclarationId));
    public int DeclarationId
    {
      get => GetProperty(_declarationIdProperty);
    }

    private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
    public int DesignVersionId
    {
      get => GetProperty(_designVersionIdProperty);
    }

    /// <summary>
    /// Both attributes become validation rules: the text must be present and must fit the
    /// LatinFreeTextMultiLine character set named through CharacterSetHelper.
    /// </summary>
    private static readonly PropertyInfo<string> _requirementsDetailsProperty = RegisterProperty<string>(nameof(RequirementsDetails));
    [Required]
    [CharacterSet(nameof(CharacterSetHelper.CharacterSetTypes.LatinFreeTextMultiLine))]
    public string RequirementsDetails
    {
      get => GetProperty(_requirementsDetailsProperty);
      set => SetProperty(_requirementsDetailsProperty, value);
    }

    private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
    [Required]
    public DateTime CreatedAt
    {
      get => GetProperty(_createdAtProperty);
    }

    private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
    /// <summary>
    /// RequiredAttribute fails on a null or empty name, which is what create or fetch leaves when
    /// no user identity is present.
    /// </summary>
    [Required]
    public string CreatedBy
    {
      get => GetProperty(_createdByProperty);
      set => SetProperty(_createdByProperty, value);
    }

    private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
    [Required]
    public DateTime UpdatedAt
    {
      get => GetProperty(_updatedAtProperty);
    }

    private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
    [Required]
    public string UpdatedBy
    {
      get => GetProperty(_updatedByProperty);
      set => SetProperty(_updatedByProperty, value);
    }

    #endregion

    #region Factory methods

    /// <summary>
    /// Serializable so the design version id can reach the Fetch method even across a remote
    /// portal.
    /// </summary>
    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
    {
      public Criteria(int designVersionId)
      {
        DesignVersionId = designVersionId;
      }

      private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
      public int DesignVersionId
      {
        get => ReadProperty(_designVersionIdProperty);
        private set => LoadProperty(_designVersionIdProperty, value);
      }

    }

    private RequirementEdit()
    {
      // Prevent direct creation - used by the DataPortal when it creates a new RequirementsEdit
    }

    public static async Task<RequirementEdit> GetRequirementEditAsync(int designVersionId)
    {
      return await DataPortal.FetchAsync<RequirementEdit>(new Criteria(designVersionId));
    }
    /// <summary>
    /// Adds the business rules.
    /// </summary>
    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();
    }
    #endregion

    #region Authorization Rules

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Each rule limits one action to the Users role; they are registered once for the type.
      BusinessRules.AddRule(typeof(RequirementEdit),
        new IsInRole(AuthorizationActions.GetObject, "Users"));
      BusinessRules.AddRule(typeof(RequirementEdit),
        new IsInRole(AuthorizationActions.CreateObject, "Users"));
      BusinessRules.AddRule(typeof(RequirementEdit),
        new IsInRole(AuthorizationActions.EditObject, "Users"));
      BusinessRules.AddRule(typeof(RequirementEdit),
        new IsInRole(AuthorizationActions.DeleteObject, "Users"));
    }

    #endregion

    #region DataPortal_Create

#pragma warning disable CSLA0006 // Csla.CreateAttribute methods should not be async
    /// <summary>
    /// RunLocal keeps create on the calling side, so the audit values are set without a trip to a
    /// portal server.
    /// </summary>
    [Create]
    [RunLocal]
    private Task DataPortal_Create([Inject] IDeclarationRepository repository)
#pragma warning restore CSLA0006 // Csla.CreateAttribute methods should not be async
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      using (BypassPropertyChecks)
      {
        LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
        LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
        LoadProperty(_createdAtProperty, DateTime.Now);
        LoadProperty(_updatedAtProperty, DateTime.Now);
      }
      // Rules run now so an empty RequirementsDetails shows as broken right after creation.
      BusinessRules.CheckRules();
      return Task.CompletedTask;
    }
    #endregion
    #region DataPortal_Fetch

    [Fetch]
#pragma warning disable CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDeclarationRepository repository)
#pragma warning restore CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // Only the first Requirements declaration for the version is loaded.
      var data = await repository.FetchFirstAsync(criteria.DesignVersionId, DeclarationTypes.Requirements);
      await LoadObjectAsync(data);
    }

    private Task LoadObjectAsync(DeclarationDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_declarationIdProperty, data.DeclarationId);
        LoadProperty(_designVersionIdProperty, data.DesignVersionId);
        LoadProperty(_requirementsDetailsProperty, data.DeclarationText);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_createdByProperty, data.CreatedBy);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
        LoadProperty(_updatedByProperty, data.UpdatedBy);

        // For a DTO flagged IsNew, the audit names are replaced with the current user and MarkNew,
        // which also marks the object dirty, makes the next Save call Insert instead of Update.
        if (data.IsNew)
        {
          LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
          LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
          MarkNew();
        }
      }
      BusinessRules.CheckRules();
      return Task.CompletedTask;
    }
    #endregion
    #region DataPortal_Insert_Update

    /// <summary>
    /// The scope uses ReadCommitted, and async flow is enabled so the ambient transaction follows
    /// the awaited repository call across thread switches.
    /// </summary>
    [Insert]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Insert([Inject] IDeclarationRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      var dto = LoadDTO();
      dto = await repository.InsertAsync(dto);
      LoadObjectChanges(dto);
      FieldManager.UpdateChildren(this);
    }

    [Update]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Update([Inject] IDeclarationRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // An unchanged object skips the repository, but children are still updated.
      if (IsSelfDirty)
      {
        var dto = LoadDTO();
        dto = await repository.UpdateAsync(dto);
        LoadObjectChanges(dto);
      }
      FieldManager.UpdateChildren(this);
    }

    private DeclarationDTO LoadDTO()
    {
      // DeclarationType is always Requirements, the same type the Fetch method asks for, so rows
      // written here are found again by it.
      return new DeclarationDTO
      {
        DeclarationId = ReadProperty(_declarationIdProperty),
        DesignVersionId = ReadProperty(_designVersionIdProperty),
        DeclarationType = DeclarationTypes.Requirements,
        DeclarationText = ReadProperty(_requirementsDetailsProperty),
        CreatedAt = ReadProperty(_createdAtProperty),
        CreatedBy = ReadProperty(_createdByProperty),
        UpdatedAt = ReadProperty(_updatedAtProperty),
        UpdatedBy = ReadProperty(_updatedByProperty),
      };
    }
    /// <summary>
    /// Reads back only store-assigned values: the declaration id after an insert and both
    /// timestamps.
    /// </summary>
    private void LoadObjectChanges(DeclarationDTO data)
    {
      using (BypassPropertyChecks)
      {
        //this sets the Declaration ID if the object was newly created.
        LoadProperty(_declarationIdProperty, data.DeclarationId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
      }
    }


    #endregion
  }
}
