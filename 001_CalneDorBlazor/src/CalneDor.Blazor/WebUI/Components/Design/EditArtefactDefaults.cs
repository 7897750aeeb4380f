/*
 * Renders a Blazor form where the user confirms an artefact's settings before it is created, bound
 * to the Artefact held by the supplied ViewModel. BuildRenderTree opens an EditForm on
 * ViewModel.Artefact and uses BuildEditFormContent as the form's body. That body emits editable
 * name, summary, generation behaviour and customisation fields, read-only template and data source
 * fields, one InputProperty per entry in ArtefactProperties, and the Create and Skip buttons. Each
 * edit is written straight back onto the Artefact, and CSLA validation drives the per-field
 * messages. A valid submit goes to ViewModel.AcceptArtefactEditAsync, while Skip calls
 * ViewModel.SkipArtefactEditAsync without submitting.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Csla.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using CalneDor.Core.Design;
using CalneDor.UIOrchestration.Design;


namespace CalneDor.Blazor.WebUI.Components.Design
{
    public class EditArtefactDefaults : ComponentBase
    {
        /// <summary>
        /// Must be set by the parent before the first render, because BuildRenderTree dereferences
        /// ViewModel.Artefact with no null check. The component keeps no copy of the artefact, so
        /// each render reads the current values from ViewModel.Artefact.
        /// </summary>
        [Parameter]
        public AddArtefactSetViewModel ViewModel { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Each literal sequence number marks one fixed position in the render tree, and Blazor's
        /// diff compares frames by these numbers. When you add or move markup, give it a new
        /// constant number rather than one computed at run time, or updates may patch the wrong
        /// elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Add Artefact</h3>\r\n");
            builder.AddMarkupContent(1, "<h5>Confirm the parameters required for this artefact</h5>\r\n\r\n");
            builder.OpenElement(2, "div");
            builder.AddMarkupContent(3, "\r\n\t");
            builder.OpenComponent<EditForm>(4);
            // The EditForm builds its EditContext around this Artefact instance, so field
            // identifiers and validation state refer to that object and not to ViewModel itself.
            builder.AddAttribute(5, "Model", (object)ViewModel.Artefact);
            // Runs only after validation passes. Because the callback is created with this
            // component as receiver, the component re-renders once the view model's task
            // completes.
            builder.AddAttribute(6, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.AcceptArtefactEditAsync));
            builder.AddAttribute(7, "autocomplete", "off");
            // The lambda ignores the EditContext it is given and returns BuildEditFormContent as a
            // plain RenderFragment. The form body reads ViewModel directly and never uses the
            // context.
            builder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => BuildEditFormContent));
            builder.CloseComponent();
            // Numbered 196, after every number used inside BuildEditFormContent and
            // BuildGenerationBehaviourOptions, so no literal sequence number in the component is
            // used twice.
            builder.AddMarkupContent(196, "\r\n");
            builder.CloseElement();
        }

        private void BuildEditFormContent(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(9, "\r\n\t\t");
            // Placed inside the EditForm so it attaches CSLA business-rule validation to the
            // cascaded EditContext. Without it, the CslaValidationMessages components below would
            // have no rule results to show, and OnValidSubmit would not wait on those rules.
            builder.OpenComponent<CslaValidator>(10);
            builder.CloseComponent();
            builder.AddMarkupContent(11, "\r\n\t\t");
            builder.OpenElement(12, "div");
            builder.AddMarkupContent(13, "\r\n\t\t\t");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "form-field");
            builder.AddMarkupContent(16, "\r\n\t\t\t\t");
            builder.AddMarkupContent(17, "<label for=\"ArtefactName\" class=\"form-label\">Name:</label>\r\n\t\t\t\t");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "form-input-container");
            builder.AddMarkupContent(20, "\r\n\t\t\t\t\t");
            builder.OpenComponent<InputText>(21);
            builder.AddAttribute(22, "Id", "ArtefactName");
            builder.AddAttribute(23, "aria-describedby", "artefactNameMessages");
            builder.AddAttribute(24, "class", "form-input form-input-med");
            builder.AddAttribute(25, "autocomplete", "artefact-name");
            // Value, ValueChanged and ValueExpression together form the binding. Value supplies
            // what is shown, ValueChanged writes the user's edit back onto the Artefact, and
            // ValueExpression names the field so the EditContext can track it.
            builder.AddAttribute(26, "Value", ViewModel.Artefact.ArtefactName);
            builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Artefact.ArtefactName = value));
            builder.AddAttribute(28, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Artefact.ArtefactName));
            builder.CloseComponent();
            builder.AddMarkupContent(29, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n\t\t\t\t");
            // The For expression points at the same property as the input's ValueExpression, so
            // both share one field identifier and show the same rule results. The WrapperId
            // matches the input's aria-describedby, which ties the messages to the input for
            // assistive technology.
            builder.OpenComponent<CslaValidationMessages<string>>(31);
            builder.AddAttribute(32, "WrapperId", "artefactNameMessages");
            builder.AddAttribute(33, "WrapperClass", "form-validation-messages");
            builder.AddAttribute(34, "For", (Expression<Func<string>>)(() => ViewModel.Artefact.ArtefactName));
            builder.CloseComponent();
            builder.AddMarkupContent(35, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n\t\t\t");

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "form-field");
            builder.AddMarkupContent(39, "\r\n\t\t\t\t");
            builder.AddMarkupContent(40, "<label for=\"ArtefactTemplateName\" class=\"form-label\">Template:</label>\r\n\t\t\t\t");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "form-input-container");
            builder.AddMarkupContent(43, "\r\n\t\t\t\t\t");
            // A plain HTML input with only a value attribute and no change handler. It shows
            // ArtefactTemplateName as fixed text, and nothing the browser does can write it back
            // to the Artefact.
            builder.OpenElement(44, "input");
            builder.AddAttribute(45, "id", "ArtefactTemplateName");
            builder.AddAttribute(46, "class", "form-input-plaintext form-input-med");
            // Passing the boolean true emits a bare readonly attribute. Passing false would leave
            // the attribute out.
            builder.AddAttribute(47, "readonly", true);
            builder.AddAttribute(48, "value", ViewModel.Artefact.ArtefactTemplateName);
            builder.CloseElement();
            builder.AddMarkupContent(49, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(50, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(51, "\r\n\t\t\t");

            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "form-field");
            builder.AddMarkupContent(54, "\r\n\t\t\t\t");
            builder.AddMarkupContent(55, "<label for=\"DataStructureName\" class=\"form-label\">Data Source:</label>\r\n\t\t\t\t");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "form-input-container");
            builder.AddMarkupContent(58, "\r\n\t\t\t\t\t");
            builder.OpenElement(59, "input");
            builder.AddAttribute(60, "id", "DataStructureName");
            builder.AddAttribute(61, "class", "form-input-plaintext form-input-med");
            builder.AddAttribute(62, "readonly", true);
            builder.AddAttribute(63, "value", ViewModel.Artefact.DataStructureName);
            builder.CloseElement();
            builder.AddMarkupContent(64, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(65, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(66, "\r\n\t\t\t");

            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "form-field");
            builder.AddMarkupContent(69, "\r\n\t\t\t\t");
            builder.AddMarkupContent(70, "<label for=\"ArtefactSummary\" class=\"form-label\">Responsibility:</label>\r\n\t\t\t\t");
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "form-input-container");
            builder.AddMarkupContent(73, "\r\n\t\t\t\t\t");
            builder.OpenComponent<InputTextArea>(74);
            builder.AddAttribute(75, "Id", "ArtefactSummary");
            builder.AddAttribute(76, "aria-describedby", "artefactSummaryMessages");
            builder.AddAttribute(77, "class", "form-input form-input-xl");
            builder.AddAttribute(78, "autocomplete", "artefact-resp");
            builder.AddAttribute(79, "Value", ViewModel.Artefact.ArtefactSummary);
            builder.AddAttribute(80, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Artefact.ArtefactSummary = value));
            builder.AddAttribute(81, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Artefact.ArtefactSummary));
            builder.CloseComponent();
            builder.AddMarkupContent(82, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(83, "\r\n\t\t\t\t");
            builder.OpenComponent<CslaValidationMessages<string>>(84);
            builder.AddAttribute(85, "WrapperId", "artefactSummaryMessages");
            builder.AddAttribute(86, "WrapperClass", "form-validation-messages");
            builder.AddAttribute(87, "For", (Expression<Func<string>>)(() => ViewModel.Artefact.ArtefactSummary));
            builder.CloseComponent();
            builder.AddMarkupContent(88, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(89, "\r\n\t\t\t");

            builder.OpenElement(90, "div");
            builder.AddAttribute(91, "class", "form-field");
            builder.AddMarkupContent(92, "\r\n\t\t\t\t");
            builder.AddMarkupContent(93, "<label for=\"GenerationBehaviour\" class=\"form-label\">Generation Behaviour:</label>\r\n\t\t\t\t");
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "form-input-container");
            builder.AddMarkupContent(96, "\r\n\t\t\t\t\t");
            // The generic argument makes the select bind straight to the GenerationBehaviours
            // enum, so the chosen option is turned back into an enum value before ValueChanged
            // assigns it.
            builder.OpenComponent<InputSelect<GenerationBehaviours>>(97);
            builder.AddAttribute(98, "Id", "GenerationBehaviour");
            builder.AddAttribute(99, "aria-describedby", "generationBehaviourMessages");
            builder.AddAttribute(100, "class", "form-input form-input-sm");
            builder.AddAttribute(101, "Value", ViewModel.Artefact.GenerationBehaviour);
            builder.AddAttribute(102, "ValueChanged", EventCallback.Factory.Create<GenerationBehaviours>(this, value => ViewModel.Artefact.GenerationBehaviour = value));
            builder.AddAttribute(103, "ValueExpression", (Expression<Func<GenerationBehaviours>>)(() => ViewModel.Artefact.GenerationBehaviour));
            // The options come from a separate fragment whose sequence numbers, 105 to 125, sit
            // between 104 here and 126 after the component closes.
            builder.AddAttribute(104, "ChildContent", (RenderFragment)BuildGenerationBehaviourOptions);
            builder.CloseComponent();
            builder.AddMarkupContent(126, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(127, "\r\n\t\t\t\t");
            builder.OpenComponent<CslaValidationMessages<GenerationBehaviours>>(128);
            builder.AddAttribute(129, "WrapperId", "generationBehaviourMessages");
            builder.AddAttribute(130, "WrapperClass", "form-validation-messages");
            builder.AddAttribute(131, "For", (Expression<Func<GenerationBehaviours>>)(() => ViewModel.Artefact.GenerationBehaviour));
            builder.CloseComponent();
            builder.AddMarkupContent(132, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(133, "\r\n\r\n");

            // Every pass emits the same sequence numbers, 134 to 159, so frames for the current
            // properties are matched to those from the previous render by their order in
            // ArtefactProperties. An empty collection renders no property rows and goes straight
            // to the customisations field.
            foreach (var property in ViewModel.Artefact.ArtefactProperties)
            {
                builder.AddMarkupContent(134, "\t\t\t\t");
                builder.OpenElement(135, "div");
                builder.AddAttribute(136, "class", "form-field");
                builder.AddMarkupContent(137, "\r\n\t\t\t\t\t");
                builder.OpenElement(138, "label");
                builder.AddAttribute(139, "for", "PropertyValue");
                builder.AddAttribute(140, "class", "form-label");
                // The label text is the property's friendly name added as text content followed by
                // a colon, so any markup in the name is shown literally and not parsed.
                builder.AddContent(141, property.ArtefactPropertyFriendlyName);
                builder.AddContent(142, ":");
                builder.CloseElement();
                builder.AddMarkupContent(143, "\r\n\t\t\t\t\t");
                builder.OpenElement(144, "div");
                builder.AddAttribute(145, "class", "form-input-container");
                builder.AddMarkupContent(146, "\r\n\t\t\t\t\t\t");
                builder.OpenComponent<InputProperty>(147);
                // The whole property object is passed to InputProperty, which decides how to show
                // and edit it. This form binds no value for the property itself.
                builder.AddAttribute(148, "Model", (object)property);
                builder.AddAttribute(149, "aria-describedby", "propertyMessages");
                builder.AddAttribute(150, "class", "form-input form-input-lg");
                builder.AddAttribute(151, "autocomplete", "artefact-propval");
                builder.CloseComponent();
                builder.AddMarkupContent(152, "\r\n\t\t\t\t\t");
                builder.CloseElement();
                builder.AddMarkupContent(153, "\r\n\t\t\t\t\t");
                builder.OpenComponent<CslaValidationMessages<string>>(154);
                builder.AddAttribute(155, "WrapperId", "propertyMessages");
                builder.AddAttribute(156, "WrapperClass", "form-validation-messages");
                // The foreach variable is a fresh variable on each pass, so each lambda captures
                // its own property and each message component watches the ArtefactPropertyValue of
                // its own row.
                builder.AddAttribute(157, "For", (Expression<Func<string>>)(() => property.ArtefactPropertyValue));
                builder.CloseComponent();
                builder.AddMarkupContent(158, "\r\n\t\t\t\t");
                builder.CloseElement();
                builder.AddMarkupContent(159, "\r\n");
            }

            builder.AddMarkupContent(160, "\r\n\t\t\t");
            builder.OpenElement(161, "div");
            builder.AddAttribute(162, "class", "form-field");
            builder.AddMarkupContent(163, "\r\n\t\t\t\t");
            builder.AddMarkupContent(164, "<label for=\"ArtefactDetails\" class=\"form-label\">Customisations:</label>\r\n\t\t\t\t");
            builder.OpenElement(165, "div");
            builder.AddAttribute(166, "class", "form-input-container");
            builder.AddMarkupContent(167, "\r\n\t\t\t\t\t");
            builder.OpenComponent<InputTextArea>(168);
            builder.AddAttribute(169, "Id", "ArtefactDetails");
            // Blazor passes unmatched attributes such as rows through to the rendered textarea,
            // making this field four lines tall. The Responsibility textarea above has no rows
            // attribute and uses the browser default.
            builder.AddAttribute(170, "rows", "4");
            builder.AddAttribute(171, "aria-describedby", "artefactDetailsMessages");
            builder.AddAttribute(172, "class", "form-input form-input-xl");
            builder.AddAttribute(173, "autocomplete", "artefact-customisations");
            builder.AddAttribute(174, "Value", ViewModel.Artefact.ArtefactDetails);
            builder.AddAttribute(175, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Artefact.ArtefactDetails = value));
            builder.AddAttribute(176, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Artefact.ArtefactDetails));
            builder.CloseComponent();
            builder.AddMarkupContent(177, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(178, "\r\n\t\t\t\t");
            builder.OpenComponent<CslaValidationMessages<string>>(179);
            builder.AddAttribute(180, "WrapperId", "artefactDetailsMessages");
            builder.AddAttribute(181, "WrapperClass", "form-validation-messages");
            builder.AddAttribute(182, "For", (Expression<Func<string>>)(() => ViewModel.Artefact.ArtefactDetails));
            builder.CloseComponent();
            builder.AddMarkupContent(183, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(184, "\r\n\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(185, "\r\n\t\t");

            builder.OpenElement(186, "div");
            builder.AddAttribute(187, "class", "form-buttons");
            // The submit input is static markup. Clicking it submits the EditForm, which runs
            // validation and then calls OnValidSubmit only if the artefact is valid.
            builder.AddMarkupContent(188, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Create\">\r\n\t\t\t");
            builder.OpenElement(189, "button");
            // type="button" keeps this button from submitting the form, so Skip bypasses
            // validation and never triggers AcceptArtefactEditAsync.
            builder.AddAttribute(190, "type", "button");
            // As with the submit callback, the component is the receiver, so it re-renders after
            // SkipArtefactEditAsync completes. The mouse event arguments are passed to that
            // method.
            builder.AddAttribute(191, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.SkipArtefactEditAsync));
            builder.AddAttribute(192, "class", "btn btn-outline-secondary");
            builder.AddContent(193, "Skip");
            builder.CloseElement();
            builder.AddMarkupContent(194, "\r\n\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(195, "\r\n\t");
        }

        /// <summary>
        /// Supplies the option list for the generation behaviour select. The option text and order
        /// are fixed here, so a new GenerationBehaviours member will not appear until an option is
        /// added for it.
        /// </summary>
        private void BuildGenerationBehaviourOptions(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(105, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(106, "option");
            // Each option's value is an enum member, so the select can match the current
            // GenerationBehaviour and convert the user's choice back into the same member.
            builder.AddAttribute(107, "value", GenerationBehaviours.Never);
            builder.AddContent(108, "Never");
            builder.CloseElement();
            builder.AddMarkupContent(109, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(110, "option");
            builder.AddAttribute(111, "value", GenerationBehaviours.OnlyOnce);
            builder.AddContent(112, "Only Once");
            builder.CloseElement();
            builder.AddMarkupContent(113, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(114, "option");
            builder.AddAttribute(115, "value", GenerationBehaviours.RegenerateOnce);
            builder.AddContent(116, "Regenerate Once");
            builder.CloseElement();
            builder.AddMarkupContent(117, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(118, "option");
            builder.AddAttribute(119, "value", GenerationBehaviours.AfterEachChange);
            builder.AddContent(120, "After Each Change");
            builder.CloseElement();
            builder.AddMarkupContent(121, "\r\n\t\t\t\t\t\t");
            builder.OpenElement(122, "option");
            builder.AddAttribute(123, "value", GenerationBehaviours.Always);
            builder.AddContent(124, "Always");
            builder.CloseElement();
            builder.AddMarkupContent(125, "\r\n\t\t\t\t\t");
        }
    }
}
