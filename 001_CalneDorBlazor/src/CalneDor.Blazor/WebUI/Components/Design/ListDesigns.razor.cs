/*
 * Renders a design picker: a heading, a grid with a name cell and a Select button for each entry
 * of ViewModel.Designs, and a Cancel button. Selection and cancellation are handed to the
 * ViewModel parameter asynchronously. The parameter has to be set before rendering, since it is
 * read without a null check.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using CalneDor.UIOrchestration.Design;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class ListDesigns:ComponentBase
	{
		[Parameter]
		public SelectDesignVersionViewModel ViewModel { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h4>Select Design</h4>\r\n\r\n");

			builder.OpenElement(1, "div");
			builder.AddMarkupContent(2, "\r\n\t");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "list-grid designs-grid");
			builder.AddMarkupContent(5, "\r\n\t\t");
			builder.AddMarkupContent(6, "<div class=\"list-grid-header design-field-name\">Name</div>\r\n\t\t");
			builder.AddMarkupContent(7, "<div class=\"list-grid-header design-field-buttons\">Actions</div>\r\n");

			// Sequence numbers 8 to 19 repeat for each design; an empty Designs list leaves only
			// the header row.
			foreach (var designInfo in ViewModel.Designs)
			{
				builder.AddMarkupContent(8, "\t\t\t");
				builder.OpenElement(9, "div");
				builder.AddContent(10, designInfo.DesignName);
				builder.CloseElement();
				builder.AddMarkupContent(11, "\r\n\t\t\t");

				builder.OpenElement(12, "div");
				builder.AddMarkupContent(13, "\r\n\t\t\t\t");
				builder.OpenElement(14, "button");
				// Each button's lambda captures its own designInfo, so the DesignId sent to
				// SelectDesignAsync belongs to the row that was clicked.
				builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
					new Func<Task>(async () => { await ViewModel.SelectDesignAsync(designInfo.DesignId); })));
				builder.AddAttribute(16, "class", "btn btn-outline-primary");
				builder.AddContent(17, "Select");
				builder.CloseElement();
				builder.AddMarkupContent(18, "\r\n\t\t\t");
				builder.CloseElement();
				builder.AddMarkupContent(19, "\r\n");
			}

			builder.AddMarkupContent(20, "\t");
			// Closes the grid div from sequence 3, then the outer div from sequence 1.
			builder.CloseElement();
			builder.AddMarkupContent(21, "\r\n");
			builder.CloseElement();
			builder.AddMarkupContent(22, "\r\n");

			builder.OpenElement(23, "div");
			builder.AddAttribute(24, "class", "action-buttons");
			builder.AddMarkupContent(25, "\r\n\t");
			builder.OpenElement(26, "button");
			// The component is the callback receiver, so it re-renders after the task from
			// CancelAsync completes.
			builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ViewModel.CancelAsync)));
			builder.AddAttribute(28, "class", "btn btn-outline-secondary");
			builder.AddContent(29, "Cancel");
			builder.CloseElement();
			builder.AddMarkupContent(30, "\r\n");
			builder.CloseElement();
		}
	}
}
