/*
 * Wraps InputSelect<int> so a form can bind an integer coding standard id to a drop-down. The
 * options come from CodingStandardList, which loads when the component initialises. Value,
 * ValueChanged and ValueExpression pass straight through, so the field takes part in the parent
 * EditForm's binding and validation.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using CalneDor.Core.Languages;

namespace CalneDor.Blazor.WebUI.Components.Systems
{
	public class CodingStandardSelector : ComponentBase
	{
		[Parameter]
		public int Value { get; set; }

		[Parameter]
		public EventCallback<int> ValueChanged { get; set; }

		[Parameter]
		public Expression<Func<int>> ValueExpression { get; set; }

		[Parameter]
		public CodingStandardList CodingStandards { get; set; }

		/// <summary>
		/// Collects attributes the parent sets that match no parameter, such as Id and class, and
		/// copies them onto the InputSelect.
		/// </summary>
		[Parameter(CaptureUnmatchedValues = true)]
		public Dictionary<string, object> AdditionalAttributes { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Nothing renders until the list is loaded, because OnInitializedAsync replaces
			// CodingStandards after its await.
			if (CodingStandards != null)
			{
				builder.OpenComponent<InputSelect<int>>(0);
				builder.AddMultipleAttributes(1, AdditionalAttributes);
				builder.AddAttribute(2, "Value", Value);
				builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<int>(this, ValueChanged));
				// InputSelect needs ValueExpression to identify the field in the EditContext for
				// validation.
				builder.AddAttribute(4, "ValueExpression", ValueExpression);
				builder.AddAttribute(5, "ChildContent", (RenderFragment)(options =>
				{
					foreach (var standard in CodingStandards)
					{
						options.OpenElement(6, "option");
						options.AddAttribute(7, "value", standard.CodingStandardId);
						options.AddContent(8, standard.CodingStandardName);
						options.CloseElement();
					}
				}));
				builder.CloseComponent();
			}
		}

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();

			CodingStandards = await CodingStandardList.GetCodingStandardListAsync();
		}
	}
}
