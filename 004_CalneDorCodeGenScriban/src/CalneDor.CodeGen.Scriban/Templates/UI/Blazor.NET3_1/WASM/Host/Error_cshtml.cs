/*
 * Defines the Error.cshtml template for the WASM Host category. GetDefinition returns a fresh
 * constant definition whose output is OutputFolder\Error.cshtml and which is disabled by default.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Host
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class ErrorCshtml
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-HOST-ERROR_CSHTML";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// OutputEncodingCode UTF8BOM differs from the UTF8 used by LaunchSettingsJson in the
			// same category. Sequence 1 numbers it ahead of that sibling's 2, and the category
			// code repeats Host.Category.CategoryCode as a literal.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Error.cshtml",
				ArtefactTemplateDescription = "A Razor Error Page",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Host.Error.cshtml.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "Error.cshtml",
				ArtefactSummaryTemplate = "A Razor error page, shown if there is an error in the host application",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM-HOST",
				DefaultIsEnabled = false,
				Sequence = 1
			};
		}
	}
}
