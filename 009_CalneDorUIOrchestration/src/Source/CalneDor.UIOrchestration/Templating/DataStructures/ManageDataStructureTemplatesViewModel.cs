/*
 * Drives a page that edits data structure templates. Each template holds ordered field templates
 * and fieldset templates, and each fieldset holds ordered member templates. The view is a state
 * machine over AvailableViews: List opens EditDataStructureTemplate, which opens
 * EditFieldTemplate, or AddFieldsetTemplate followed by EditFieldsetTemplate, and the last of
 * these opens EditFieldsetMemberTemplate. Accepting or cancelling returns one level up, and every
 * transition goes through ChangeView, which records the view and raises OnViewChanged. At each
 * child level a New...Added flag records whether the item came from AddNew or was opened with
 * BeginEdit, which decides how accept and cancel treat it.
 */
using CalneDor.Core.Templating.DataStructures;
using CalneDor.Core.Design;
using System.Threading.Tasks;
using System;

namespace CalneDor.UIOrchestration.Templating.DataStructures
{
    public class ManageDataStructureTemplatesViewModel
    {
        private readonly INavigator _navigator;

        public ManageDataStructureTemplatesViewModel(INavigator navigator)
        {
            _navigator = navigator;
        }

        public enum AvailableViews : byte
        {
            Loading,
            List,
            EditDataStructureTemplate,
            EditFieldTemplate,
            AddFieldsetTemplate,
            EditFieldsetTemplate,
            EditFieldsetMemberTemplate
        }

        public Action OnViewChanged { get; set; }

        /// <summary>
        /// CurrentView starts at Loading, the enum's zero value, so IsLoaded is false until the
        /// first list load and again during each reload.
        /// </summary>
        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        public AvailableViews CurrentView { get; private set; }

        public DataStructureTemplateList List { get; private set; }

        public DataStructureTemplateEdit Model { get; private set; }

        public FieldTemplateEdit FieldTemplate { get; private set; }

        /// <summary>
        /// Set only by AddFieldTemplate. A new field template has no BeginEdit snapshot, so accept
        /// skips ApplyEdit and cancel removes the item instead of calling CancelEdit.
        /// </summary>
        public bool NewFieldTemplateAdded { get; private set; }

        public FieldsetTemplateEdit FieldsetTemplate { get; private set; }

        public bool NewFieldsetTemplateAdded { get; private set; }

        /// <summary>
        /// Belongs to the fieldset held in FieldsetTemplate, so every member action needs that
        /// fieldset to still be open.
        /// </summary>
        public FieldsetMemberTemplateEdit FieldsetMemberTemplate { get; private set; }

        public bool NewFieldsetMemberTemplateAdded { get; private set; }

        /// <summary>
        /// Holds the purpose chosen in the AddFieldsetTemplate view and is copied onto the new
        /// fieldset when the addition is accepted. It is reset to User each time an addition
        /// starts.
        /// </summary>
        public FieldsetBehaviours FieldsetPurpose { get; set; } = FieldsetBehaviours.User; 

