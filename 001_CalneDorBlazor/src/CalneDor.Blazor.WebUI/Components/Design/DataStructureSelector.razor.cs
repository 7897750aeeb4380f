/*
 * Wraps InputSelectNumber<int> in a dropdown that selects a data structure by id, with one option
 * per entry in DataStructures. Value, ValueChanged and ValueExpression are passed through
 * unchanged, so the component supports two-way binding and validation like the wrapped input.
 * Unmatched attributes are passed through as well. A separate change handler parses the raw
 * selected value and raises OnDataStructureChanged with it.
 */
using CalneDor.Core.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class DataStructureSelector : ComponentBase
	{
		#region Public properties
		[Parameter]
		public int Value { get; set; }

		[Parameter]
		public EventCallback<int> ValueChanged { get; set; }

		[Parameter]
		public Expression<System.Func<int>> ValueExpression { get; set; }

		[Parameter]
		public DataStructureList DataStructures { get; set; }

		[Parameter(CaptureUnmatchedValues = true)]
		public Dictionary<string, object> AdditionalAttributes { get; set; }

		[Parameter]
		public EventCallback<int> OnDataStructureChanged { get; set; }

		#endregion

		#region Rendering
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<InputSelectNumber<int>>(0);
			// These are added first so that any attribute added below with the same name replaces
			// the captured one.
			builder.AddMultipleAttributes(1, AdditionalAttributes);
			builder.AddAttribute(2, "Value", Value);
			builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<int>(this, ValueChanged));
			builder.AddAttribute(4, "ValueExpression", ValueExpression);
			builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, new Func<ChangeEventArgs, Task>(SelectionChanged)));
			builder.AddAttribute(6, "ChildContent", (RenderFragment)(optionsBuilder =>
			{
				optionsBuilder.AddMarkupContent(7, "\r\n");
				// DataStructures must be set before rendering, because a foreach over null throws.
				foreach (DataStructureInfo dataStructure in DataStructures)
				{
					optionsBuilder.AddMarkupContent(8, "\t\t");
					optionsBuilder.OpenElement(9, "option");
					// Each option's value is the numeric id, so the selected value can be parsed
					// back into an int.
					optionsBuilder.AddAttribute(10, "value", dataStructure.DataStructureId);
					optionsBuilder.AddContent(11, dataStructure.DataStructureName);
					optionsBuilder.CloseElement();
					optionsBuilder.AddMarkupContent(12, "\r\n");
				}
			}));
			builder.CloseComponent();
		}
		#endregion

		#region Events
		private async Task SelectionChanged(ChangeEventArgs e)
		{
			// A null value falls back to 0. For example, "3" raises 3, and non-numeric text makes
			// int.Parse throw a FormatException.
			await OnDataStructureChanged.InvokeAsync(int.Parse(e.Value?.ToString() ?? "0"));
		}

		#endregion
	}
}
