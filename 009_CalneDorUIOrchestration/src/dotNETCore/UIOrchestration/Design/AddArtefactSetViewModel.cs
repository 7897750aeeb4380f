/*
 * Drives a multi-step wizard that creates a set of artefacts from a chosen artefact set template.
 * At each step it switches CurrentView and raises OnViewChanged so the page can re-render.
 * Choosing a template loads its set-level properties. AcceptPropertyEditsAsync then builds the
 * batch creation operations and walks them, asking for a parent and a data structure for each.
 * After the last batch, the property values become replacement tokens for an
 * ArtefactCreationManager, which yields artefacts one at a time to accept or skip.
 */
using CalneDor.Core;
using CalneDor.Core.Design;
using Microsoft.AspNetCore.Components.Forms;
using System.Collections.Generic;

namespace CalneDor.UIOrchestration.Design
{
    public class AddArtefactSetViewModel
    {
        /// <summary>
        /// Loading is the first member (value 0), so CurrentView starts as Loading and IsLoaded
        /// stays false until InitialiseAsync finishes.
        /// </summary>
        public enum AvailableViews : byte
        {
            Loading,
            ListArtefactSetTemplates,
            EditArtefactSetProperties,
            EditArtefactSetBatches,
            EditArtefacts,
            ArtefactsCreated,
        }

        private readonly INavigator _navigator;
        private readonly DesignState _designState;
        /// <summary>
        /// Template picked in the tree, read by InitiateAdditionAsync and AcceptPropertyEditsAsync;
        /// it stays 0 until a node is picked.
        /// </summary>
        private int _selectedArtefactSetTemplateId;
        /// <summary>
        /// Last parent picked in the tree, kept so that switching the parent option away from Root
        /// can restore it; 0 means no pick yet.
        /// </summary>
        private int _selectedParentArtefactId;
        /// <summary>
        /// Created in AcceptPropertyEditsAsync; the parent handlers and TryAcceptBatchEditAsync
        /// read its current operation, so that call must have run first.
        /// </summary>
        private ArtefactBatchCreationManager _artefactBatchCreationManager;
        private ArtefactCreationManager _artefactCreationManager;

        public AddArtefactSetViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public System.Action OnViewChanged { get; set; }

        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        public bool IsTemplateSelected { get; private set; }

        /// <summary>
        /// Starts true, so a tree parent is needed unless the Root option is chosen;
        /// AcceptPropertyEditsAsync sets it back to true for each new set of batches.
        /// </summary>
        public bool MustSelectParentArtefact { get; private set; } = true;

        public bool IsParentArtefactSelected { get; private set; }

        public AvailableViews CurrentView { get; private set; }

        public CalneDor.Core.Templating.ArtefactSetTemplateTree ArtefactSetTemplates { get; private set; }

        public ArtefactTree ParentArtefacts { get; private set; }

        public DataStructureList DataStructures { get; private set; }

        public ArtefactSetPropertyEdits ArtefactSetProperties { get; private set; }

        /// <summary>
        /// Filled by AreBatchParametersValid and cleared whenever the parent choice changes, so old
        /// messages vanish once the user reacts.
        /// </summary>
        public IList<string> BatchValidationFailureMessages { get; private set; } = new List<string>();

        public ArtefactBatchCreationOperation BatchOperation { get; private set; }

        public ArtefactEdit Artefact { get; private set; }

        /// <summary>
        /// A single click only records the template; the addition itself starts from a double click
        /// or InitiateAdditionAsync.
        /// </summary>
        public void OnArtefactSetTemplateTreeNodeSelected(CalneDor.Core.Templating.ArtefactSetTemplateTreeNode selectedNode)
        {
            _selectedArtefactSetTemplateId = selectedNode.NodeId;
            IsTemplateSelected = true;
        }

        public async System.Threading.Tasks.Task OnArtefactSetTemplateTreeNodeDoubleClicked(CalneDor.Core.Templating.ArtefactSetTemplateTreeNode selectedNode)
        {
            _selectedArtefactSetTemplateId = selectedNode.NodeId;
            IsTemplateSelected = true;
            await InitiateAdditionAsync();
        }

        /// <summary>
        /// Writes the pick straight into the current batch operation, so it applies to the batch on
        /// screen.
        /// </summary>
        public void OnParentArtefactTreeNodeSelected(IArtefactTreeNode selectedNode)
        {
            _selectedParentArtefactId = selectedNode.ArtefactId;
            _artefactBatchCreationManager.CurrentBatchCreationOperation.ParentArtefactId = selectedNode.ArtefactId;
            IsParentArtefactSelected = true;
            BatchValidationFailureMessages.Clear();
        }

