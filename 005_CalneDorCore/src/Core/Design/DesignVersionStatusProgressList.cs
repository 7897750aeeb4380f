/*
 * Read-only root list of the progressions for one design version status. The static factory sends
 * the status id through the data portal, the fetch asks IDesignVersionStatusProgressRepository for
 * the matching DTOs, and each DTO becomes a DesignVersionStatusProgressInfo child. Fetching
 * requires the caller to be in the Users role.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DesignVersionStatusProgressList :
    ReadOnlyListBase<DesignVersionStatusProgressList, DesignVersionStatusProgressInfo>
  {
    #region Factory Methods

    public static async Task<DesignVersionStatusProgressList> GetDesignVersionStatusProgressListAsync(short designVersionStatusId)
    {
      return await DataPortal.FetchAsync<DesignVersionStatusProgressList>(designVersionStatusId);
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Only callers in the Users role may get this list; the data portal's authorization check
      // refuses other callers.
      Csla.Rules.BusinessRules.AddRule(typeof(DesignVersionStatusProgressList), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
    }

    private DesignVersionStatusProgressList()
    {
      /* require use of factory methods */
    }
    #endregion
    #region Data Access

    [Fetch]
    private async Task DataPortal_FetchAsync(short designVersionStatusId, [Inject] IDesignVersionStatusProgressRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      var data = await repository.FetchListAsync(designVersionStatusId);
      await LoadObjectsAsync(data);
    }

    private async Task LoadObjectsAsync(System.Collections.Generic.IList<DesignVersionStatusProgressDTO> items)
    {
      var raiser = RaiseListChangedEvents;
      RaiseListChangedEvents = false;
      // The list is unlocked only while the children are added and is locked again afterwards, so
      // callers cannot add or remove items.
      IsReadOnly = false;
      foreach (var item in items)
      {
        var child = await DataPortal.FetchChildAsync<DesignVersionStatusProgressInfo>(item);
        Add(child);
      }
      IsReadOnly = true;
      RaiseListChangedEvents = raiser;
    }

    #endregion
  }
}
