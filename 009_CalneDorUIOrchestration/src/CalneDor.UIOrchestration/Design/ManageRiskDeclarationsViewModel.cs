/*
 * Manages the risk declarations of the current design version as a list-and-edit flow.
 * InitialiseAsync loads the list for DesignState.DesignVersionId, and saving or deleting reloads
 * it behind a Loading view. A new declaration can start blank. It can also be built from a
 * potential risk id and a set of mitigation ids by the second BeginAddModelAsync overload, after
 * BeginCreateNewAsync has shown the CreateNew view. Back and Next step through the wizard, and
 * Cancel goes home.
 */
using CalneDor.Core.Design;

namespace CalneDor.UIOrchestration.Design
{
    public class ManageRiskDeclarationsViewModel
    {
        private readonly INavigator _navigator;
        private readonly DesignState _designState;

        public ManageRiskDeclarationsViewModel(
            INavigator navigator,
            DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public Action? OnViewChanged { get; set; }

        /// <summary>
        /// False while CurrentView is Loading: at start before InitialiseAsync and during each
        /// reload after a save or delete.
        /// </summary>
        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        public AvailableViews CurrentView { get; private set; }

        public RiskDeclarationList List { get; private set; }

        public RiskDeclarationEdit Model { get; private set; }

        public async Task InitialiseAsync()
        {
            List = await RiskDeclarationList_LoadAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.List);
        }

        /// <summary>
        /// Creates a blank declaration tied to the current design version.
        /// </summary>
        public async Task BeginAddModelAsync()
        {
            Model = await RiskDeclarationEdit_CreateAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.EditModel);
        }

        /// <summary>
        /// Only switches to CreateNew. It neither creates nor clears Model.
        /// </summary>
        public Task BeginCreateNewAsync()
        {
            ChangeView(AvailableViews.CreateNew);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The potential risk id and mitigation ids are passed through unchanged, together with the
        /// current design version. An empty id list is forwarded as it is.
        /// </summary>
        public async Task BeginAddModelAsync(
            int potentialRiskId,
            IList<int> potentialMitigationIds)
        {
            Model = await RiskDeclarationEdit_CreateAsync(
                _designState.DesignVersionId,
                potentialRiskId,
                potentialMitigationIds);

            ChangeView(AvailableViews.EditModel);
        }

        public async Task BeginEditModelAsync(int riskDeclarationId)
        {
            Model = await RiskDeclarationEdit_LoadAsync(riskDeclarationId);
            ChangeView(AvailableViews.EditModel);
        }

        public async Task AcceptModelEditAsync()
        {
            // If the save throws, Model is kept and the view does not change.
            await Model.SaveAndMergeAsync();
            Model = null;

            // Loading makes IsLoaded false while the list is fetched again.
            ChangeView(AvailableViews.Loading);
            List = await RiskDeclarationList_LoadAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.List);
        }

        public void CancelModelEdit()
        {
            Model = null;
            ChangeView(AvailableViews.List);
        }

        public async Task DeleteModelAsync(int riskDeclarationId)
        {
            await RiskDeclarationEdit_DeleteAsync(riskDeclarationId);

            // The delete is awaited before the reload starts, so the list is fetched after it has
            // finished.
            ChangeView(AvailableViews.Loading);
            List = await RiskDeclarationList_LoadAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.List);
        }

        public void Back()
        {
            _navigator.NavigateTo("/design/authorisation");
        }

        public void Next()
        {
            _navigator.NavigateTo("/design/categorisation");
        }


        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region Virtual Methods (for unit test mocking etc)

        /// <summary>
        /// These protected virtual methods wrap the static factory calls. The two create overloads
        /// match the two BeginAddModelAsync entry points.
        /// </summary>
        protected virtual Task<RiskDeclarationList> RiskDeclarationList_LoadAsync(int designVersionId)
        {
            return RiskDeclarationList.GetRiskDeclarationListAsync(designVersionId);
        }

        protected virtual async Task<RiskDeclarationEdit> RiskDeclarationEdit_CreateAsync(int designVersionId)
        {
            return await RiskDeclarationEdit.NewRiskDeclarationEditAsync(designVersionId);
        }

        protected virtual async Task<RiskDeclarationEdit> RiskDeclarationEdit_CreateAsync(
            int designVersionId,
            int potentialRiskId,
            IList<int> potentialMitigationIds)
        {
            return await RiskDeclarationEdit.NewRiskDeclarationEditAsync(
                designVersionId, potentialRiskId, potentialMitigationIds);
        }

        protected virtual async Task<RiskDeclarationEdit> RiskDeclarationEdit_LoadAsync(int riskDeclarationId)
        {
            return await RiskDeclarationEdit.GetRiskDeclarationEditAsync(riskDeclarationId);
        }

        protected virtual async Task RiskDeclarationEdit_DeleteAsync(int riskDeclarationId)
        {
            await RiskDeclarationEdit.DeleteRiskDeclarationEditAsync(riskDeclarationId);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Sets the view before raising OnViewChanged, so the handler sees the new CurrentView.
        /// </summary>
        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        #endregion

        public enum AvailableViews : byte
        {
            Loading,
            List,
            EditModel,
            CreateNew
        }

    }
}