        #region DataStructureTemplates
        public async Task InitialiseAsync()
        {
            List = await DataStructureTemplateList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public async Task BeginAddModelAsync()
        {
            Model = await DataStructureTemplateEdit_CreateAsync();
            ChangeView(AvailableViews.EditDataStructureTemplate);
        }

        public async Task BeginEditModelAsync(int dataStructureTemplateId)
        {
            Model = await DataStructureTemplateEdit_LoadAsync(dataStructureTemplateId);
            ChangeView(AvailableViews.EditDataStructureTemplate);
        }

        /// <summary>
        /// On success Model is cleared and the list is fetched again behind a Loading view. If the
        /// save throws, the edit view and Model stay as they were.
        /// </summary>
        public async Task AcceptModelEditAsync()
        {
            await Model.SaveAndMergeAsync();
            Model = null;
            ChangeView(AvailableViews.Loading);
            List = await DataStructureTemplateList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public void CancelModelEdit()
        {
            Model = null;
            ChangeView(AvailableViews.List);
        }

        /// <summary>
        /// Deletes by id, independently of Model, and then reloads the list.
        /// </summary>
        public async Task DeleteModelAsync(int dataStructureTemplateId)
        {
            await DataStructureTemplateEdit_DeleteAsync(dataStructureTemplateId);
            ChangeView(AvailableViews.Loading);
            List = await DataStructureTemplateList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public void ModelValidationFailure()
        {
            _ = Model.IsValid;
            _ = Model.BrokenRulesCollection;
        }

        public void AddFieldTemplate()
        {
            // AddNew both creates the field template and inserts it into the collection, so
            // cancelling must remove it again.
            FieldTemplate = Model.FieldTemplates.AddNew();
            NewFieldTemplateAdded = true;
            ChangeView(AvailableViews.EditFieldTemplate);
        }

        public void EditFieldTemplate(FieldTemplateEdit fieldTemplate)
        {
            FieldTemplate = fieldTemplate;
            fieldTemplate.BeginEdit();
            NewFieldTemplateAdded = false;
            ChangeView(AvailableViews.EditFieldTemplate);
        }

        /// <summary>
        /// Changes only the in-memory collection and leaves the view unchanged.
        /// </summary>
        public void DeleteFieldTemplate(FieldTemplateEdit fieldTemplate)
        {
            Model.FieldTemplates.Remove(fieldTemplate);
            NewFieldTemplateAdded = false;
        }

        public void AcceptFieldTemplateEdit()
        {
            if (!NewFieldTemplateAdded)
            {
                FieldTemplate.ApplyEdit();
            }
            FieldTemplate = null;
            NewFieldTemplateAdded = false;
            ChangeView(AvailableViews.EditDataStructureTemplate);
        }

        /// <summary>
        /// A new field template is removed, and an existing one is restored to its BeginEdit
        /// snapshot. In both cases the view returns to the data structure template.
        /// </summary>
        public void CancelFieldTemplateEdit()
        {
            if (NewFieldTemplateAdded)
            {
                Model.FieldTemplates.Remove(FieldTemplate);
            }
            else
            {
                FieldTemplate.CancelEdit();
            }
            FieldTemplate = null;
            NewFieldTemplateAdded = false;
            ChangeView(AvailableViews.EditDataStructureTemplate);
        }

        /// <summary>
        /// Up means an earlier position, which the collection implements by decreasing the field's
        /// sequence; Down below increases it.
        /// </summary>
        public void MoveFieldTemplateUp(FieldTemplateEdit field)
        {
            Model.FieldTemplates.DecreaseFieldTemplateSequence(field);
        }

        public void MoveFieldTemplateDown(FieldTemplateEdit field)
        {
            Model.FieldTemplates.IncreaseFieldTemplateSequence(field);
        }
        #endregion DataStructureTemplates

        #region FieldsetTemplates
        /// <summary>
        /// Adding a fieldset takes two steps. This only opens the purpose choice with User
        /// preselected, and nothing is created unless AcceptFieldsetTemplateAddition runs.
        /// </summary>
        public void AddFieldsetTemplate()
        {
            FieldsetPurpose = FieldsetBehaviours.User;
            ChangeView(AvailableViews.AddFieldsetTemplate);
        }

        public void CancelFieldsetTemplateAddition()
        {
            ChangeView(AvailableViews.EditDataStructureTemplate);
        }

        public void AcceptFieldsetTemplateAddition()
        {
            // The chosen purpose is copied onto the new fieldset right after AddNew, before the
            // fieldset is shown for editing.
            FieldsetTemplate = Model.FieldsetTemplates.AddNew();
            FieldsetTemplate.FieldsetBehaviours = FieldsetPurpose;
            NewFieldsetTemplateAdded = true;
            ChangeView(AvailableViews.EditFieldsetTemplate);
        }

        public void EditFieldsetTemplate(FieldsetTemplateEdit fieldsetTemplate)
        {
            FieldsetTemplate = fieldsetTemplate;
            fieldsetTemplate.BeginEdit();
            NewFieldsetTemplateAdded = false;
            ChangeView(AvailableViews.EditFieldsetTemplate);
        }

        public void DeleteFieldsetTemplate(FieldsetTemplateEdit fieldsetTemplate)
        {
            Model.FieldsetTemplates.Remove(fieldsetTemplate);
            NewFieldsetTemplateAdded = false;
        }

        public void AcceptFieldsetTemplateEdit()
        {
            if (!NewFieldsetTemplateAdded)
            {
                FieldsetTemplate.ApplyEdit();
            }
            FieldsetTemplate = null;
            NewFieldsetTemplateAdded = false;
            ChangeView(AvailableViews.EditDataStructureTemplate);
        }

        /// <summary>
        /// Mirrors CancelFieldTemplateEdit: a new fieldset is removed from Model, while an existing
        /// one is rolled back with CancelEdit.
        /// </summary>
        public void CancelFieldsetTemplateEdit()
        {
            if (NewFieldsetTemplateAdded)
            {
                Model.FieldsetTemplates.Remove(FieldsetTemplate);
            }
            else
            {
                FieldsetTemplate.CancelEdit();
            }
            FieldsetTemplate = null;
            NewFieldsetTemplateAdded = false;
            ChangeView(AvailableViews.EditDataStructureTemplate);
        }
        #endregion FieldsetTemplates

        #region FieldsetMemberTemplates
        /// <summary>
        /// Needs FieldsetTemplate to be set, which is the case from EditFieldsetTemplate onward
        /// until that fieldset edit is accepted or cancelled.
        /// </summary>
        public void AddFieldsetMemberTemplate()
        {
            FieldsetMemberTemplate = FieldsetTemplate.FieldsetMemberTemplates.AddNew();
            NewFieldsetMemberTemplateAdded = true;
            ChangeView(AvailableViews.EditFieldsetMemberTemplate);
        }

        public void EditFieldsetMemberTemplate(FieldsetMemberTemplateEdit fieldsetMemberTemplate)
        {
            FieldsetMemberTemplate = fieldsetMemberTemplate;
            fieldsetMemberTemplate.BeginEdit();
            NewFieldsetMemberTemplateAdded = false;
            ChangeView(AvailableViews.EditFieldsetMemberTemplate);
        }

        public void DeleteFieldsetMemberTemplate(FieldsetMemberTemplateEdit fieldsetMemberTemplate)
        {
            FieldsetTemplate.FieldsetMemberTemplates.Remove(fieldsetMemberTemplate);
            NewFieldsetMemberTemplateAdded = false;
        }

        public void AcceptFieldsetMemberTemplateEdit()
        {
            if (!NewFieldsetMemberTemplateAdded)
            {
                FieldsetMemberTemplate.ApplyEdit();
            }
            FieldsetMemberTemplate = null;
            NewFieldsetMemberTemplateAdded = false;
            // Returns to the parent fieldset's view rather than to the data structure template,
            // because FieldsetTemplate is still open.
            ChangeView(AvailableViews.EditFieldsetTemplate);
        }

        public void CancelFieldsetMemberTemplateEdit()
        {
            if (NewFieldsetMemberTemplateAdded)
            {
                FieldsetTemplate.FieldsetMemberTemplates.Remove(FieldsetMemberTemplate);
            }
            else
            {
                FieldsetMemberTemplate.CancelEdit();
            }
            FieldsetMemberTemplate = null;
            NewFieldsetMemberTemplateAdded = false;
            ChangeView(AvailableViews.EditFieldsetTemplate);
        }

        /// <summary>
        /// Moving up decreases the member's sequence within the open fieldset, and moving down
        /// below increases it.
        /// </summary>
        public void MoveFieldsetMemberTemplateUp(FieldsetMemberTemplateEdit fieldsetMemberTemplate)
        {
            FieldsetTemplate.FieldsetMemberTemplates.DecreaseFieldsetMemberTemplateSequence(fieldsetMemberTemplate);
        }

        public void MoveFieldsetMemberTemplateDown(FieldsetMemberTemplateEdit fieldsetMemberTemplate)
        {
            FieldsetTemplate.FieldsetMemberTemplates.IncreaseFieldsetMemberTemplateSequence(fieldsetMemberTemplate);
        }
        #endregion FieldsetMemberTemplates

        public void CancelList()
        {
            _navigator.NavigateTo("/templates/home");
        }

        /// <summary>
        /// Always loads the Default template set. The virtual methods here let a subclass supply
        /// other data.
        /// </summary>
        protected virtual Task<DataStructureTemplateList> DataStructureTemplateList_LoadAsync()
        {
            return DataStructureTemplateList.GetDataStructureTemplateListAsync(DataStructureTemplatesets.Default);
        }

        protected virtual async Task<DataStructureTemplateEdit> DataStructureTemplateEdit_CreateAsync()
        {
            return await DataStructureTemplateEdit.NewDataStructureTemplateEditAsync();
        }

        protected virtual async Task<DataStructureTemplateEdit> DataStructureTemplateEdit_LoadAsync(int dataStructureTemplateId)
        {
            return await DataStructureTemplateEdit.GetDataStructureTemplateEditAsync(dataStructureTemplateId);
        }

        protected virtual async Task DataStructureTemplateEdit_DeleteAsync(int dataStructureTemplateId)
        {
            await DataStructureTemplateEdit.DeleteDataStructureTemplateEditAsync(dataStructureTemplateId);
        }

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }
    }
}
