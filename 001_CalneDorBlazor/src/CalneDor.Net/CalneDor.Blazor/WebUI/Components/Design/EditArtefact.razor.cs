/*
 * Renders a Blazor edit form for one artefact on the Model of a ManageArtefactsViewModel, building
 * the render tree by hand instead of from Razor markup. BuildRenderTree wraps the form in an
 * EditForm, and BuildFormContent lays out the fields by calling small helpers that each open their
 * own render-tree region. Editable fields bind two-way to Model properties and show CSLA
 * validation messages for the same field expression. Read-only fields only display values, and the
 * Parent field can start a change through the view model. Saving runs ViewModel.AcceptEditAsync
 * only after the form validates, while Cancel calls ViewModel.CancelEdit directly.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Csla.Blazor;
using CalneDor.Core.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Design
{
    public class EditArtefact : ComponentBase
    {
        /// <summary>
        /// Sets the values and the labels of the generation behaviour drop-down, in the order the
        /// options are shown; an enum member missing here cannot be picked in the UI.
        /// </summary>
        private static readonly (GenerationBehaviours Value, string Text)[] GenerationBehaviourOptions =
        {
            (GenerationBehaviours.Never, "Never"),
            (GenerationBehaviours.OnlyOnce, "Only Once"),
            (GenerationBehaviours.RegenerateOnce, "Regenerate Once"),
            (GenerationBehaviours.AfterEachChange, "After Each Change"),
            (GenerationBehaviours.Always, "Always")
        };

        /// <summary>
        /// Must be set by the parent before the first render, because every build step reads
        /// ViewModel.Model with no null check.
        /// </summary>
        [Parameter] public CalneDor.UIOrchestration.Design.ManageArtefactsViewModel ViewModel { get; set; } = default!;

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit Artefact</h3>\r\n");
            builder.AddMarkupContent(1, "<h5>Confirm the parameters required for this artefact</h5>\r\n\r\n");
            builder.OpenElement(2, "div");
            builder.AddMarkupContent(3, "\r\n\t");
            builder.OpenComponent<EditForm>(4);
            builder.AddAttribute(5, "Model", (object)ViewModel.Model);
            // EditForm calls this only after validation succeeds, and the EditContext argument is
            // ignored because AcceptEditAsync takes no parameters.
            builder.AddAttribute(6, "OnValidSubmit", (object)EventCallback.Factory.Create<EditContext>(this, new Func<Task>(ViewModel.AcceptEditAsync)));
            builder.AddAttribute(7, "autocomplete", "off");
            // The form context is not used; the fields reach the model through ViewModel instead,
            // so BuildFormContent is passed as a plain fragment.
            builder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
            builder.AddMarkupContent(9, "\r\n");
            builder.CloseElement();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "\r\n\t\t");
            // Placed inside the EditForm so it sits in the form's cascaded EditContext, which lets
            // the CSLA rules feed the validation messages below.
            builder.OpenComponent<CslaValidator>(1);
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n\t\t");
            builder.OpenElement(3, "div");
            builder.AddMarkupContent(4, "\r\n\t\t\t");

            // Each helper takes a single sequence number and opens a region under it, so its inner
            // numbering can restart at 0 without clashing with numbers in this method.
            AddEditableField<InputText>(builder, 5, "ArtefactName", "Name:", "artefactNameMessages",
                "form-input form-input-med", "artefact-name", null,
                ViewModel.Model.ArtefactName, value => ViewModel.Model.ArtefactName = value,
                () => ViewModel.Model.ArtefactName);
            builder.AddMarkupContent(6, "\r\n\t\t\t");

            AddReadOnlyField(builder, 7, "ArtefactTemplateName", "Template:", ViewModel.Model.ArtefactTemplateName, null);
            builder.AddMarkupContent(8, "\r\n\t\t\t");

            AddReadOnlyField(builder, 9, "DataStructureName", "Data Source:", ViewModel.Model.DataStructureName, null);
            builder.AddMarkupContent(10, "\r\n\t\t\t");

            // Parent is the only read-only field given a callback, so it alone gets a "Change ..."
            // button; the other two pass null.
            AddReadOnlyField(builder, 11, "ParentArtefactName", "Parent:", ViewModel.Model.ParentArtefactName,
                new Func<Task>(ViewModel.BeginChangeParentAsync));
            builder.AddMarkupContent(12, "\r\n\t\t\t");

            AddEditableField<InputTextArea>(builder, 13, "ArtefactSummary", "Responsibility:", "artefactSummaryMessages",
                "form-input form-input-xl", "artefact-resp", null,
                ViewModel.Model.ArtefactSummary, value => ViewModel.Model.ArtefactSummary = value,
                () => ViewModel.Model.ArtefactSummary);
            builder.AddMarkupContent(14, "\r\n\t\t\t");

            AddGenerationBehaviourField(builder, 15);
            builder.AddMarkupContent(16, "\r\n\t\t\t");

            AddEditableField<InputText>(builder, 17, "OutputNamingTemplate", "Output Name:", "outputNamingTemplateMessages",
                "form-input form-input-xl", "artefact-output", null,
                ViewModel.Model.OutputNamingTemplate, value => ViewModel.Model.OutputNamingTemplate = value,
                () => ViewModel.Model.OutputNamingTemplate);
            builder.AddMarkupContent(18, "\r\n\r\n");

            // Each property is added under the same sequence 19, in the order of
            // ArtefactProperties; each call opens its own region, so the inner elements stay
            // separate.
            foreach (ArtefactPropertyEdit property in ViewModel.Model.ArtefactProperties)
            {
                AddPropertyField(builder, 19, property);
            }

            builder.AddMarkupContent(20, "\r\n\t\t\t");
            // Customisations is the only field that passes a rows value ("4"); the other editable
            // fields pass null, so they get no rows attribute.
            AddEditableField<InputTextArea>(builder, 21, "ArtefactDetails", "Customisations:", "artefactDetailsMessages",
                "form-input form-input-xl", "artefact-customisations", "4",
                ViewModel.Model.ArtefactDetails, value => ViewModel.Model.ArtefactDetails = value,
                () => ViewModel.Model.ArtefactDetails);
            builder.AddMarkupContent(22, "\r\n\t\t");
            builder.CloseElement();

            builder.AddMarkupContent(23, "\r\n\t\t");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "form-buttons");
            // The Save input is a submit button, so clicking it makes the EditForm validate and
            // then raise OnValidSubmit.
            builder.AddMarkupContent(26, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n\t\t\t");
            builder.OpenElement(27, "button");
            // type="button" stops Cancel from submitting the form, so CancelEdit runs without any
            // validation.
            builder.AddAttribute(28, "type", "button");
            builder.AddAttribute<MouseEventArgs>(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelEdit)));
            builder.AddAttribute(30, "class", "btn btn-outline-secondary");
            builder.AddContent(31, "Cancel");
            builder.CloseElement();
            builder.AddMarkupContent(32, "\r\n\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n\t");
        }

        /// <summary>
        /// TInput must be an InputBase&lt;string&gt;, which lets InputText and InputTextArea share
        /// the same Value, ValueChanged and ValueExpression binding.
        /// </summary>
        private void AddEditableField<TInput>(RenderTreeBuilder builder, int sequence, string id, string label,
            string messagesId, string inputClass, string autocomplete, string rows,
            string value, Action<string> setValue, Expression<Func<string>> valueExpression)
            where TInput : InputBase<string>
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-field");
            builder.AddMarkupContent(2, "\r\n\t\t\t\t");
            // id and label are written into raw markup as they are; every caller passes literal
            // text.
            builder.AddMarkupContent(3, $"<label for=\"{id}\" class=\"form-label\">{label}</label>\r\n\t\t\t\t");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-input-container");
            builder.AddMarkupContent(6, "\r\n\t\t\t\t\t");
            builder.OpenComponent<TInput>(7);
            builder.AddAttribute(8, "Id", (object)id);
            // When rows is null, sequence 9 is left out of this render; the later attributes keep
            // their fixed numbers, so diffing still lines them up.
            if (rows != null)
            {
                builder.AddAttribute(9, "rows", (object)rows);
            }
            builder.AddAttribute(10, "aria-describedby", (object)messagesId);
            builder.AddAttribute(11, "class", (object)inputClass);
            builder.AddAttribute(12, "autocomplete", (object)autocomplete);
            builder.AddAttribute(13, "Value", (object)value);
            // setValue writes straight to the model property, and the callback is created with
            // this as receiver so the component re-renders after the change.
            builder.AddAttribute(14, "ValueChanged", (object)EventCallback.Factory.Create<string>(this, setValue));
            // InputBase needs ValueExpression to find the field in the EditContext, and the same
            // expression is passed to the validation messages so both point at the same field.
            builder.AddAttribute(15, "ValueExpression", (object)valueExpression);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(17, "\r\n\t\t\t\t");
            AddValidationMessages(builder, 18, messagesId, valueExpression);
            builder.AddMarkupContent(19, "\r\n\t\t\t");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a plain HTML input marked readonly, outside the form's binding, so these values
        /// cannot be edited here and get no validation messages.
        /// </summary>
        private void AddReadOnlyField(RenderTreeBuilder builder, int sequence, string id, string label,
            string value, Func<Task> change)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-field");
            builder.AddMarkupContent(2, "\r\n\t\t\t\t");
            builder.AddMarkupContent(3, $"<label for=\"{id}\" class=\"form-label\">{label}</label>\r\n\t\t\t\t");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-input-container");
            builder.AddMarkupContent(6, "\r\n\t\t\t\t\t");
            builder.OpenElement(7, "input");
            builder.AddAttribute(8, "id", id);
            builder.AddAttribute(9, "class", "form-input-plaintext form-input-med");
            builder.AddAttribute(10, "readonly", true);
            builder.AddAttribute(11, "value", value);
            builder.CloseElement();
            // The button is rendered only when a change callback is supplied, and the callback's
            // Task is awaited by the event handling.
            if (change != null)
            {
                builder.AddMarkupContent(12, "\r\n\t\t\t\t\t");
                builder.OpenElement(13, "button");
                builder.AddAttribute(14, "type", "button");
                builder.AddAttribute(15, "class", "btn btn-outline-secondary");
                builder.AddAttribute<MouseEventArgs>(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, change));
                builder.AddContent(17, "Change ...");
                builder.CloseElement();
            }
            builder.AddMarkupContent(18, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(19, "\r\n\t\t\t");
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddGenerationBehaviourField(RenderTreeBuilder builder, int sequence)
        {
            // The expression is built once and shared by the select and its validation messages,
            // so both refer to the same model property.
            Expression<Func<GenerationBehaviours>> valueExpression = () => ViewModel.Model.GenerationBehaviour;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-field");
            builder.AddMarkupContent(2, "\r\n\t\t\t\t");
            builder.AddMarkupContent(3, "<label for=\"GenerationBehaviour\" class=\"form-label\">Generation Behaviour:</label>\r\n\t\t\t\t");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-input-container");
            builder.AddMarkupContent(6, "\r\n\t\t\t\t\t");
            builder.OpenComponent<InputSelect<GenerationBehaviours>>(7);
            builder.AddAttribute(8, "Id", (object)"GenerationBehaviour");
            builder.AddAttribute(9, "aria-describedby", (object)"generationBehaviourMessages");
            builder.AddAttribute(10, "class", (object)"form-input form-input-sm");
            builder.AddAttribute(11, "Value", (object)ViewModel.Model.GenerationBehaviour);
            // The selected enum value is written straight to the model; the options come from
            // GenerationBehaviourOptions through BuildGenerationBehaviourOptions.
            builder.AddAttribute(12, "ValueChanged", (object)EventCallback.Factory.Create<GenerationBehaviours>(this,
                new Action<GenerationBehaviours>(value => ViewModel.Model.GenerationBehaviour = value)));
            builder.AddAttribute(13, "ValueExpression", (object)valueExpression);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)BuildGenerationBehaviourOptions);
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(16, "\r\n\t\t\t\t");
            AddValidationMessages(builder, 17, "generationBehaviourMessages", valueExpression);
            builder.AddMarkupContent(18, "\r\n\t\t\t");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static because it reads only the static option table; within the loop each option reuses
        /// sequence numbers 1 to 3, which is the usual pattern for repeated content in one
        /// fragment.
        /// </summary>
        private static void BuildGenerationBehaviourOptions(RenderTreeBuilder builder)
        {
            foreach (var option in GenerationBehaviourOptions)
            {
                builder.AddMarkupContent(0, "\r\n\t\t\t\t\t\t");
                builder.OpenElement(1, "option");
                builder.AddAttribute(2, "value", (object)option.Value);
                builder.AddContent(3, option.Text);
                builder.CloseElement();
            }
            builder.AddMarkupContent(4, "\r\n\t\t\t\t\t");
        }

        /// <summary>
        /// InputProperty receives the whole ArtefactPropertyEdit as its Model, and the label text
        /// comes from the property's friendly name, not from a fixed literal.
        /// </summary>
        private void AddPropertyField(RenderTreeBuilder builder, int sequence, ArtefactPropertyEdit property)
        {
            builder.OpenRegion(sequence);
            builder.AddMarkupContent(0, "\t\t\t\t");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "form-field");
            builder.AddMarkupContent(3, "\r\n\t\t\t\t\t");
            builder.OpenElement(4, "label");
            builder.AddAttribute(5, "for", "PropertyValue");
            builder.AddAttribute(6, "class", "form-label");
            builder.AddContent(7, property.ArtefactPropertyFriendlyName);
            builder.AddContent(8, ":");
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n\t\t\t\t\t");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "form-input-container");
            builder.AddMarkupContent(12, "\r\n\t\t\t\t\t\t");
            // The same aria-describedby value, "propertyMessages", is used for every property,
            // matching the WrapperId given to that property's validation messages.
            builder.OpenComponent<InputProperty>(13);
            builder.AddAttribute(14, "Model", (object)property);
            builder.AddAttribute(15, "aria-describedby", (object)"propertyMessages");
            builder.AddAttribute(16, "class", (object)"form-input form-input-lg");
            builder.AddAttribute(17, "autocomplete", (object)"artefact-propval");
            builder.CloseComponent();
            builder.AddMarkupContent(18, "\r\n\t\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
            // The lambda captures this call's property parameter, so the messages track the
            // ArtefactPropertyValue of that property and not of a later one in the loop.
            AddValidationMessages<string>(builder, 20, "propertyMessages", () => property.ArtefactPropertyValue);
            builder.AddMarkupContent(21, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n");
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic so that CslaValidationMessages matches the field's type, string for text fields
        /// and GenerationBehaviours for the select.
        /// </summary>
        private static void AddValidationMessages<TValue>(RenderTreeBuilder builder, int sequence, string messagesId,
            Expression<Func<TValue>> field)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CslaValidationMessages<TValue>>(0);
            // WrapperId matches the aria-describedby value that the caller gave the input, so
            // assistive technology links the input to its messages.
            builder.AddAttribute(1, "WrapperId", (object)messagesId);
            builder.AddAttribute(2, "WrapperClass", (object)"form-validation-messages");
            builder.AddAttribute(3, "For", (object)field);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
