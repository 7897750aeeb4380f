/*
 * Drives a page that lists potential risks and edits one risk together with its child mitigations,
 * as a state machine over AvailableViews. Each public action loads or changes the business objects
 * and then calls ChangeView, which sets CurrentView and raises OnViewChanged for any subscriber.
 * Editing a risk moves from List to EditModel, and a mitigation is edited inside that as
 * EditChildModel before returning to EditModel. Saving or deleting a risk passes through Loading
 * while the list is reloaded. Child edits rely on CSLA undo: an existing child is snapshotted with
 * BeginEdit, while a new one is tracked by NewChildAdded and is removed on cancel.
 */
using CalneDor.Core.Settings.PotentialRisks;
using Csla.Core;
using Csla.Rules;
using System.Threading.Tasks;
using System;
using System.Text;

namespace CalneDor.UIOrchestration.Settings.PotentialRisks
{
    public class ManagePotentialRisksViewModel
    {
        private readonly INavigator _navigator;

        public ManagePotentialRisksViewModel(INavigator navigator)
        {
            _navigator = navigator;
        }

        public enum AvailableViews : byte
        {
            Loading,
            List,
            EditModel,
            EditChildModel
        }

        public Action OnViewChanged { get; set; }

        /// <summary>
        /// CurrentView starts at Loading, the enum's zero value, so IsLoaded stays false until
        /// InitialiseAsync has fetched the list.
        /// </summary>
        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        public AvailableViews CurrentView { get; private set; }

        public PotentialRiskList List { get; private set; }

        public PotentialRiskEdit Model { get; private set; }

        /// <summary>
        /// True only while ChildModel was created by AddChild rather than opened by EditChild.
        /// AcceptChildEdit and CancelChildEdit check it because a new child has no BeginEdit
        /// snapshot to apply or undo.
        /// </summary>
        public bool NewChildAdded { get; private set; }

        public PotentialMitigationEdit ChildModel { get; private set; }

        #region Model
        public async Task InitialiseAsync()
        {
            List = await PotentialRiskList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public async Task BeginAddModelAsync()
        {
            Model = await PotentialRiskEdit_CreateAsync();
            ChangeView(AvailableViews.EditModel);
        }

        public async Task BeginEditModelAsync(int potentialRiskId)
        {
            Model = await PotentialRiskEdit_LoadAsync(potentialRiskId);
            ChangeView(AvailableViews.EditModel);
        }

        /// <summary>
        /// Saves first, so if the save throws, Model and the EditModel view are left in place.
        /// Otherwise the view shows Loading while the list is fetched again, so it reflects the
        /// saved risk.
        /// </summary>
        public async Task AcceptModelEditAsync()
        {
            await PotentialRiskEdit_SaveAndMergeAsync();
            Model = null;
            ChangeView(AvailableViews.Loading);
            List = await PotentialRiskList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public void CancelModelEdit()
        {
            Model = null;
            ChangeView(AvailableViews.List);
        }

        /// <summary>
        /// Deletes by id without needing Model, then reloads the list behind the Loading view.
        /// </summary>
        public async Task DeleteModelAsync(int potentialRiskId)
        {
            await PotentialRiskEdit_DeleteAsync(potentialRiskId);
            ChangeView(AvailableViews.Loading);
            List = await PotentialRiskList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public Task ValidationFailedAsync()
        {
            BuildValidationFailureMessage(Model);
            return Task.CompletedTask;
        }
        #endregion Model

        #region ChildModel
        public void AddChild()
        {
            // Needs Model to be set, so it only works from the EditModel view. AddNew creates the
            // mitigation and places it in the collection at the same time.
            ChildModel = Model.PotentialMitigations.AddNew();
            NewChildAdded = true;
            ChangeView(AvailableViews.EditChildModel);
        }

        public void EditChild(PotentialMitigationEdit child)
        {
            ChildModel = child;
            // Snapshots the child's current values so that CancelChildEdit can restore them.
            child.BeginEdit();
            NewChildAdded = false;
            ChangeView(AvailableViews.EditChildModel);
        }

        /// <summary>
        /// Acts on the in-memory collection of the open risk and leaves the view unchanged.
        /// </summary>
        public void DeleteChild(PotentialMitigationEdit child)
        {
            Model.PotentialMitigations.Remove(child);
            NewChildAdded = false;
        }

        public void AcceptChildEdit()
        {
            if (!NewChildAdded)
            {
                ChildModel.ApplyEdit();
            }
            ChildModel = null;
            NewChildAdded = false;
            ChangeView(AvailableViews.EditModel);
        }

        /// <summary>
        /// A new child is discarded by removing it from the collection, while an existing one is
        /// rolled back to its BeginEdit snapshot. Both paths clear ChildModel and return to
        /// EditModel.
        /// </summary>
        public void CancelChildEdit()
        {
            if (NewChildAdded)
            {
                Model.PotentialMitigations.Remove(ChildModel);
            }
            else
            {
                ChildModel.CancelEdit();
            }
            ChildModel = null;
            NewChildAdded = false;
            ChangeView(AvailableViews.EditModel);
        }
        #endregion ChildModel

        public void CancelList()
        {
            _navigator.NavigateTo("/settings");
        }

        /// <summary>
        /// These virtual wrappers around the static factory calls let a subclass override them to
        /// supply or intercept data.
        /// </summary>
        protected virtual Task<PotentialRiskList> PotentialRiskList_LoadAsync()
        {
            return PotentialRiskList.GetPotentialRiskListAsync();
        }

        protected virtual async Task<PotentialRiskEdit> PotentialRiskEdit_CreateAsync()
        {
            return await PotentialRiskEdit.NewPotentialRiskEditAsync();
        }

        protected virtual async Task<PotentialRiskEdit> PotentialRiskEdit_LoadAsync(int potentialRiskId)
        {
            return await PotentialRiskEdit.GetPotentialRiskEditAsync(potentialRiskId);
        }

        protected virtual async Task PotentialRiskEdit_SaveAndMergeAsync()
        {
            await Model.SaveAndMergeAsync();
        }

        protected virtual async Task PotentialRiskEdit_DeleteAsync(int potentialRiskId)
        {
            await PotentialRiskEdit.DeletePotentialRiskEditAsync(potentialRiskId);
        }

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        /// <summary>
        /// Produces a header line followed by one line for each broken rule description on the
        /// given object. For example, two broken rules give three lines. When the object returns
        /// null or no rules, the method assumes the failure lies in child objects and adds a single
        /// line saying so.
        /// </summary>
        private string BuildValidationFailureMessage(BusinessBase businessObject)
        {
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.AppendLine("Validation failure identified during edit submission!");
            BrokenRulesCollection rules = businessObject.GetBrokenRules();
            if ((rules == null) || (rules.Count < 1))
            {
                messageBuilder.AppendLine("Unidentified broken rules in child objects!");
                return messageBuilder.ToString();
            }
            foreach (BrokenRule rule in rules)
            {
                messageBuilder.AppendLine(rule.Description);
            }
            return messageBuilder.ToString();
        }

    }
}