        /// <summary>
        /// The value "Root" sets ParentArtefactId to 0 and counts as a selection. Any other value,
        /// including a null value read as empty, restores the last tree pick, and counts as
        /// unselected if that pick is still 0.
        /// </summary>
        public void OnParentOptionChanged(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            string parentValue = e.Value?.ToString() ?? string.Empty;

            if (parentValue.Equals("Root"))
            {
                MustSelectParentArtefact = false;
                _artefactBatchCreationManager.CurrentBatchCreationOperation.ParentArtefactId = 0;
                IsParentArtefactSelected = true;
            }
            else
            {
                MustSelectParentArtefact = true;
                _artefactBatchCreationManager.CurrentBatchCreationOperation.ParentArtefactId = _selectedParentArtefactId;
                IsParentArtefactSelected = _selectedParentArtefactId != 0;
            }

            BatchValidationFailureMessages.Clear();
        }

        /// <summary>
        /// The view only leaves Loading after both templates and data structures have loaded.
        /// </summary>
        public async System.Threading.Tasks.Task InitialiseAsync()
        {
            ArtefactSetTemplates = await ArtefactSetTemplates_LoadAsync();
            DataStructures = await DataStructures_LoadAsync(_designState.DesignVersionId);

            ChangeView(AvailableViews.ListArtefactSetTemplates);
        }

        public System.Threading.Tasks.Task PropertyValidationFailedAsync()
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// A template with no set properties skips the properties view and goes straight to
        /// building batches.
        /// </summary>
        public async System.Threading.Tasks.Task InitiateAdditionAsync()
        {
            ArtefactSetProperties = await ArtefactSetPropertyEdits_CreateAsync(_selectedArtefactSetTemplateId);

            if (ArtefactSetProperties.Count < 1)
            {
                await AcceptPropertyEditsAsync();
                return;
            }

            ChangeView(AvailableViews.EditArtefactSetProperties);
        }

        public void CancelPropertiesEdit()
        {
            ChangeView(AvailableViews.ListArtefactSetTemplates);
        }

        /// <summary>
        /// The manager's first operation, if any, becomes BatchOperation, and the parent tree is
        /// loaded with Folder as the minimum artefact type. If there are no operations, the wizard
        /// ends at ArtefactsCreated.
        /// </summary>
        public async System.Threading.Tasks.Task AcceptPropertyEditsAsync()
        {
            IList<ArtefactBatchCreationOperation> artefactBatchCreationOperations = await ArtefactBatchCreationOperations_CreateAsync(_selectedArtefactSetTemplateId);
            _artefactBatchCreationManager = new ArtefactBatchCreationManager(artefactBatchCreationOperations);
            MustSelectParentArtefact = true;
            IsParentArtefactSelected = false;

            if (_artefactBatchCreationManager.TryMoveNext())
            {
                BatchOperation = _artefactBatchCreationManager.CurrentBatchCreationOperation;
                ParentArtefacts = await ArtefactTree_LoadAsync(_designState.DesignVersionId, ArtefactTypes.Folder);
            }
            else
            {
                ChangeView(AvailableViews.ArtefactsCreated);
                return;
            }

            ChangeView(AvailableViews.EditArtefactSetBatches);
        }

        /// <summary>
        /// On a validation failure it returns with the view unchanged and the messages listed.
        /// Otherwise it shows Loading and moves to the next batch. When TryMoveNext reports no
        /// further batch, it starts artefact creation with the Save behaviour.
        /// </summary>
        public async System.Threading.Tasks.Task TryAcceptBatchEditAsync(EditContext editContext)
        {
            if (!AreBatchParametersValid())
            {
                return;
            }

            ChangeView(AvailableViews.Loading);

            if (_artefactBatchCreationManager.TryMoveNext())
            {
                BatchOperation = _artefactBatchCreationManager.CurrentBatchCreationOperation;
                ChangeView(AvailableViews.EditArtefactSetBatches);
                return;
            }

            var replacementTokens = BuildReplacementTokens();
            _artefactCreationManager = new ArtefactCreationManager(_designState.DesignVersionId, _artefactBatchCreationManager.GetArtefactBatchCreationOperations(), replacementTokens);
            if (await _artefactCreationManager.TryMoveNextAsync(ArtefactCreationManager.SaveBehaviours.Save))
            {
                Artefact = _artefactCreationManager.CurrentArtefact;

                ChangeView(AvailableViews.EditArtefacts);
                return;
            }

            ChangeView(AvailableViews.ArtefactsCreated);
        }

