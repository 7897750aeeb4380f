/*
 * Fetches every declaration type as a read-only list. The factory goes through the data portal,
 * the fetch asks the injected repository for all DTOs, and each DTO becomes a DeclarationTypeInfo
 * by a child fetch before it is added.
 */
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DeclarationTypeList : ReadOnlyListBase<DeclarationTypeList, DeclarationTypeInfo>
  {
    #region Constructors
    private DeclarationTypeList()
    {
      // Prevent direct creation
    }
    #endregion

    #region Factory Methods

    public static async Task<DeclarationTypeList> GetDeclarationTypeListAsync()
    {
      return await DataPortal.FetchAsync<DeclarationTypeList>();
    }

    #endregion

    #region Object Authorization

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // A user in either the Managers or the Users role may fetch the list; the portal refuses
      // anyone else.
      BusinessRules.AddRule(typeof(DeclarationTypeList),
        new IsInRole(AuthorizationActions.GetObject, "Managers", "Users"));

    }

    #endregion

    #region Data Access

    [Fetch]
    private async Task DataPortal_Fetch([Inject] IDeclarationTypeRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      var data = await repository.FetchListAsync();
      await LoadObjects(data);
    }

    #endregion

    #region Data Access Helpers

    private async Task LoadObjects(IList<DeclarationTypeDTO> items)
    {
      // Change events are muted and the read-only lock is lifted only while filling, then both are
      // put back, so bound consumers see one finished list. An empty repository result leaves the
      // list empty.
      var raiseEvents = RaiseListChangedEvents;
      RaiseListChangedEvents = false;
      IsReadOnly = false;

      foreach (var item in items)
      {
        var obj = await DataPortal.FetchChildAsync<DeclarationTypeInfo>(item);
        Add(obj);
      }

      IsReadOnly = true;
      RaiseListChangedEvents = raiseEvents;
    }
    #endregion
  }
}
