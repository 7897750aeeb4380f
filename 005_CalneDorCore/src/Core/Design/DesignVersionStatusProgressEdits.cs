/*
 * Loads, as an editable child list, every progression row the repository returns for one design
 * version status id, and turns each DTO into a DesignVersionStatusProgressEdit through the child
 * data portal; an empty result gives an empty list.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DesignVersionStatusProgressEdits :
    BusinessListBase<DesignVersionStatusProgressEdits, DesignVersionStatusProgressEdit>
  {
    #region Factory Methods


    private DesignVersionStatusProgressEdits()
    {
      /* require use of factory methods */
    }
    #endregion
    #region Data Access
    [FetchChild]
    private async Task DataPortal_FetchChildAsync(short designVersionStatusId, [Inject] IDesignVersionStatusProgressRepository repository)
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
      // List change events are switched off while children are added and the earlier setting is
      // restored afterwards, so bound views get no event for each added item.
      var raiser = RaiseListChangedEvents;
      RaiseListChangedEvents = false;
      foreach (var item in items)
      {
        var child = await DataPortal.FetchChildAsync<DesignVersionStatusProgressEdit>(item);
        Add(child);
      }
      RaiseListChangedEvents = raiser;
    }

    #endregion
  }
}
