/*
 * Static help landing page at /help/home, shown in the help layout. It has a heading and a line
 * telling the user to choose an option from the menu.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace CalneDor.Blazor.WebUI.Components.Help {
	[Layout(typeof(HelpLayout))]
	[Microsoft.AspNetCore.Components.Route("/help/home")]
	public class Index : ComponentBase {
		protected override void BuildRenderTree(RenderTreeBuilder __builder) {
			__builder.AddMarkupContent(0, "<h3>Use these screens to learn more about the product.</h3>\r\n");

			__builder.AddMarkupContent(1, "<div>\r\n\tChoose the appropriate option from the menu.\r\n</div>");
		}
	}
}
