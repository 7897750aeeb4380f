/*
 * Renders the list screen for data structure templates from the shared view model passed in by the
 * parent page. It shows a two-column grid with one row per entry in the view model's List. The
 * Edit, Delete, Add and Close buttons only forward to view model methods. The view model then
 * switches its current view, and the parent page picks which screen to show.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using CalneDor.UIOrchestration.Templating.DataStructures;

namespace CalneDor.Blazor.WebUI.Components.Templating.DataStructures
{
	public class ListDataStructureTemplates : ComponentBase
	{
		[Parameter]
		public ManageDataStructureTemplatesViewModel ViewModel { get; set; }

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		/// <summary>
		/// ViewModel and its List must be set before rendering, because a null List makes the
		/// foreach throw.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Data Structure Templates</h3>\r\n");
			builder.AddMarkupContent(1, "<h5>Use this screen to manage the templates from which new data structures can be created.</h5>\r\n");
			builder.AddMarkupContent(2, "<h6>Data Structure Templates can help to achieve consistent naming and patterns throughout your systems.</h6>\r\n\r\n");

			builder.OpenElement(3, "div");
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "list-grid grid-2col DataStructureTemplate-grid");
			builder.AddMarkupContent(6, "<div class=\"list-grid-header DataStructureTemplate-field-name\">Name</div>\r\n<div class=\"list-grid-header DataStructureTemplate-field-buttons\"></div>\r\n");

			// Sequence numbers 7 to 17 repeat on every pass. That is allowed because they mark
			// source positions, not items. Rows carry no key, so Blazor diffs them by position.
			foreach (var info in ViewModel.List)
			{
				builder.OpenElement(7, "div");
				builder.AddContent(8, info.DataStructureTemplateName);
				builder.CloseElement();

				builder.OpenElement(9, "div");

				builder.OpenElement(10, "button");
				// The lambda captures the loop variable. Each C# foreach pass gets a fresh
				// variable, so each button passes the id of its own row.
				builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ViewModel.BeginEditModelAsync(info.DataStructureTemplateId)));
				builder.AddAttribute(12, "class", "btn btn-outline-secondary");
				builder.AddContent(13, "Edit");
				builder.CloseElement();

				// Rows that are not deletable still get a buttons cell, which keeps the grid at
				// two cells per row.
				if (info.IsDeletable)
				{
					builder.OpenElement(14, "button");
					builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ViewModel.DeleteModelAsync(info.DataStructureTemplateId)));
					builder.AddAttribute(16, "class", "btn btn-outline-secondary");
					builder.AddContent(17, "Delete");
					builder.CloseElement();
				}

				builder.CloseElement();
			}

			// Closes the grid div and then the outer div.
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(18, "div");
			builder.AddAttribute(19, "class", "action-buttons");

			builder.OpenElement(20, "button");
			builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.BeginAddModelAsync));
			builder.AddAttribute(22, "class", "btn btn-outline-secondary");
			builder.AddContent(23, "Add");
			builder.CloseElement();

			builder.OpenElement(24, "button");
			builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelList));
			builder.AddAttribute(26, "class", "btn btn-outline-secondary");
			builder.AddContent(27, "Close");
			builder.CloseElement();

			builder.CloseElement();
		}
	}
}
