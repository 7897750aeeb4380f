/*
 * Drives a multi-view artefact page for the current design version: an artefact tree, a template
 * picker for new artefacts, an artefact editor and a folder picker for changing an artefact's
 * parent. Every switch goes through ChangeView, which sets CurrentView and raises OnViewChanged so
 * the view can redraw. OnBusyChanged raises it again when an edited artefact stops being busy.
 * Selection handlers store the chosen artefact, template and data structure in private fields and
 * recompute the Can flags, and later commands read those fields. Creating runs
 * EditArtefactCreationParametersAsync, then template and data structure selection, then
 * AddArtefactAsync; a parent change runs inside an open edit.
 */
using CalneDor.Core.Design;
using CalneDor.Core.Design.Discovery;
using CalneDor.Core.Templating;
using System;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
    public class ManageArtefactsViewModel
    {
        private readonly INavigator _navigator;
        private readonly DesignState _designState;

        public ManageArtefactsViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public Action OnViewChanged { get; set; }


        public AvailableViews CurrentView { get; private set; }

        public IArtefactTreeNodes Artefacts { get; private set; }

        public IArtefactTreeNodes ParentArtefacts { get; private set; }

        public ArtefactTemplateTree ArtefactTemplates { get; private set; }

        public DataStructureList DataStructures { get; private set; }

        public ArtefactEdit Model { get; private set; }

        public ChangeArtefactParentModel ChangeArtefactParentModel { get; private set; }


        /// <summary>
        /// Zero until a tree node is chosen; Artefact_CreateAsync treats zero or below as no
        /// selection and creates the artefact at the top level.
        /// </summary>
        private int _selectedArtefactId { get; set; }

        private Core.ArtefactTypes _selectedArtefactType { get; set; }


        private int _selectedArtefactTemplateId { get; set; }

        private Core.ArtefactTypes _selectedArtefactTemplateType { get; set; }


        private int _selectedDataStructureId { get; set; }


        public bool CanCreateArtefact { get; set; }

        public bool CanEditArtefact { get; set; }

        public bool CanDeleteArtefact { get; set; }

        public bool CanSelectDataStructure { get; set; }


        public async Task InitialiseAsync()
        {
            this.Artefacts = await ArtefactTree_GetAsync();
            this.DataStructures = await DataStructureList_GetAsync();

            this.ChangeView(AvailableViews.ListArtefacts);
        }

        public void OnArtefactTreeNodeSelected(IArtefactTreeNode selectedNode)
        {
            _selectedArtefactId = selectedNode.ArtefactId;
            _selectedArtefactType = selectedNode.ArtefactType;

            this.CanEditArtefact = true;
            // Only a node with no children may be deleted, while any selected node may be edited.
            this.CanDeleteArtefact = selectedNode.Children.Count < 1;
        }

        public void OnArtefactTemplateTreeNodeSelected(ArtefactTemplateTreeNode selectedNode)
        {
            _selectedArtefactTemplateId = selectedNode.NodeId;
            _selectedArtefactTemplateType = selectedNode.ArtefactType;
            // RequiresDataStructure is recorded before the validity check because
            // AreCreationParametersValid reads CanSelectDataStructure.
            this.CanSelectDataStructure = selectedNode.RequiresDataStructure;
            this.CanCreateArtefact = this.AreCreationParametersValid();
        }


        public void OnDataStructureSelected(int selectedDataStructureId)
        {
            _selectedDataStructureId = selectedDataStructureId;
            this.CanCreateArtefact = this.AreCreationParametersValid();
        }


        public async Task EditArtefactCreationParametersAsync()
        {
            this.ChangeView(AvailableViews.Loading);

            this.ArtefactTemplates = await ArtefactTemplateTree_GetAsync();
            this.DataStructures = await DataStructureList_GetAsync();

            // Clearing earlier choices forces a fresh pick: with the template id at 0 the creation
            // check fails until a template is chosen, and -1 fails the positive data structure
            // test.
            _selectedArtefactTemplateId = 0;
            _selectedArtefactTemplateType = Core.ArtefactTypes.None;
            _selectedDataStructureId = -1;
            this.CanSelectDataStructure = false;

            this.ChangeView(AvailableViews.EditArtefactCreationParameters);
        }


        public void AddArtefactSet()
        {
            _navigator.NavigateTo("/design/addartefacts");
        }

        public async Task AddArtefactAsync()
        {
            this.Model = await Artefact_CreateAsync();
            // Subscribing lets the view redraw when the model stops being busy; CancelAdd and
            // CancelEdit remove the handler before dropping the model.
            this.Model.BusyChanged += this.OnBusyChanged;

            this.ChangeView(AvailableViews.EditArtefact);
        }

        public void CancelAdd()
        {
            // Model can be null when no artefact was created yet, so the handler is removed only
            // when there is a model.
            if (this.Model != null)
            {
                this.Model.BusyChanged -= this.OnBusyChanged; 
                this.Model = null;
            }

            this.ChangeView(AvailableViews.ListArtefacts);
        }

        public async Task EditArtefactAsync()
        {
            if (!this.CanEditArtefact)
            {
                return;
            }

            this.Model = await Artefact_GetAsync(_selectedArtefactId);
            this.Model.BusyChanged += this.OnBusyChanged;

            this.ChangeView(AvailableViews.EditArtefact);
        }

        public async Task DeleteArtefactAsync()
        {
            if (!this.CanDeleteArtefact)
            {
                return;
            }

            await Artefact_DeleteAsync(_selectedArtefactId);
            // Both flags are cleared because the deleted node no longer exists, so another node
            // must be selected before editing or deleting again.
            this.CanEditArtefact = this.CanDeleteArtefact = false;

            this.Artefacts = await ArtefactTree_GetAsync();

            this.ChangeView(AvailableViews.ListArtefacts);
        }

        public async Task AcceptEditAsync()
        {
            await this.Model.SaveAndMergeAsync();

            // The tree is reloaded after the save so the list reflects the saved artefact.
            this.Artefacts = await ArtefactTree_GetAsync();

            this.ChangeView(AvailableViews.ListArtefacts);
        }

        public void CancelEdit()
        {
            this.Model.BusyChanged -= this.OnBusyChanged;
            this.Model = null;
            this.ChangeView(AvailableViews.ListArtefacts);
        }


        public async Task BeginChangeParentAsync()
        {
            // A new holder is made on each start, so a parent picked in an earlier, cancelled
            // change does not carry over.
            this.ChangeArtefactParentModel = new ChangeArtefactParentModel();

            this.ParentArtefacts = await ParentArtefactTree_GetAsync();

            this.ChangeView(AvailableViews.ChangeArtefactParent);
        }

        public void OnParentArtefactTreeNodeSelected(IArtefactTreeNode selectedNode)
        {
            this.ChangeArtefactParentModel.ParentArtefactId = selectedNode.ArtefactId;
            this.ChangeArtefactParentModel.ParentArtefactName = selectedNode.ArtefactName;
        }

        /// <summary>
        /// Copies the chosen parent onto the edited artefact in memory only; nothing is saved until
        /// AcceptEditAsync. It returns a completed task so callers can await it like the other
        /// commands.
        /// </summary>
        public Task AcceptParentChangedAsync()
        {
            this.Model.ParentArtefactId = this.ChangeArtefactParentModel.ParentArtefactId;
            this.Model.ParentArtefactName = this.ChangeArtefactParentModel.ParentArtefactName;

            this.ChangeView(AvailableViews.EditArtefact);

            return Task.CompletedTask;
        }

        public void CancelChangeParent()
        {
            this.ChangeView(AvailableViews.EditArtefact);
        }


        public void Back()
        {
            _navigator.NavigateTo("/design/datastructures");
        }

        public void Next()
        {
            _navigator.NavigateTo("/design/references");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }


        protected virtual async Task<DataStructureList> DataStructureList_GetAsync()
        {
            return await DataStructureList.GetDataStructureListAsync(_designState.DesignVersionId);
        }

        protected virtual async Task<ArtefactTree> ArtefactTree_GetAsync()
        {
            return await ArtefactTree.GetArtefactTreeAsync(_designState.DesignVersionId);
        }

        protected virtual async Task<ArtefactTree> ParentArtefactTree_GetAsync()
        {
            // Unlike ArtefactTree_GetAsync, passes Core.ArtefactTypes.Folder to the tree query;
            // this tree feeds the parent picker.
            return await ArtefactTree.GetArtefactTreeAsync(_designState.DesignVersionId, Core.ArtefactTypes.Folder);
        }

        protected virtual async Task<ArtefactTemplateTree> ArtefactTemplateTree_GetAsync()
        {
            return await ArtefactTemplateTree.GetArtefactTemplateTreeAsync(Core.Templating.TemplatePurposes.CreatingArtefacts);
        }

        protected virtual async Task<ArtefactEdit> Artefact_GetAsync(int artefactId)
        {
            return await ArtefactEdit.GetArtefactAsync(artefactId);
        }

        /// <summary>
        /// With an artefact selected, a discoverer chosen by the selected artefact's type and the
        /// template's type works out the parent from the tree. A negative result is mapped to 0,
        /// the value used when nothing is selected. For example, a selected id of 12 whose
        /// discoverer returns -1 gives parent 0.
        /// </summary>
        protected virtual async Task<ArtefactEdit> Artefact_CreateAsync()
        {
            var parentArtefactId = 0;
            if (_selectedArtefactId > 0)
            {
                parentArtefactId = ArtefactParentDiscovererFactory.CreateDiscoverer(_selectedArtefactType, _selectedArtefactTemplateType).DiscoverParentArtefactId(this.Artefacts, _selectedArtefactId);
                if (parentArtefactId < 0)
                {
                    parentArtefactId = 0;
                }
            }

            return await ArtefactEdit.NewArtefactAsync(_designState.DesignVersionId, _selectedArtefactTemplateId, parentArtefactId, _selectedDataStructureId);
        }

        protected virtual async Task Artefact_DeleteAsync(int artefactId)
        {
            await ArtefactEdit.DeleteArtefactAsync(artefactId);
        }

        private bool AreCreationParametersValid()
        {
            // A template must be chosen, plus a positive data structure id when the template needs
            // one. Example: template 5 needing a structure, with id -1, gives false; after
            // selecting structure 3 it gives true.
            return _selectedArtefactTemplateId != 0 && (!this.CanSelectDataStructure || _selectedDataStructureId > 0);
        }

        private void ChangeView(AvailableViews newMode)
        {
            this.CurrentView = newMode;
            this.OnViewChanged?.Invoke();
        }

        private void OnBusyChanged(object sender, Csla.Core.BusyChangedEventArgs e)
        {
            // Redraws only when busy ends, not when it begins.
            if (!e.Busy)
            {
                this.OnViewChanged?.Invoke();
            }
        }



        /// <summary>
        /// Loading is 0, the default of CurrentView, so a new instance reports Loading until
        /// InitialiseAsync switches view.
        /// </summary>
        public enum AvailableViews : byte
        {
            Loading = 0,
            ListArtefacts = 1,
            EditArtefactCreationParameters = 2,
            EditArtefact = 3,
            ChangeArtefactParent = 4,
        }
    }
}
