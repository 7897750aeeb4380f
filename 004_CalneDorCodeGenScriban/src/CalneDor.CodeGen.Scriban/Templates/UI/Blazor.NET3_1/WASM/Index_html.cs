/*
 * Defines the Index.html host-page template in the WASM category. GetDefinition returns a new
 * constant definition, disabled by default, whose output is OutputFolder\Index.html.
 */
using System;
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class IndexHTML
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-INDEX_HTML";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// Sequence 3 is the highest of the three WASM templates, after AppRazor and
			// ImportsRazor. PrimaryLanguageCode is CSHARP here, as it is for every template in
			// this group.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Index.html",
				ArtefactTemplateDescription = "A host HTML page for a Blazor WASM app",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Index.html.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "Index.html",
				ArtefactSummaryTemplate = "The host HTML page for a Blazor WASM app",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM",
				DefaultIsEnabled = false,
				Sequence = 3
			};
		}
	}
}
