/*
 * Read-only list of template summaries. The list is fetched through the DataPortal, the repository
 * returns every template DTO, and each DTO becomes an ArtefactSetTemplateInfo child.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;

using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
  [Serializable]
  public class ArtefactSetTemplateList : ReadOnlyListBase<ArtefactSetTemplateList, ArtefactSetTemplateInfo>
  {
    #region Factory Methods

    private ArtefactSetTemplateList()
    {
      // Prevent direct creation
    }

    public static async Task<ArtefactSetTemplateList> GetArtefactSetTemplateListAsync()
    {
      // Takes no criteria: the list always covers every template the repository's FetchListAsync
      // returns.
      return await DataPortal.FetchAsync<ArtefactSetTemplateList>();
    }

    #endregion

    #region Authorization Rules

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Only fetching is gated to "Users", since the list cannot be created, edited or deleted.
      BusinessRules.AddRule(typeof(ArtefactSetTemplateList),
          new IsInRole(AuthorizationActions.GetObject, "Users"));
    }

    #endregion

    #region Data Access

    [Fetch]
    private async Task DataPortal_Fetch([Inject] IArtefactSetTemplateRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      var templateList = await repository.FetchListAsync();
      LoadObjects(templateList);
    }
    #endregion

    #region Helper Methods 
    private void LoadObjects(IList<ArtefactSetTemplateDTO> items)
    {
      bool raiseListChangedEvents = RaiseListChangedEvents;
      // ListChanged events are suppressed during the bulk load so that one event per added item is
      // not raised. The caller's earlier setting is restored at the end.
      RaiseListChangedEvents = false;
      // The list is unlocked only for the loop because Add fails while IsReadOnly is true. It is
      // locked again before returning.
      IsReadOnly = false;
      foreach (var item in items)
      {
        // Each DTO is turned into a child through a synchronous FetchChild. An empty repository
        // result leaves an empty, locked list.
        Add(DataPortal.FetchChild<ArtefactSetTemplateInfo>(item));
      }

      IsReadOnly = true;

      RaiseListChangedEvents = raiseListChangedEvents;
    }
    #endregion
  }
}
