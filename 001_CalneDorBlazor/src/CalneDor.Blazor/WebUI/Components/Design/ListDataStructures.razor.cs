/*
 * Renders the data-structure management screen as a hand-built Blazor render tree: headings, a
 * close button, a grid with a name cell and an Edit/Delete cell for each entry of
 * ViewModel.DataStructures, an Add button and Back/Next navigation. Every click is passed to the
 * ViewModel parameter. The parent must set that parameter before the first render, because
 * BuildRenderTree reads it without a null check.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using CalneDor.UIOrchestration.Design;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class ListDataStructures:ComponentBase
	{
		[Parameter]
		public ManageDataStructuresViewModel ViewModel { get; set; }

		/// <summary>
		/// Sequence numbers belong to source positions, not to items. The loop reuses 13 to 29 for
		/// every data structure, so the renderer's diff matches rows by position between renders.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Data Structures</h3>\r\n");
			builder.AddMarkupContent(1, "<h5>Use this screen to manage the data structures in the design.</h5>\r\n");
			builder.AddMarkupContent(2, "<h6>Data structures are arbitrary collections of fields on which you might base an artefact.</h6>\r\n");

			builder.OpenComponent<CloseButton>(3);
			// Passing this as the receiver makes the callback notify this component when the
			// handler finishes, so the component re-renders after Cancel runs.
			builder.AddAttribute(4, "OnClickAsync", EventCallback.Factory.Create(this, new Action(ViewModel.Cancel)));
			builder.CloseComponent();
			builder.AddMarkupContent(5, "\r\n\r\n");

			builder.OpenElement(6, "div");
			builder.AddMarkupContent(7, "\r\n\t");
			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "grid-fixed datastructures-grid");
			builder.AddMarkupContent(10, "\r\n\t\t");
			builder.AddMarkupContent(11, "<div class=\"datastructures-field-name\">Name</div>\r\n\t\t");
			builder.AddMarkupContent(12, "<div class=\"datastructures-field-buttons\">Actions</div>\r\n");

			// With an empty list, only the two header cells are emitted.
			foreach (var dataStructureInfo in ViewModel.DataStructures)
			{
				builder.AddMarkupContent(13, "\t\t\t");
				builder.OpenElement(14, "div");
				builder.AddContent(15, dataStructureInfo.DataStructureName);
				builder.CloseElement();
				builder.AddMarkupContent(16, "\r\n\t\t\t");

				builder.OpenElement(17, "div");
				builder.AddMarkupContent(18, "\r\n\t\t\t\t");

				builder.OpenElement(19, "button");
				// The lambda captures the foreach variable, which is fresh on each iteration, so
				// each Edit button passes its own row's id rather than the last row's.
				builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
					new Func<Task>(async () => { await ViewModel.EditDataStructureAsync(dataStructureInfo.DataStructureId); })));
				builder.AddAttribute(21, "class", "btn btn-outline-primary");
				builder.AddContent(22, "Edit");
				builder.CloseElement();
				builder.AddMarkupContent(23, "\r\n\t\t\t\t");

				builder.OpenElement(24, "button");
				builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
					new Func<Task>(async () => { await ViewModel.DeleteDataStructureAsync(dataStructureInfo.DataStructureId); })));
				builder.AddAttribute(26, "class", "btn btn-outline-secondary");
				builder.AddContent(27, "Delete");
				builder.CloseElement();
				builder.AddMarkupContent(28, "\r\n\t\t\t");

				builder.CloseElement();
				builder.AddMarkupContent(29, "\r\n");
			}

			builder.AddMarkupContent(30, "\t");
			// Closes the grid div opened at sequence 8; the next CloseElement closes the outer div
			// from sequence 6.
			builder.CloseElement();
			builder.AddMarkupContent(31, "\r\n");
			builder.CloseElement();
			builder.AddMarkupContent(32, "\r\n");

			builder.OpenElement(33, "div");
			builder.AddAttribute(34, "class", "action-buttons");
			builder.AddMarkupContent(35, "\r\n\t");
			builder.OpenElement(36, "button");
			// AddDataStructureAsync is bound as a method group, so the event system awaits its
			// task before the component re-renders.
			builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ViewModel.AddDataStructureAsync)));
			builder.AddAttribute(38, "class", "btn btn-outline-secondary");
			builder.AddContent(39, "Add");
			builder.CloseElement();
			builder.AddMarkupContent(40, "\r\n");
			builder.CloseElement();
			builder.AddMarkupContent(41, "\r\n");

			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "class", "action-buttons");
			builder.AddMarkupContent(44, "\r\n\t");
			builder.OpenElement(45, "button");
			builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.Back)));
			builder.AddAttribute(47, "class", "btn btn-outline-secondary");
			builder.AddContent(48, "Back");
			builder.CloseElement();
			builder.AddMarkupContent(49, "\r\n\t");
			builder.OpenElement(50, "button");
			builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.Next)));
			builder.AddAttribute(52, "class", "btn btn-primary");
			builder.AddContent(53, "Next");
			builder.CloseElement();
			builder.AddMarkupContent(54, "\r\n");
			builder.CloseElement();
		}
	}
}
