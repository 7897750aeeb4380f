/*
 * Fetches the fieldsets of one data structure as a read-only list of FieldsetInfo.
 * GetFieldsetListAsync wraps the id in a private Criteria and sends it through the data portal,
 * which runs the Fetch method with an injected IFieldsetRepository. Each returned DTO becomes a
 * child that is appended while the list is briefly unlocked. Fetching requires the caller to be in
 * the Users role.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class FieldsetList : ReadOnlyListBase<FieldsetList, FieldsetInfo>
  {
    #region BusinessMethods

    /// <summary>
    /// Serializable so the id can travel to a remote data portal; the parameterless constructor
    /// serves serialization.
    /// </summary>
    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
    {
      public Criteria()
      { }

      public Criteria (int dataStructureId)
      {
        DataStructureId = dataStructureId;
      }

      private static readonly PropertyInfo<int> _dataStructureIdProperty = RegisterProperty<int>(nameof(DataStructureId));
      public int DataStructureId
      {
        get => ReadProperty(_dataStructureIdProperty);
        private set => LoadProperty(_dataStructureIdProperty, value);
      }
    }

    #endregion

    #region  Factory methods

    private FieldsetList()
    {
      // Prevent direct creation
    }

    public static async Task<FieldsetList> GetFieldsetListAsync(int dataStructureId)
    {
      return await DataPortal.FetchAsync<FieldsetList>(new Criteria(dataStructureId));
    }

    #endregion

    #region Authorization Rules

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Only the GetObject action is guarded; the rule is registered once for the type.
      BusinessRules.AddRule(typeof(FieldsetList),
        new IsInRole(AuthorizationActions.GetObject, "Users"));
    }

    #endregion

    #region DataPortal

    [Fetch]
    private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IFieldsetRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      var data = await repository.FetchListAsync(criteria.DataStructureId);
      await LoadObjectsAsync(data);
    }
    #endregion

    #region Helper methods
    private async Task LoadObjectsAsync(IList<FieldsetDTO> items)
    {
      // Change notifications are paused while filling and the earlier setting is restored
      // afterwards, so bound views see one settled list instead of one event per item.
      var raiseEvents = RaiseListChangedEvents;

      RaiseListChangedEvents = false;
      // ReadOnlyListBase rejects Add while IsReadOnly is true, so the list is unlocked only for
      // this loop and locked again after it.
      IsReadOnly = false;

      foreach (var item in items)
      {
        var child = await DataPortal.FetchChildAsync<FieldsetInfo>(item);
        Add(child);
      }

      IsReadOnly = true;
      RaiseListChangedEvents = raiseEvents;
    }
    #endregion
  }
}
