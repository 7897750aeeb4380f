/*
 * Fetches, as a read-only list, the designs of one system filtered by a design version status. The
 * factory packs both values into a private Criteria, the portal's fetch hands them to the injected
 * repository, and each returned DTO becomes a DesignInfo by a child fetch before it is added. Only
 * the Users role may fetch it.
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
	public class DesignList : ReadOnlyListBase<DesignList, DesignInfo>
	{
    #region Criteria

    /// <summary>
    /// Serializable so the two filter values can cross the data portal; the private setters leave
    /// the constructor as the only way to set them.
    /// </summary>
    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
    {

      #region PropertyInfo Declaration

      private static readonly PropertyInfo<int> _systemIdProperty = RegisterProperty<int>(nameof(SystemId));
      private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>(nameof(DesignVersionStatusId));
      #endregion

      #region Public Properties

      public int SystemId
      {
        get => ReadProperty(_systemIdProperty);
        private set => LoadProperty(_systemIdProperty, value);
      }

      public short DesignVersionStatusId
      {
        get => ReadProperty(_designVersionStatusIdProperty);
        private set => LoadProperty(_designVersionStatusIdProperty, value);
      }

      #endregion

      #region Constructors
      public Criteria(int systemId, short designVersionStatusId)
      {
        SystemId = systemId;
        DesignVersionStatusId = designVersionStatusId;
      }
      #endregion
    }

    #endregion

    #region Constructors
    private DesignList()
		{
			// Prevent direct creation
		}
		#endregion

		#region Factory Methods

		public static async Task<DesignList> GetDesignListAsync(int systemId, short designVersionStatusId)
		{
			return await DataPortal.FetchAsync<DesignList>(new Criteria(systemId, designVersionStatusId));
		}

		#endregion
		#region Object Authorization

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
			BusinessRules.AddRule(typeof(DesignList),
			  new IsInRole(AuthorizationActions.GetObject, "Users"));
		}

		#endregion

		#region Data Access

		[Fetch]
		private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDesignRepository repository)
		{
      if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			// Both values go to the repository unchanged, and this class applies no filter of its
			// own.
			var data = await repository.FetchListAsync(criteria.SystemId, criteria.DesignVersionStatusId);
			await LoadObjects(data);
		}

		#endregion

		#region Data Access Helpers

		private async Task LoadObjects(IList<DesignDTO> items)
		{
			// Events are muted and the lock lifted only for the fill, then restored, so listeners
			// see the finished list at once. An empty result gives an empty list, and items are
			// fetched one at a time in repository order.
			var raiseEvents = RaiseListChangedEvents;
			RaiseListChangedEvents = false;
			IsReadOnly = false;

			foreach (var item in items)
			{
				var obj = await DataPortal.FetchChildAsync<DesignInfo>(item);
				Add(obj);
			}

			IsReadOnly = true;
			RaiseListChangedEvents = raiseEvents;
		}
		#endregion
	}
}
