/*
 * Defines the _Imports.razor template for the WASM category, the only definition in that category
 * here with an editable property. GetDefinition builds it fresh from constants, writes
 * OutputFolder\_Imports.razor and leaves it disabled by default.
 */
using System.Collections.Generic;
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class ImportsRazor
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-IMPORTS_RAZOR";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// Sequence 2 sits between AppRazor (1) and IndexHTML (3) in the same category. The
			// source path drops the leading underscore that the output name keeps.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "_Imports.razor",
				ArtefactTemplateDescription = "A Blazor Imports Component, for Importing Namespaces",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Imports.razor.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "_Imports.razor",
				ArtefactSummaryTemplate = "A Blazor Imports component, used for importing namespaces",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM",
				DefaultIsEnabled = false,
				Sequence = 2,
				Properties = new List<ArtefactTemplatePropertyDefinition>
				{
					new ArtefactTemplatePropertyDefinition
					{
						// The single Namespace parameter is edited in a text box and defaults to
						// the ancestor's Namespace property, written in the same placeholder form
						// as the output path.
						ParameterName = "Namespace",
						ParameterDescription = "The namespace of the component",
						EditorTypeCode = "TEXTBOX",
						DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}"

					}
				}
			};
		}
	}
}
