/*
 * Defines the App.razor template for the WASM sub-category, with its source text at the
 * WASM.App.razor.txt path. GetDefinition returns a new object of constants each time, disabled by
 * default and numbered 1 in its category.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class AppRazor
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-APP_RAZOR";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// ArtefactTemplateCategoryCode must equal WASM.Category.CategoryCode, which is kept as
			// a separate literal. The output lands at OutputFolder\App.razor.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "App.razor",
				ArtefactTemplateDescription = "A Blazor App Component, for App Bootstrapping",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.App.razor.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "App.razor",
				ArtefactSummaryTemplate = "A Blazor App component, used for bootstrapping a Blazor app",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM",
				DefaultIsEnabled = false,
				Sequence = 1
			};
		}
	}
}
