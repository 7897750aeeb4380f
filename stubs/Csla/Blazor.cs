// Stands in for CSLA .NET's Blazor form components (Csla.Blazor.CslaValidator, Csla.Blazor.CslaValidationMessages<T>).
using System.Linq.Expressions;
using Csla.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Csla.Blazor
{
	/// <summary>
	/// Puts the broken rules of the form's business object, and of its children, into the form's validation
	/// messages, so that the form submits as valid only when the object is.
	/// </summary>
	public class CslaValidator : ComponentBase
	{
		private ValidationMessageStore _messages;

		[CascadingParameter]
		private EditContext CurrentEditContext { get; set; }

		protected override void OnInitialized()
		{
			_messages = new ValidationMessageStore(CurrentEditContext);
			CurrentEditContext.OnValidationRequested += (_, _) => Refresh();
			CurrentEditContext.OnFieldChanged += (_, _) => Refresh();
		}

		private void Refresh()
		{
			_messages.Clear();
			if (CurrentEditContext.Model is IEditableChild model)
				foreach (var target in model.Graph())
					foreach (var rule in target.GetBrokenRules())
						_messages.Add(new FieldIdentifier(target, rule.Property), rule.Description);
			CurrentEditContext.NotifyValidationStateChanged();
		}
	}

	/// <summary>Shows the broken rules of the property <see cref="For"/> names.</summary>
	public class CslaValidationMessages<T> : ComponentBase
	{
		[Parameter]
		public Expression<Func<T>> For { get; set; }

		[Parameter]
		public string WrapperId { get; set; }

		[Parameter]
		public string WrapperClass { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			var field = FieldIdentifier.Create(For);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "id", WrapperId);
			builder.AddAttribute(2, "class", WrapperClass);
			if (field.Model is Core.BusinessBase target)
				foreach (var rule in target.GetBrokenRules().Where(r => r.Property == field.FieldName))
				{
					builder.OpenElement(3, "div");
					builder.AddAttribute(4, "class", "validation-message");
					builder.AddContent(5, rule.Description);
					builder.CloseElement();
				}
			builder.CloseElement();
		}
	}
}
