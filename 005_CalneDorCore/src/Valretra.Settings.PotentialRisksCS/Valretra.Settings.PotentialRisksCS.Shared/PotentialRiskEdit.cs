/*
 * Editable object for one potential risk and its child list of mitigations, built on CSLA's data
 * portal. Callers use the three static factories, which route to the Create, Fetch or Delete
 * handlers below. Saving the object later routes to Insert for a new object or Update for an
 * existing one. Both create and fetch fill the child PotentialMitigationEdits list. Insert and
 * update push the scalar fields out through LoadDTO, write them through IPotentialRiskRepository,
 * copy back the id and timestamps, and then save the children inside the same transaction.
 */
using Csla;
using Csla.Rules;
using System;
using System.Threading.Tasks;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;
using System.ComponentModel.DataAnnotations;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Settings.PotentialRisks
{
  [Serializable]
  public partial class PotentialRiskEdit : BusinessBase<PotentialRiskEdit>
  {
    #region Properties
            /// <summary>
            /// Read-only to callers because only LoadProperty sets it, from fetched or inserted
            /// data. A new object therefore reports 0 until the insert returns the stored id.
            /// </summary>
            public int PotentialRiskId
            {
                get { return GetProperty(_potentialRiskIdProperty); }
            }

            /// <summary>
            /// The base AddBusinessRules turns validation attributes like these into rules, so a
            /// null code or one longer than 100 characters makes the object invalid.
            /// </summary>
            [CharacterSet("LatinFreeText"), MaxLength(100),Required]
            public string PotentialRiskCode
            {
                get { return GetProperty(_potentialRiskCodeProperty); }
                set { SetProperty(_potentialRiskCodeProperty, value); }
            }

            [CharacterSet("LatinFreeText"), MaxLength(250),Required]
            public string RiskTitle
            {
                get { return GetProperty(_riskTitleProperty); }
                set { SetProperty(_riskTitleProperty, value); }
            }

            [CharacterSet("LatinFreeTextMultiLine"), Required]
            public string RiskDescription
            {
                get { return GetProperty(_riskDescriptionProperty); }
                set { SetProperty(_riskDescriptionProperty, value); }
            }

            public bool IsVisible
            {
                get { return GetProperty(_isVisibleProperty); }
                set { SetProperty(_isVisibleProperty, value); }
            }

            public int Sequence
            {
                get { return GetProperty(_sequenceProperty); }
                set { SetProperty(_sequenceProperty, value); }
            }

            /// <summary>
            /// There is no setter: the value comes from DataPortal_Create, from a fetch, or from
            /// the repository result after an insert or update.
            /// </summary>
            [Required]
            public DateTime CreatedAt
            {
                get { return GetProperty(_createdAtProperty); }
            }

            [Required]
            public string CreatedBy
            {
                get { return GetProperty(_createdByProperty); }
                set { SetProperty(_createdByProperty, value); }
            }

            [Required]
            public DateTime UpdatedAt
            {
                get { return GetProperty(_updatedAtProperty); }
            }

            [Required]
            public string UpdatedBy
            {
                get { return GetProperty(_updatedByProperty); }
                set { SetProperty(_updatedByProperty, value); }
            }

            /// <summary>
            /// ReadProperty skips the per-property read authorization that GetProperty applies.
            /// With no setter, the list instance is replaced only by create or fetch.
            /// </summary>
            public PotentialMitigationEdits PotentialMitigations
            {
                get { return ReadProperty(_potentialMitigationsProperty); }
            }

    #endregion
    #region Constructor

    private PotentialRiskEdit()
    { /* Require use of factory methods */ }

    #endregion
    #region Factory Methods

    /// <summary>
    /// Because of RunLocal, DataPortal_Create runs in the caller's process. It returns an unsaved
    /// object with defaults and an empty mitigation list.
    /// </summary>
    public static async Task<PotentialRiskEdit> NewPotentialRiskEditAsync()
    {
      return await DataPortal.CreateAsync<PotentialRiskEdit>();
    }

    /// <summary>
    /// Wrapping the id in Criteria makes the portal route to DataPortal_Fetch, after the GetObject
    /// authorization rule has passed.
    /// </summary>
    public static async Task<PotentialRiskEdit> GetPotentialRiskEditAsync(int potentialRiskId)
    {
      return await DataPortal.FetchAsync<PotentialRiskEdit>(new Criteria(potentialRiskId));
    }

    /// <summary>
    /// Deletes by id without loading the object first; the Criteria sends the call to
    /// DataPortal_Delete.
    /// </summary>
    public static async Task DeletePotentialRiskEditAsync(int potentialRiskId)
    {
      await DataPortal.DeleteAsync<PotentialRiskEdit>(new Criteria(potentialRiskId));
    }
    #endregion

      protected override void AddBusinessRules()
      {
          // The base implementation registers the validation attributes on the properties, such as
          // Required and MaxLength, as rules. Without this call those attributes would not be
          // enforced.
          base.AddBusinessRules();
      }    
    #region Object Authorization

    /// <summary>
    /// CSLA finds this static method by name and runs it once per type. Create, get, edit and
    /// delete each require the caller to be in the Users role, and the data portal refuses a call
    /// whose check fails.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      BusinessRules.AddRule(typeof(PotentialRiskEdit), new Csla.Rules.CommonRules.IsInRole(AuthorizationActions.CreateObject, "Users"));
      BusinessRules.AddRule(typeof(PotentialRiskEdit), new Csla.Rules.CommonRules.IsInRole(AuthorizationActions.GetObject, "Users"));
      BusinessRules.AddRule(typeof(PotentialRiskEdit), new Csla.Rules.CommonRules.IsInRole(AuthorizationActions.EditObject, "Users"));
      BusinessRules.AddRule(typeof(PotentialRiskEdit), new Csla.Rules.CommonRules.IsInRole(AuthorizationActions.DeleteObject, "Users"));
    }
        #endregion

    #region Data Access

    [Create]
    [RunLocal]
    private Task DataPortal_Create([Inject] IPotentialRiskRepository repository)
    {
      // The repository arrives by injection, and this guard turns a missing one into an immediate,
      // named error.
      if (repository == null) throw new ArgumentNullException(nameof(repository));

      // Suspends rule checking and authorization while the defaults load, so the rules run once at
      // CheckRules instead of once per property.
      using (BypassPropertyChecks)
      {
                // The null-conditional chain leaves CreatedBy and UpdatedBy null when there is no
                // user or identity, and their Required rules then report as broken.
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                // CreatedAt and UpdatedAt come from two separate DateTime.Now reads and can differ
                // slightly; an insert replaces both with whatever InsertAsync returns.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                LoadProperty(_isVisibleProperty, true);
                // A new risk starts visible, with Sequence 10001.
                LoadProperty(_sequenceProperty, 10001);
                // CreateChild makes the empty list a child of this object, so it is saved through
                // UpdateChildren, not on its own.
                LoadProperty(_potentialMitigationsProperty, DataPortal.CreateChild<PotentialMitigationEdits>());
            }
      // Running the rules here marks the new object invalid from the start. For example, the code,
      // title and description are still null, so their Required rules fail until they are filled.
      BusinessRules.CheckRules();
                  return Task.CompletedTask;
    }

    [Fetch]
    private async Task DataPortal_Fetch(Criteria criteria, [Inject] IPotentialRiskRepository repository)
    {
      if (repository == null) throw new ArgumentNullException(nameof(repository));

      // LoadObjectAsync reads every field of this result, so the repository must return a non-null
      // DTO.
      var data = await repository.FetchAsync(criteria.PotentialRiskId);
      await LoadObjectAsync(data);
    }

    private async Task LoadObjectAsync(PotentialRiskDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_potentialRiskIdProperty, data.PotentialRiskId);
        LoadProperty(_potentialRiskCodeProperty, data.PotentialRiskCode);
        LoadProperty(_riskTitleProperty, data.RiskTitle);
        LoadProperty(_riskDescriptionProperty, data.RiskDescription);
        LoadProperty(_isVisibleProperty, data.IsVisible);
        LoadProperty(_sequenceProperty, data.Sequence);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_createdByProperty, data.CreatedBy);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
        LoadProperty(_updatedByProperty, data.UpdatedBy);
        // The mitigations are fetched by this risk's id during the same load, so a fetched risk
        // arrives with its children.
        var child = await DataPortal.FetchChildAsync<PotentialMitigationEdits>(data.PotentialRiskId);
        LoadProperty(_potentialMitigationsProperty, child);
      }
      // Checking the rules after loading makes stored data that breaks them visible. For example,
      // a 300-character title shows as broken against MaxLength(250).
      BusinessRules.CheckRules();
    }

    /// <summary>
    /// A TransactionScope with async flow enabled keeps one ReadCommitted transaction across the
    /// awaits. The risk row and the child saves made by UpdateChildren therefore commit or roll
    /// back together.
    /// </summary>
    [Insert]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Insert([Inject] IPotentialRiskRepository repository)
    {
      if (repository == null) throw new ArgumentNullException(nameof(repository));

      var data = LoadDTO();
      data = await repository.InsertAsync(data);
      // LoadObjectChanges runs before UpdateChildren, so the children receive a parent whose
      // PotentialRiskId already holds the inserted id.
      LoadObjectChanges(data);
      FieldManager.UpdateChildren(this);
    }

    /// <summary>
    /// Uses the same transaction settings as the insert, so the risk row and its children are saved
    /// as one unit.
    /// </summary>
    [Update]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Update([Inject] IPotentialRiskRepository repository)
    {
      if (repository == null) throw new ArgumentNullException(nameof(repository));

      // IsSelfDirty ignores child changes. Editing only the mitigations skips the repository
      // update of the risk row but still saves the children below.
      if (IsSelfDirty)
      {
        var data = LoadDTO();
        data = await repository.UpdateAsync(data);
        LoadObjectChanges(data);
      }
      FieldManager.UpdateChildren(this);
    }

    /// <summary>
    /// Copies all ten scalar fields. The mitigation list is not part of the DTO and is saved
    /// separately.
    /// </summary>
    private PotentialRiskDTO LoadDTO()
    {
      return new PotentialRiskDTO
      {
        PotentialRiskId = ReadProperty(_potentialRiskIdProperty),
        PotentialRiskCode = ReadProperty(_potentialRiskCodeProperty),
        RiskTitle = ReadProperty(_riskTitleProperty),
        RiskDescription = ReadProperty(_riskDescriptionProperty),
        IsVisible = ReadProperty(_isVisibleProperty),
        Sequence = ReadProperty(_sequenceProperty),
        CreatedAt = ReadProperty(_createdAtProperty),
        CreatedBy = ReadProperty(_createdByProperty),
        UpdatedAt = ReadProperty(_updatedAtProperty),
        UpdatedBy = ReadProperty(_updatedByProperty)
      };
    }

    /// <summary>
    /// Takes only the id and the two timestamps from the repository result; CreatedBy, UpdatedBy
    /// and the edited fields keep their local values.
    /// </summary>
    private void LoadObjectChanges(PotentialRiskDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_potentialRiskIdProperty, data.PotentialRiskId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
      }
    }

    /// <summary>
    /// Sends only the id from Criteria to the repository; no child objects are loaded or saved
    /// here.
    /// </summary>
    [Delete]
    private async Task DataPortal_Delete(Criteria criteria, [Inject] IPotentialRiskRepository repository)
    {
      if (repository == null) throw new ArgumentNullException(nameof(repository));

      await repository.DeleteAsync(criteria.PotentialRiskId);
    }
    #endregion
  }
}
