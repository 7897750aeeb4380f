/*
 * Runs the page that moves the current design version to a new status. InitialiseAsync loads the
 * version summary to learn its current status, creates the edit model and loads the progression
 * list for that status, then shows EditModel. Accepting applies the model's status and returns to
 * the process page; cancelling returns without an update.
 */
using CalneDor.Core.Design;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
	public class ChangeDesignVersionStatusViewModel
	{
		/// <summary>
		/// Loading is value 0, so IsLoaded stays false until InitialiseAsync completes.
		/// </summary>
		public enum AvailableViews : byte
		{
			Loading,
			EditModel,
		}

		private readonly INavigator _navigator;
		private readonly DesignState _designState;

		public ChangeDesignVersionStatusViewModel(INavigator navigator, DesignState designState)
		{
			_navigator = navigator;
			_designState = designState;
		}

		public System.Action OnViewChanged { get; set; }

		public bool IsLoaded => CurrentView != AvailableViews.Loading;

		public AvailableViews CurrentView { get; private set; }

		public DesignVersionStatusProgressList List { get; private set; }

		public ChangeDesignVersionStatusModel Model { get; private set; }

		public async Task InitialiseAsync()
		{
			// The summary must load first, because its DesignVersionStatusId selects which
			// progression list to load.
			DesignVersionSummaryInfo designVersionSummary = await DesignVersionSummaryInfo_LoadAsync(_designState.DesignVersionId);
			Model = await ChangeDesignVersionStatusModel_CreateAsync(_designState.DesignVersionId);
			List = await DesignVersionStatusProgressList_LoadAsync(designVersionSummary.DesignVersionStatusId);

			ChangeView(AvailableViews.EditModel);
		}

		/// <summary>
		/// Sends the model's DesignVersionId and NewDesignVersionStatusId; if no status was chosen,
		/// the value is still the default 0.
		/// </summary>
		public async Task AcceptModelEditAsync()
		{
			await DesignVersionStatusUpdater_ExecuteAsync();

			_navigator.NavigateTo("/design/process");
		}

		public void CancelModelEdit()
		{
			_navigator.NavigateTo("/design/process");
		}

		#region DAO

		protected virtual Task<DesignVersionSummaryInfo> DesignVersionSummaryInfo_LoadAsync(int designVersionId)
		{
			return DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(designVersionId);
		}

		protected virtual Task<DesignVersionStatusProgressList> DesignVersionStatusProgressList_LoadAsync(short currentDesignVersionStatusId)
		{
			return DesignVersionStatusProgressList.GetDesignVersionStatusProgressListAsync(currentDesignVersionStatusId);
		}

		protected virtual Task<ChangeDesignVersionStatusModel> ChangeDesignVersionStatusModel_CreateAsync(int designVersionId)
		{
			return Task.FromResult(new ChangeDesignVersionStatusModel(designVersionId));
		}

		protected virtual async Task DesignVersionStatusUpdater_ExecuteAsync()
		{
			await DesignVersionStatusUpdater.UpdateStatusAsync(Model.DesignVersionId, Model.NewDesignVersionStatusId);
		}

		#endregion

		#region Helper methods
		private void ChangeView(AvailableViews newMode)
		{
			CurrentView = newMode;
			OnViewChanged?.Invoke();
		}

		#endregion
	}
}
