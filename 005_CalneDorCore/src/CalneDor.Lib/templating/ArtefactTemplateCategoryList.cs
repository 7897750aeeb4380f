/*
 * Read-only list of all artefact template categories, fetched in one call to the repository's
 * FetchListAsync and turned item by item into ArtefactTemplateCategoryInfo children. Fetching the
 * list requires the Users role.
 */
using CalneDor.Core.Templating.DataAccess;
using Csla;
using Csla.Rules.CommonRules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
  /// <summary>
  ///   Readonly collection business object of artefact template categories
  /// </summary>
  [Serializable]
  public class ArtefactTemplateCategoryList : ReadOnlyListBase<ArtefactTemplateCategoryList, ArtefactTemplateCategoryInfo>
  {
    #region Factory Methods

    // Make constructor private to require use of factory methods
    private ArtefactTemplateCategoryList()
    { /* Require use of factory methods */ }

    public static async Task<ArtefactTemplateCategoryList> GetArtefactTemplateCategoryListAsync()
    {
      return await DataPortal.FetchAsync<ArtefactTemplateCategoryList>();
    }

    #endregion

    #region Authorisation rules

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static new void AddObjectAuthorizationRules()
    {
      Csla.Rules.BusinessRules.AddRule(typeof(ArtefactTemplateCategoryList), new IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
    }

    #endregion

    #region Data access

    // called to load data from the db
    [Fetch]
    private async Task DataPortal_Fetch([Inject] IArtefactTemplateCategoryRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      IList<ArtefactTemplateCategoryDTO> data = await repository.FetchListAsync();
      await LoadObjects(data);
    }

    private async Task LoadObjects(IList<ArtefactTemplateCategoryDTO> items)
    {
      // The list is unlocked and change events are muted while loading, then relocked and the
      // caller's event setting restored, so listeners get no per-item notifications and callers
      // cannot add items afterwards.
      bool raiseEvents = RaiseListChangedEvents;

      RaiseListChangedEvents = false;
      IsReadOnly = false;

      foreach (ArtefactTemplateCategoryDTO item in items)
      {
        // Each DTO goes through DataPortal.FetchChildAsync, which runs DataPortal_FetchChild on a
        // new Info object; the order follows the repository's list.
        var child = await DataPortal.FetchChildAsync<ArtefactTemplateCategoryInfo>(item);
        Add(child);
      }

      IsReadOnly = true;
      RaiseListChangedEvents = raiseEvents;
    }

    #endregion
  }
}
