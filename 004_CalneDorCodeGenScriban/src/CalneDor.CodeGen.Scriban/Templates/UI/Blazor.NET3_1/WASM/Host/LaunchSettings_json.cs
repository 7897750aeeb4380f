/*
 * Defines the launchSettings.json template for the WASM Host category, read from the
 * Host.LaunchSettings.json.txt source path. Each GetDefinition call builds a new object from
 * constants, disabled by default.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Host
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class LaunchSettingsJson
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-HOST-LAUNCHSETTINGS_JSON";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// ArtefactTemplateName and ArtefactNameTemplate keep the lower-case
			// launchSettings.json spelling, so the output is OutputFolder\launchSettings.json,
			// while the source path uses LaunchSettings. Sequence 2 follows ErrorCshtml's 1.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "launchSettings.json",
				ArtefactTemplateDescription = "A launchSettings.json File",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Host.LaunchSettings.json.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "launchSettings.json",
				ArtefactSummaryTemplate = "A launchSettings.json file, used for launch settings, including debugging configuration",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM-HOST",
				DefaultIsEnabled = false,
				Sequence = 2
			};
		}
	}
}
