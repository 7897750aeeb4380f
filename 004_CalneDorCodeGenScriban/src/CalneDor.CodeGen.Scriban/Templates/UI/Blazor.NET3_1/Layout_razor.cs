/*
 * Describes the Blazor layout template. GetDefinition returns a new constant-valued definition
 * that points at the Layout.razor.txt source, files it under ITEMS-UI-BLAZOR-NET3_1 and names the
 * output Layout.razor inside the ancestor's OutputFolder.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class LayoutRazor
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-LAYOUT_RAZOR";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The naming template joins the ancestor's OutputFolder property and the artefact name
			// with a backslash, so an OutputFolder of src\UI gives src\UI\Layout.razor. None of
			// the name templates use a data-structure placeholder, which fits
			// RequiresDataStructure = false.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Blazor Layout",
				ArtefactTemplateDescription = "A Blazor Layout Component, for Basic Layout",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Layout.razor.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "Layout.razor",
				ArtefactSummaryTemplate = "A Blazor layout component, used for common layout scenarios",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1",
				DefaultIsEnabled = false
			};
		}
	}
}
