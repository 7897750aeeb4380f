/*
 * Introduction page for new users, shown only while the view model's CurrentView is
 * ShowIntroduction. The page itself uses an empty layout, but BuildRenderTree wraps the
 * introduction in a LayoutView so it appears inside the key-concepts layout. The introduction
 * offers two buttons: one calls the view model's NextAsync and the other its CompleteAsync. The
 * view model is initialised once when the page starts.
 */
using CalneDor.Blazor.WebUI.Components.Help.KeyConcepts;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.UIOrchestration.Initialisation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Initialisation {

	[Layout(typeof(EmptyLayout))]
	[Microsoft.AspNetCore.Components.Route("/initialisation/ShowIntroduction")]
	public class ShowIntroduction : ComponentBase {
		protected override void BuildRenderTree(RenderTreeBuilder __builder) {
			if (_vm.CurrentView == ShowIntroductionViewModel.AvailableViews.ShowIntroduction) {
				__builder.AddMarkupContent(0, "\t");
				__builder.OpenComponent<LayoutView>(1);
				// LayoutView renders RenderIntroduction as the body of KeyConceptsLayout. The
				// fragment uses sequences 4 to 30, so the line break after it takes 31.
				__builder.AddAttribute(2, "Layout", typeof(KeyConceptsLayout));
				__builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderIntroduction);
				__builder.CloseComponent();
				__builder.AddMarkupContent(31, "\r\n");
			}
		}


		void RenderIntroduction(RenderTreeBuilder builder) {
			builder.AddMarkupContent(4, "\r\n\t\t");
			builder.OpenElement(5, "div");
			builder.AddMarkupContent(6, "\r\n\t\t\t");
			builder.AddMarkupContent(7, "<h1>Howdy Stranger!</h1>\r\n\t\t\t");
			builder.AddMarkupContent(8, "<h3>It seems you are new around here.</h3>\r\n\t\t\t");
			builder.AddMarkupContent(9,
				"<div>\r\n" +
				"\t\t\t\t<p>\r\n" +
				"\t\t\t\t\tWe've put together some key concepts to help ease you into using the product.\r\n" +
				"\t\t\t\t</p>\r\n" +
				"\t\t\t\t<p>\r\n" +
				"\t\t\t\t\tThese few screens will introduce you to the key concepts of the product. Taking a few moments to familarise yourself\r\n" +
				"\t\t\t\t\twith these key concepts will help ease your transition into CalneDor's ways.\r\n" +
				"\t\t\t\t</p>\r\n" +
				"\t\t\t</div>\r\n\t\t\t");

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "form-buttons");
			builder.AddMarkupContent(12, "\r\n\t\t\t\t");

			builder.OpenElement(13, "button");
			builder.AddAttribute(14, "type", "button");
			// Creating the callback with this page as receiver makes Blazor re-render the page
			// after the handler finishes. A changed CurrentView therefore appears without an
			// explicit StateHasChanged call.
			builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _vm.NextAsync));
			builder.AddAttribute(16, "class", "btn btn-primary");
			builder.AddContent(17, "Let's Go!");
			builder.CloseElement();
			builder.AddMarkupContent(18, "\r\n\t\t\t\t");

			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", "key-concepts-complete-buttons");
			builder.AddMarkupContent(21, "\r\n\t\t\t\t\t");

			builder.OpenElement(22, "button");
			builder.AddAttribute(23, "type", "button");
			// Skip sits in its own key-concepts-complete-buttons container inside form-buttons and
			// calls CompleteAsync instead of NextAsync.
			builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _vm.CompleteAsync));
			builder.AddAttribute(25, "class", "btn btn-outline-secondary");
			builder.AddContent(26, "Skip");
			builder.CloseElement();
			builder.AddMarkupContent(27, "\r\n\t\t\t\t");

			// Closes, in order, the Skip container, the form-buttons div and the outer div opened
			// at the start of the fragment.
			builder.CloseElement();
			builder.AddMarkupContent(28, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(29, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(30, "\r\n\t");
		}


		/// <summary>
		/// If CurrentView is anything other than ShowIntroduction after this call, the page renders
		/// nothing.
		/// </summary>
		protected override async Task OnInitializedAsync() {
			await base.OnInitializedAsync();
			await _vm.InitialiseAsync();
		}


		[Inject]
		ShowIntroductionViewModel _vm { get; set; }
	}
}
