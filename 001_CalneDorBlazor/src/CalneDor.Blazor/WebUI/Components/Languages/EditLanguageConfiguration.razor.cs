/*
 * Builds, by hand, a Blazor form for editing the language configuration held by a view model.
 * BuildRenderTree wraps an EditForm around ViewModel.LanguageConfiguration and hands the form body
 * to BuildFormContent. BuildFormContent lays out one labelled input per naming setting through
 * AddField, then lists the naming templates with edit and delete buttons, followed by add, save
 * and cancel buttons. Every input reads from ViewModel.LanguageConfiguration and writes back to
 * it, and each button forwards to a view-model method, so ViewModel must be set before the first
 * render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Csla;
using Csla.Blazor;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Languages;
using CalneDor.Core.Languages;

namespace CalneDor.Blazor.WebUI.Components.Languages
{
	
	/// <summary>
	/// Renders from a hand-written BuildRenderTree and holds no state of its own beyond the
	/// ViewModel parameter.
	/// </summary>
	public class EditLanguageConfiguration : ComponentBase
	{
		/// <summary>
		/// Supplied by the parent component; rendering dereferences it straight away, so a null
		/// value throws in BuildRenderTree.
		/// </summary>
		[Parameter]
		public ManageCodingStandardsViewModel ViewModel{ get; set; }
		/// <summary>
		/// Does no loading of its own and only defers to the base implementation.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		/// <summary>
		/// Sequence numbers are fixed literals so that the renderer's diff can match frames between
		/// renders.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Language Configuration</h3>\r\n\r\n");
			builder.OpenElement(1, "div");
			builder.OpenComponent<EditForm>(2);
			builder.AddAttribute(3, "Model", ViewModel.LanguageConfiguration);
			// EditForm raises OnValidSubmit only after validation of the model passes, with the
			// CslaValidator in the form body taking part.
			builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.AcceptLanguageConfigurationEditAsync));
			builder.AddAttribute(5, "autocomplete", "off");
			// The EditContext argument is ignored; the method group BuildFormContent converts to
			// the RenderFragment this lambda returns.
			RenderFragment<EditContext> childContent = context => BuildFormContent;
			builder.AddAttribute(6, "ChildContent", childContent);
			builder.CloseComponent();
			builder.CloseElement();
		}

		/// <summary>
		/// Opens a fresh sequence space starting at 0, because it runs as a separate child-content
		/// fragment of the EditForm.
		/// </summary>
		private void BuildFormContent(RenderTreeBuilder builder)
		{
			var configuration = ViewModel.LanguageConfiguration;

			builder.OpenComponent<CslaValidator>(0);
			builder.CloseComponent();

			builder.OpenElement(1, "div");

			// AddField always numbers its frames from 0, so each call sits in its own region;
			// without regions, the repeated sequence numbers of different fields would collide
			// during diffing.
			builder.OpenRegion(2);
			// Passes null for inputClass, so the language selector gets no class attribute while
			// the other fields get the medium input classes.
			AddField<LanguageSelector, int>(builder, "LanguageId", "Language:", null,
				configuration.LanguageId,
				value => ViewModel.LanguageConfiguration.LanguageId = value,
				() => ViewModel.LanguageConfiguration.LanguageId);
			builder.CloseRegion();

			builder.OpenRegion(3);
			AddField<NamingConventionSelector, short>(builder, "ClassLevelFieldConventionId", "Class-level Field Convention:", "form-input form-input-med",
				configuration.ClassLevelFieldConventionId,
				value => ViewModel.LanguageConfiguration.ClassLevelFieldConventionId = value,
				() => ViewModel.LanguageConfiguration.ClassLevelFieldConventionId);
			builder.CloseRegion();

			builder.OpenRegion(4);
			AddField<InputText, string>(builder, "ClassLevelFieldNamingTemplate", "Class-level Field Template:", "form-input form-input-med",
				configuration.ClassLevelFieldNamingTemplate,
				value => ViewModel.LanguageConfiguration.ClassLevelFieldNamingTemplate = value,
				() => ViewModel.LanguageConfiguration.ClassLevelFieldNamingTemplate);
			builder.CloseRegion();

			builder.OpenRegion(5);
			AddField<NamingConventionSelector, short>(builder, "ClassLevelPropertyConventionId", "Class-level Property Convention:", "form-input form-input-med",
				configuration.ClassLevelPropertyConventionId,
				value => ViewModel.LanguageConfiguration.ClassLevelPropertyConventionId = value,
				() => ViewModel.LanguageConfiguration.ClassLevelPropertyConventionId);
			builder.CloseRegion();

			builder.OpenRegion(6);
			AddField<InputText, string>(builder, "ClassLevelPropertyNamingTemplate", "Class-level Property Template:", "form-input form-input-med",
				configuration.ClassLevelPropertyNamingTemplate,
				value => ViewModel.LanguageConfiguration.ClassLevelPropertyNamingTemplate = value,
				() => ViewModel.LanguageConfiguration.ClassLevelPropertyNamingTemplate);
			builder.CloseRegion();

			builder.OpenRegion(7);
			AddField<NamingConventionSelector, short>(builder, "MethodParameterConventionId", "Method Parameter Convention:", "form-input form-input-med",
				configuration.MethodParameterConventionId,
				value => ViewModel.LanguageConfiguration.MethodParameterConventionId = value,
				() => ViewModel.LanguageConfiguration.MethodParameterConventionId);
			builder.CloseRegion();

			builder.OpenRegion(8);
			AddField<InputText, string>(builder, "MethodParameterNamingTemplate", "Method Parameter Template:", "form-input form-input-med",
				configuration.MethodParameterNamingTemplate,
				value => ViewModel.LanguageConfiguration.MethodParameterNamingTemplate = value,
				() => ViewModel.LanguageConfiguration.MethodParameterNamingTemplate);
			builder.CloseRegion();

			builder.OpenRegion(9);
			AddField<NamingConventionSelector, short>(builder, "LocalVariableConventionId", "Local Variable Convention:", "form-input form-input-med",
				configuration.LocalVariableConventionId,
				value => ViewModel.LanguageConfiguration.LocalVariableConventionId = value,
				() => ViewModel.LanguageConfiguration.LocalVariableConventionId);
			builder.CloseRegion();

			builder.OpenRegion(10);
			AddField<InputText, string>(builder, "LocalVariableNamingTemplate", "Local Variable Template:", "form-input form-input-med",
				configuration.LocalVariableNamingTemplate,
				value => ViewModel.LanguageConfiguration.LocalVariableNamingTemplate = value,
				() => ViewModel.LanguageConfiguration.LocalVariableNamingTemplate);
			builder.CloseRegion();

			builder.CloseElement();

			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "namingTemplates-section");
			builder.AddMarkupContent(13, "<p>Naming Templates:</p>");
			builder.OpenElement(14, "div");
			builder.AddAttribute(15, "class", "list-grid grid-2col namingtemplates-grid");
			builder.AddMarkupContent(16, "<div class=\"list-grid-header namingtemplates-field-name\">Code</div>\r\n<div class=\"list-grid-header namingtemplates-field-buttons\"></div>");
			// Every pass reuses sequence numbers 17 to 30 and sets no key, so rows are matched by
			// position when the list changes.
			foreach (NamingTemplateEdit template in configuration.NamingTemplateEdits)
			{
				builder.OpenElement(17, "div");
				builder.AddContent(18, template.NamingTemplateCode);
				builder.CloseElement();
				builder.OpenElement(19, "div");
				builder.OpenElement(20, "button");
				builder.AddAttribute(21, "type", "button");
				// The closure captures this iteration's template, so each row's Edit button acts
				// on its own entry, because foreach gives a fresh variable on every pass.
				builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.BeginEditNamingTemplateAsync(template)));
				builder.AddAttribute(23, "class", "btn btn-outline-primary");
				builder.AddContent(24, "Edit");
				builder.CloseElement();
				builder.AddContent(25, " ");
				builder.OpenElement(26, "button");
				builder.AddAttribute(27, "type", "button");
				builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.DeleteNamingTemplateAsync(template)));
				builder.AddAttribute(29, "class", "btn btn-outline-secondary");
				builder.AddContent(30, "Delete");
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(31, "div");
			builder.AddAttribute(32, "class", "action-buttons");
			builder.OpenElement(33, "button");
			builder.AddAttribute(34, "type", "button");
			// Uses a method group with no row context, unlike the per-row buttons, which need
			// closures.
			builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.BeginAddNamingTemplateAsync));
			builder.AddAttribute(36, "class", "btn btn-outline-secondary");
			builder.AddContent(37, "Add Template");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(38, "div");
			builder.AddAttribute(39, "class", "form-buttons");
			// As a submit input inside the EditForm, Save triggers validation and then
			// OnValidSubmit; Cancel below is type button, so it skips validation entirely.
			builder.AddMarkupContent(40, "<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n");
			builder.OpenElement(41, "button");
			builder.AddAttribute(42, "type", "button");
			builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelLanguageConfigurationEdit));
			builder.AddAttribute(44, "class", "btn btn-outline-secondary");
			builder.AddContent(45, "Cancel");
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Emits a label, an input of component type TInput and the CSLA validation messages for
		/// one property; TInput must accept the Id, Value, ValueChanged and ValueExpression
		/// parameters. For example, id "LanguageId" gives messagesId "LanguageIdMessages", which
		/// links the input's aria-describedby to the message wrapper.
		/// </summary>
		private void AddField<TInput, TValue>(RenderTreeBuilder builder, string id, string label, string inputClass,
			TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
			where TInput : IComponent
		{
			var messagesId = id + "Messages";

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-field");

			builder.OpenElement(2, "label");
			builder.AddAttribute(3, "for", id);
			builder.AddAttribute(4, "class", "form-label");
			builder.AddContent(5, label);
			builder.CloseElement();

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "form-input-container");
			builder.OpenComponent<TInput>(8);
			builder.AddAttribute(9, "Id", id);
			builder.AddAttribute(10, "aria-describedby", messagesId);
			// With a null inputClass, sequence 11 is simply not emitted, which the renderer
			// accepts because sequence numbers only need to rise.
			if (inputClass != null)
				builder.AddAttribute(11, "class", inputClass);
			builder.AddAttribute(12, "autocomplete", "not-applicable");
			// Value together with ValueChanged hand-builds the two-way binding that @bind-Value
			// would generate.
			builder.AddAttribute(13, "Value", value);
			// The setter lambda writes the new value back into ViewModel.LanguageConfiguration,
			// and the EventCallback then re-renders this component.
			builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create(this, setValue));
			// Lets the input component work out which field it edits for validation state; the
			// same expression drives the For of the messages below.
			builder.AddAttribute(15, "ValueExpression", valueExpression);
			builder.CloseComponent();
			builder.CloseElement();

			// CslaValidationMessages is typed by TValue so that its For expression matches the
			// bound property.
			builder.OpenComponent<CslaValidationMessages<TValue>>(16);
			builder.AddAttribute(17, "WrapperId", messagesId);
			builder.AddAttribute(18, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(19, "For", valueExpression);
			builder.CloseComponent();

			builder.CloseElement();
		}
	}
}
