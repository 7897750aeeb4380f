/*
 * Runs a multi-view data structure page for the current design version: a list, a template picker
 * for new structures, a structure editor and nested editors for fields, fieldsets and fieldset
 * members. Every change of view goes through ChangeView, which sets CurrentView and raises
 * OnViewChanged. Child editors share one pattern. An added child is created in its parent
 * collection and flagged as new, so cancelling removes it and accepting keeps it. An existing
 * child is opened with BeginEdit, so accepting calls ApplyEdit and cancelling calls CancelEdit.
 * Child edits stay in memory until AcceptDataStructureEditAsync saves the whole structure.
 */
using CalneDor.Core.Design;
using CalneDor.Core.Templating.DataStructures;
using System;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
    public class ManageDataStructuresViewModel
    {
        private readonly INavigator _navigator;
        private readonly DesignState _designState;

        /// <summary>
        /// Defaults to AddEdit and is reset to AddEdit by AddFieldset; the view may change it
        /// before AcceptFieldsetAddition copies it onto the new fieldset.
        /// </summary>
        public FieldsetBehaviours FieldsetPurpose { get; set; } = FieldsetBehaviours.AddEdit;

        public ManageDataStructuresViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public Action OnViewChanged { get; set; }

        /// <summary>
        /// Derived from CurrentView, so it is false in the initial state, since Loading is 0, and
        /// during the reloads after a save or delete.
        /// </summary>
        public bool IsLoaded => this.CurrentView != AvailableViews.Loading;

        public AvailableViews CurrentView { get; private set; }

        public DataStructureList DataStructures { get; private set; }

        public DataStructureEdit Model { get; private set; }

        public CreateDataStructureModel CreateDataStructureModel { get; private set; }

        public DataStructureTemplateList DataStructureTemplateList { get; private set; }

        public FieldEdit Field { get; private set; }

        public bool NewFieldAdded { get; private set; }

        public FieldsetEdit Fieldset { get; private set; }

        public bool NewFieldsetAdded { get; private set; }

        public FieldsetMemberEdit FieldsetMember { get; private set; }

        public bool NewFieldsetMemberAdded { get; private set; }

        public async Task InitialiseAsync()
        {
            this.DataStructures = await this.DataStructures_LoadAsync();

            this.ChangeView(AvailableViews.ListDataStructures);
        }

        public async Task AddDataStructureAsync()
        {
            this.CreateDataStructureModel = new CreateDataStructureModel();

            this.DataStructureTemplateList = await this.DataStructureTemplateList_LoadAsync();

            this.ChangeView(AvailableViews.AddDataStructure);
        }


        public async Task AcceptDataStructureAdditionAsync()
        {
            // Uses the template id and name held in CreateDataStructureModel, so
            // AddDataStructureAsync must run first to create that model.
            this.Model = await this.DataStructure_CreateAsync();

            this.ChangeView(AvailableViews.EditDataStructure);
        }

        public async Task EditDataStructureAsync(int dataStructureId)
        {
            this.Model = await this.DataStructure_LoadAsync(dataStructureId);

            this.ChangeView(AvailableViews.EditDataStructure);
        }

        public void DataStructureValidationFailure()
        {
            var _ = this.Model.IsValid;
            var y = this.Model.BrokenRulesCollection;
        }
        public async Task AcceptDataStructureEditAsync()
        {
            await this.Model.SaveAndMergeAsync();
            
            // The edited structure is dropped and the list is reloaded, with the Loading view
            // shown while the fetch runs.
            this.Model = null;

            this.ChangeView(AvailableViews.Loading);

            this.DataStructures = await this.DataStructures_LoadAsync();

            this.ChangeView(AvailableViews.ListDataStructures);
        }

        public void CancelDataStructureEdit()
        {
            // Drops the loaded or created structure without saving; the list is not reloaded.
            this.Model = null;

            this.ChangeView(AvailableViews.ListDataStructures);
        }

        public async Task DeleteDataStructureAsync(int dataStructureId)
        {
            // Deletes by id through the static call, then reloads the list behind the Loading
            // view.
            await this.DataStructure_DeleteAsync(dataStructureId);

            this.ChangeView(AvailableViews.Loading);

            this.DataStructures = await this.DataStructures_LoadAsync();

            this.ChangeView(AvailableViews.ListDataStructures);
        }


        public void AddField()
        {
            this.Field = this.Model.Fields.AddNew();

            // Marks the field as new so that cancelling removes it from the collection instead of
            // undoing an edit that was never begun.
            this.NewFieldAdded = true;

            this.ChangeView(AvailableViews.EditField);
        }

        public void EditField(FieldEdit field)
        {
            this.Field = field;
            // BeginEdit takes a snapshot of the field so that CancelFieldEdit can restore it;
            // ApplyEdit in AcceptFieldEdit ends that edit level.
            field.BeginEdit();

            this.NewFieldAdded = false;

            this.ChangeView(AvailableViews.EditField);
        }

        public void DeleteField(FieldEdit field)
        {
            this.Model.Fields.Remove(field);
            this.NewFieldAdded = false;
        }

        public void AcceptFieldEdit()
        {
            // A new field was never given BeginEdit, so ApplyEdit is called only for existing
            // ones.
            if (!this.NewFieldAdded)
            {
                this.Field.ApplyEdit();
            }

            this.Field = null;

            this.NewFieldAdded = false;

            this.ChangeView(AvailableViews.EditDataStructure);
        }

        public void CancelFieldEdit()
        {
            if (this.NewFieldAdded)
            {
                // A new field is removed, while an existing one is reverted to its snapshot.
                this.Model.Fields.Remove(this.Field);
            }
            else
            {
                this.Field.CancelEdit();
            }

            this.Field = null;

            this.NewFieldAdded = false;

            this.ChangeView(AvailableViews.EditDataStructure);
        }

        public void MoveFieldUp(FieldEdit field)
        {
            // Moving up lowers the field's sequence value within the collection.
            this.Model.Fields.DecreaseFieldSequence(field);
        }

        public void MoveFieldDown(FieldEdit field)
        {
            this.Model.Fields.IncreaseFieldSequence(field);
        }


        public void AddFieldset()
        {
            // Opens a screen to choose the fieldset behaviour first. The fieldset itself is
            // created only in AcceptFieldsetAddition, so cancelling here has nothing to remove.
            this.FieldsetPurpose = FieldsetBehaviours.AddEdit;
            this.ChangeView(AvailableViews.AddFieldset);
        }

        public void CancelFieldsetAddition()
        {
            this.ChangeView(AvailableViews.EditDataStructure);
        }

        public void AcceptFieldsetAddition()
        {
            // AddNew creates the fieldset inside the structure's collection, and the chosen
            // behaviour is then copied onto it.
            this.Fieldset = this.Model.Fieldsets.AddNew();
            this.Fieldset.FieldsetBehaviours = this.FieldsetPurpose;

            this.NewFieldsetAdded = true;

            this.ChangeView(AvailableViews.EditFieldset);
        }

        public void EditFieldset(FieldsetEdit fieldset)
        {
            this.Fieldset = fieldset;
            fieldset.BeginEdit();

            this.NewFieldsetAdded = false;

            this.ChangeView(AvailableViews.EditFieldset);
        }

        public void DeleteFieldset(FieldsetEdit fieldset)
        {
            this.Model.Fieldsets.Remove(fieldset);
            this.NewFieldsetAdded = false;
        }

        public void AcceptFieldsetEdit()
        {
            if (!this.NewFieldsetAdded)
            {
                this.Fieldset.ApplyEdit();
            }

            this.Fieldset = null;

            this.NewFieldsetAdded = false;

            this.ChangeView(AvailableViews.EditDataStructure);
        }

        public void CancelFieldsetEdit()
        {
            if (this.NewFieldsetAdded)
            {
                this.Model.Fieldsets.Remove(this.Fieldset);
            }
            else
            {
                this.Fieldset.CancelEdit();
            }

            this.Fieldset = null;

            this.NewFieldsetAdded = false;

            this.ChangeView(AvailableViews.EditDataStructure);
        }

        public void AddFieldsetMember()
        {
            // Members are added to the fieldset currently open in the editor, so this must run
            // while Fieldset is set.
            this.FieldsetMember = this.Fieldset.FieldsetMembers.AddNew();

            this.NewFieldsetMemberAdded = true;

            this.ChangeView(AvailableViews.EditFieldsetMember);
        }

        public void EditFieldsetMember(FieldsetMemberEdit fieldsetMember)
        {
            this.FieldsetMember = fieldsetMember;
            fieldsetMember.BeginEdit();

            this.NewFieldsetMemberAdded = false;

            this.ChangeView(AvailableViews.EditFieldsetMember);
        }

        public void DeleteFieldsetMember(FieldsetMemberEdit fieldsetMember)
        {
            this.Fieldset.FieldsetMembers.Remove(fieldsetMember);
            this.NewFieldsetMemberAdded = false;
        }

        public void AcceptFieldsetMemberEdit()
        {
            if (!this.NewFieldsetMemberAdded)
            {
                this.FieldsetMember.ApplyEdit();
            }

            this.FieldsetMember = null;

            this.NewFieldsetMemberAdded = false;

            // Member editors return to the fieldset editor rather than the structure editor, since
            // the members belong to Fieldset.
            this.ChangeView(AvailableViews.EditFieldset);
        }

        public void CancelFieldsetMemberEdit()
        {
            if (this.NewFieldsetMemberAdded)
            {
                this.Fieldset.FieldsetMembers.Remove(this.FieldsetMember);
            }
            else
            {
                this.FieldsetMember.CancelEdit();
            }

            this.FieldsetMember = null;

            this.NewFieldsetMemberAdded = false;

            this.ChangeView(AvailableViews.EditFieldset);
        }

        public void MoveFieldsetMemberUp(FieldsetMemberEdit fieldsetMember)
        {
            this.Fieldset.FieldsetMembers.DecreaseFieldsetMemberSequence(fieldsetMember);
        }

        public void MoveFieldsetMemberDown(FieldsetMemberEdit fieldsetMember)
        {
            this.Fieldset.FieldsetMembers.IncreaseFieldsetMemberSequence(fieldsetMember);
        }


        public void Back()
        {
            _navigator.NavigateTo("/design/requirements");
        }

        public void Next()
        {
            _navigator.NavigateTo("/design/artefacts");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        /// <summary>
        /// Returns the task directly without awaiting it, unlike the other loaders; callers await
        /// it.
        /// </summary>
        protected virtual Task<DataStructureList> DataStructures_LoadAsync()
        {
            return DataStructureList.GetDataStructureListAsync(_designState.DesignVersionId);
        }

        protected virtual async Task<DataStructureTemplateList> DataStructureTemplateList_LoadAsync()
        {
            return await DataStructureTemplateList.GetDataStructureTemplateListAsync(DataStructureTemplatesets.DataStructureTemplate);
        }

        protected virtual async Task<DataStructureEdit> DataStructure_CreateAsync()
        {
            // Passes both the design id and the design version id from DesignState, with the
            // template and name picked by the user.
            return await DataStructureEditFactory.CreateDataStructureEditAsync(_designState.DesignId, _designState.DesignVersionId, this.CreateDataStructureModel.DataStructureTemplateId, this.CreateDataStructureModel.DataStructureName);
        }

        protected virtual async Task<DataStructureEdit> DataStructure_LoadAsync(int dataStructureId)
        {
            return await DataStructureEdit.GetDataStructureAsync(dataStructureId);
        }

        protected virtual async Task DataStructure_DeleteAsync(int dataStructureId)
        {
            await DataStructureEdit.DeleteDataStructureAsync(dataStructureId);
        }

        private void ChangeView(AvailableViews newMode)
        {
            this.CurrentView = newMode;
            this.OnViewChanged?.Invoke();
        }

        public enum AvailableViews : byte
        {
            Loading = 0,
            ListDataStructures = 1,
            AddDataStructure = 2,
            EditDataStructure = 3,
            EditField = 4,
            AddFieldset = 5,
            EditFieldset = 6,
            EditFieldsetMember = 10,
        }
    }
}