        /// <summary>
        /// The batch manager is left in place; the next AcceptPropertyEditsAsync replaces it.
        /// </summary>
        public void CancelBatchEdit()
        {
            BatchOperation = null;

            ChangeView(AvailableViews.ListArtefactSetTemplates);
        }

        /// <summary>
        /// Shows Loading while the creation manager advances with Save, then shows the next
        /// artefact, or ArtefactsCreated if there is none.
        /// </summary>
        public async System.Threading.Tasks.Task AcceptArtefactEditAsync()
        {
            ChangeView(AvailableViews.Loading);
            if (await _artefactCreationManager.TryMoveNextAsync(ArtefactCreationManager.SaveBehaviours.Save))
            {
                Artefact = _artefactCreationManager.CurrentArtefact;

                ChangeView(AvailableViews.EditArtefacts);
                return;
            }

            ChangeView(AvailableViews.ArtefactsCreated);
        }

        /// <summary>
        /// Same flow as AcceptArtefactEditAsync, but it advances with the Skip behaviour.
        /// </summary>
        public async System.Threading.Tasks.Task SkipArtefactEditAsync()
        {
            ChangeView(AvailableViews.Loading);
            if (await _artefactCreationManager.TryMoveNextAsync(ArtefactCreationManager.SaveBehaviours.Skip))
            {
                Artefact = _artefactCreationManager.CurrentArtefact;

                ChangeView(AvailableViews.EditArtefacts);
                return;
            }

            ChangeView(AvailableViews.ArtefactsCreated);
        }

        public void CancelArtefactEdit()
        {
            Artefact = null;

            ChangeView(AvailableViews.ListArtefactSetTemplates);
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/design/artefacts");
        }

        #region DAO

        /// <summary>
        /// These loaders are protected virtual, so a derived class can replace each data source
        /// without touching the wizard logic.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task<CalneDor.Core.Templating.ArtefactSetTemplateTree> ArtefactSetTemplates_LoadAsync()
        {
            return await CalneDor.Core.Templating.ArtefactSetTemplateTree.GetArtefactSetTemplateTreeAsync();
        }

        protected virtual async System.Threading.Tasks.Task<ArtefactTree> ArtefactTree_LoadAsync(int designVersionId, CalneDor.Core.ArtefactTypes minimumArtefactType)
        {
            return await ArtefactTree.GetArtefactTreeAsync(designVersionId, minimumArtefactType);
        }

        protected virtual async System.Threading.Tasks.Task<DataStructureList> DataStructures_LoadAsync(int designVersionId)
        {
            return await DataStructureList.GetDataStructureListAsync(designVersionId);
        }

        protected virtual async System.Threading.Tasks.Task<ArtefactSetPropertyEdits> ArtefactSetPropertyEdits_CreateAsync(int artefactSetTemplateId)
        {
            return await ArtefactSetPropertyEdits.CreateArtefactSetPropertyEditsAsync(artefactSetTemplateId);
        }

        protected virtual async System.Threading.Tasks.Task<IList<ArtefactBatchCreationOperation>> ArtefactBatchCreationOperations_CreateAsync(int artefactSetTemplateId)
        {
            return await new ArtefactBatchCreationOperationFactory().BuildArtefactCreationOperationsAsync(artefactSetTemplateId);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Every view switch goes through here so OnViewChanged fires once per change; with no
        /// handler attached, nothing is raised.
        /// </summary>
        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        /// <summary>
        /// Adds one message per unmet rule. Example: a batch that RequiresParent, with
        /// MustSelectParentArtefact true and no tree pick, fails; choosing Root passes it. A batch
        /// that RequiresDataStructure fails while DataStructureId is 0.
        /// </summary>
        private bool AreBatchParametersValid()
        {
            BatchValidationFailureMessages.Clear();

            if (BatchOperation.RequiresParent && MustSelectParentArtefact && !IsParentArtefactSelected)
            {
                BatchValidationFailureMessages.Add("Please select a parent for the artefacts!");
            }
            
            if (BatchOperation.RequiresDataStructure && BatchOperation.DataStructureId == 0)
            {
                BatchValidationFailureMessages.Add("Please select a data structure for the artefacts!");
            }

            return BatchValidationFailureMessages.Count < 1;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two set properties share a PropertyName.
        /// </summary>
        private IReadOnlyDictionary<string, string> BuildReplacementTokens()
        {
            var tokens = new Dictionary<string, string>();

            foreach (var property in ArtefactSetProperties)
            {
                tokens.Add(property.PropertyName, property.PropertyValue);
            }

            return tokens;
        }

        #endregion
    }
}
