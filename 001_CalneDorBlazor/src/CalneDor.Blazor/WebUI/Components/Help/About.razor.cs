using Csla;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Diagnostics;
using System.Reflection;


namespace CalneDor.Blazor.WebUI.Components.Help {
	[Layout(typeof(HelpLayout))]
	[Microsoft.AspNetCore.Components.Route("/help/about")]
	public class About : ComponentBase {
		private string _version = "";
		/// <summary>
		/// Holds only the start year. OnInitialized turns it into a range once the current year is
		/// past 2021; in 2024, for example, it becomes "2021 - 2024".
		/// </summary>
		private string _copyrightDates = "2021";


		/// <summary>
		/// Sequence numbers 0 to 15 are fixed literals so the renderer can match frames between
		/// renders. Any added output needs its own unique number.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder __builder) {
			__builder.AddMarkupContent(0, "<h3>About CalneDor</h3>\r\n\r\n");

			__builder.OpenElement(1, "div");
			__builder.AddAttribute(2, "class", "version-summary");
			__builder.AddMarkupContent(3, "\r\n\tCalneDor version: ");
			__builder.AddContent(4, _version);
			__builder.AddMarkupContent(5, "\r\n");
			__builder.CloseElement();
			__builder.AddMarkupContent(6, "\r\n");

			__builder.OpenElement(7, "div");
			__builder.AddAttribute(8, "class", "copyright-notice");
			__builder.AddMarkupContent(9, "\r\n\tCopyright GalvaVo ");
			__builder.AddContent(10, _copyrightDates);
			__builder.AddMarkupContent(11, "\r\n");
			__builder.CloseElement();
			__builder.AddMarkupContent(12, "\r\n");

			__builder.AddMarkupContent(13,
				"<div class=\"updates\">\r\n" +
				"\t<h4>Updates</h4>\r\n" +
				"\tDetails of new releases are posted on the CalneDor blog at <a target=\"_blank\" href=\"https://calnedor-docs.galvavo.example/blog\">calnedor-docs.galvavo.example/blog</a>\r\n" +
				"</div>\r\n");

			__builder.AddMarkupContent(14,
				"<div class=\"docs\">\r\n" +
				"\t<h4>Documentation</h4>\r\n" +
				"\tDocumentation is available online at <a target=\"_blank\" href=\"https://calnedor-docs.galvavo.example/docs\">calnedor-docs.galvavo.example/docs</a>\r\n" +
				"</div>\r\n");

			__builder.AddMarkupContent(15,
				"<div class=\"terms-and-privacy\">\r\n" +
				"\t<h4>Terms and Privacy</h4>\r\n" +
				"\t<div class=\"terms\">\r\n" +
				"\t\tTerms of use are available at <a target=\"_blank\" href=\"https://calnedor-docs.galvavo.example/terms-of-use\">calnedor-docs.galvavo.example/terms-of-use</a>\r\n" +
				"\t</div>\r\n" +
				"\t<div class=\"privacy\">\r\n" +
				"\t\tThe Privacy Policy is available for inspection at <a target=\"_blank\" href=\"https://calnedor-docs.galvavo.example/privacy-policy\">calnedor-docs.galvavo.example/privacy-policy</a>\r\n" +
				"\t</div>\r\n" +
				"</div>");
		}


		protected override void OnInitialized() 
		{
			// Reads the version from the file version resource of the assembly that contains this
			// component, not from the assembly's name.
			var fileInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			_version = fileInfo.ProductVersion;
			if (DateTime.Today.Year > 2021) {
				_copyrightDates = $"2021 - {DateTime.Now.Year}";
            }
		}
	}
}
