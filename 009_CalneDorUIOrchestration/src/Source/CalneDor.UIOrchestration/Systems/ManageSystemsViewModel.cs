/*
 * Drives a page that lists systems and adds, edits or deletes one at a time, switching between the
 * Loading, List and EditModel views. Each action updates List or Model and then calls ChangeView,
 * which records the view and raises OnViewChanged for any subscriber. Saving or deleting shows
 * Loading while the whole list is fetched again, rather than patching the existing list.
 * CancelList leaves the page by navigating to the settings route.
 */
using CalneDor.Core.Systems;
using System.Threading.Tasks;
using System;

namespace CalneDor.UIOrchestration.Systems
{
    public class ManageSystemsViewModel
    {
        private readonly INavigator _navigator;

        public ManageSystemsViewModel(INavigator navigator)
        {
            _navigator = navigator;
        }

        public enum AvailableViews : byte
        {
            Loading,
            List,
            EditModel
        }

        public Action OnViewChanged { get; set; }

        /// <summary>
        /// False before InitialiseAsync finishes and during reloads, because CurrentView starts at
        /// Loading, the enum's zero value.
        /// </summary>
        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        public AvailableViews CurrentView { get; private set; }

        public SystemList List { get; private set; }

        public SystemEdit Model { get; private set; }

        #region Model
        public async Task InitialiseAsync()
        {
            List = await SystemList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public async Task BeginAddModelAsync()
        {
            Model = await SystemEdit_CreateAsync();
            ChangeView(AvailableViews.EditModel);
        }

        public async Task BeginEditModelAsync(int systemId)
        {
            Model = await SystemEdit_LoadAsync(systemId);
            ChangeView(AvailableViews.EditModel);
        }

        /// <summary>
        /// If the save throws, Model and the edit view remain as they were. On success Model is
        /// cleared before the list is reloaded.
        /// </summary>
        public async Task AcceptModelEditAsync()
        {
            await Model.SaveAndMergeAsync();
            Model = null;
            ChangeView(AvailableViews.Loading);
            List = await SystemList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public void CancelModelEdit()
        {
            Model = null;
            ChangeView(AvailableViews.List);
        }

        /// <summary>
        /// Works by id and does not need Model to be set.
        /// </summary>
        public async Task DeleteModelAsync(int systemId)
        {
            await SystemEdit_DeleteAsync(systemId);
            ChangeView(AvailableViews.Loading);
            List = await SystemList_LoadAsync();
            ChangeView(AvailableViews.List);
        }
        #endregion Model

        public void CancelList()
        {
            _navigator.NavigateTo("/settings");
        }

        /// <summary>
        /// These overridable loaders wrap the static factory calls, so a subclass can substitute
        /// its own data.
        /// </summary>
        protected virtual Task<SystemList> SystemList_LoadAsync()
        {
            return SystemList.GetSystemListAsync();
        }

        protected virtual async Task<SystemEdit> SystemEdit_CreateAsync()
        {
            return await SystemEdit.NewSystemEditAsync();
        }

        protected virtual async Task<SystemEdit> SystemEdit_LoadAsync(int systemId)
        {
            return await SystemEdit.GetSystemEditAsync(systemId);
        }

        protected virtual async Task SystemEdit_DeleteAsync(int systemId)
        {
            await SystemEdit.DeleteSystemEditAsync(systemId);
        }

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }
    }
}
