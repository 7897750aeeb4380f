/*
 * Read-only list of PotentialRiskInfo items loaded in one call. GetPotentialRiskListAsync goes
 * through the data portal to DataPortal_Fetch, which asks the repository for every risk DTO and
 * turns each into a child item in the repository's order.
 */
using Csla;
using Csla.Rules;
using System;
using System.Threading.Tasks;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;

namespace CalneDor.Core.Settings.PotentialRisks
{
  [Serializable]
  public partial class PotentialRiskList : ReadOnlyListBase<PotentialRiskList, PotentialRiskInfo>
  {
#region Constructor

    private PotentialRiskList()
    { /* Require use of factory methods */ }

    #endregion

    #region Factory Methods

    public static async Task<PotentialRiskList> GetPotentialRiskListAsync()
    {
      return await DataPortal.FetchAsync<PotentialRiskList>();
    }

    #endregion
    #region Object Authorization

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Only fetching is authorized, and only for the Users role.
      BusinessRules.AddRule(typeof(PotentialRiskList), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
    }
    #endregion

    #region Data Access



    [Fetch]
    private async Task DataPortal_Fetch([Inject] IPotentialRiskRepository repository)
    {
      if (repository == null) throw new ArgumentNullException(nameof(repository));

      var data = await repository.FetchListAsync();
      await LoadObjects(data);
    }

    private async Task LoadObjects(System.Collections.Generic.IList<PotentialRiskDTO> items)
    {
      // List-changed events and the read-only flag are turned off for the load, so Add is allowed
      // and no per-item events fire; both are restored afterwards. An empty DTO list yields an
      // empty read-only list.
      var raiseEvents = RaiseListChangedEvents;
      RaiseListChangedEvents = false;
      IsReadOnly = false;
      foreach (var item in items)
      {
        var obj = await DataPortal.FetchChildAsync<PotentialRiskInfo>(item);
        Add(obj);
      }
      IsReadOnly = true;
      RaiseListChangedEvents = raiseEvents;
    }
    #endregion
  }
}
