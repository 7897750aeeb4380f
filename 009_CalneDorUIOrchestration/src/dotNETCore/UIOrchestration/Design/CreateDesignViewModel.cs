/*
 * Runs the page that creates a new design under a system. InitialiseAsync loads the systems. If
 * there are none, it first offers a new system prefilled as "Initial Testing"; once that is saved,
 * the list is reloaded and the design form is shown. CreateDesignAsync saves a design from Model,
 * records its IDs in DesignState and opens the requirements page.
 */
using CalneDor.Core.Design;
using CalneDor.Core.Systems;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
    public class CreateDesignViewModel
    {
        /// <summary>
        /// Loading is value 0, so CurrentView starts there until InitialiseAsync picks a view.
        /// </summary>
        public enum AvailableViews : byte
        {
            Loading,
            CreateFirstSystem,
            CreateDesign,
        }

        private readonly INavigator _navigator;
        private readonly DesignState _designState;

        /// <summary>
        /// Created up front so the form has a model to bind to before InitialiseAsync runs.
        /// </summary>
        public CreateDesignModel Model { get; private set; } = new CreateDesignModel();

        public CreateDesignViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public System.Action OnViewChanged { get; set; }

        public AvailableViews CurrentView { get; set; }

        public SystemEdit SystemModel { get; private set; }

        public SystemList Systems { get; private set; }

        public async Task InitialiseAsync()
        {
            Systems = await SystemList_GetSystemListAsync();

            // Count < 1 means the list is empty; that case goes to system creation before the
            // design form.
            if (Systems.Count < 1)
            {
                SystemModel = await SystemEdit_NewSystemEditAsync();
                SystemModel.SystemName = "Initial Testing";
                
                ChangeView(AvailableViews.CreateFirstSystem);
                return;
            }

            ChangeView(AvailableViews.CreateDesign);
        }

        public async Task CreateFirstSystemAsync()
        {
            // The list is reloaded after saving so the new system can be chosen in the design
            // form.
            SystemModel = await SystemEdit_SaveSystemEditAsync(SystemModel);
            Systems = await SystemList_GetSystemListAsync();

            ChangeView(AvailableViews.CreateDesign);
        }

        public Task CancelCreateFirstSystemAsync()
        {
            _navigator.NavigateTo("/home");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Model.SystemId is copied as is, so it is 0 if no system was chosen. The saved object
        /// returned by the save call supplies the IDs, and the display version is set to "1.0".
        /// </summary>
        public async Task CreateDesignAsync()
        {
            DesignEdit designEdit = await DesignEdit_NewDesignEditAsync();
            designEdit.DesignName = Model.DesignName;
            designEdit.SystemId = Model.SystemId;

            designEdit = await DesignEdit_SaveDesignEditAsync(designEdit);

            _designState.DesignId = designEdit.DesignId;
            _designState.DesignName = Model.DesignName;
            _designState.DesignVersionId = designEdit.LatestDesignVersionId;
            _designState.DisplayVersion = "1.0";

            _navigator.NavigateTo("/design/requirements");
        }

        public void ManageSystems()
        {
            _navigator.NavigateTo("/systems/manage");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region DAO

        /// <summary>
        /// Data access is protected virtual so a derived class can replace it.
        /// </summary>
        protected virtual async Task<SystemList> SystemList_GetSystemListAsync()
        {
            return await SystemList.GetSystemListAsync();
        }

        protected virtual async Task<SystemEdit> SystemEdit_NewSystemEditAsync()
        {
            return await SystemEdit.NewSystemEditAsync();
        }

        protected virtual async Task<SystemEdit> SystemEdit_SaveSystemEditAsync(SystemEdit systemEdit)
        {
            return await systemEdit.SaveAsync();
        }

        protected virtual async Task<DesignEdit> DesignEdit_NewDesignEditAsync()
        {
            return await DesignEdit.NewDesignEditAsync();
        }

        protected virtual async Task<DesignEdit> DesignEdit_SaveDesignEditAsync(DesignEdit designEdit)
        {
            return await designEdit.SaveAsync();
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
