/*
 * Defines the _Host.cshtml Razor page template for the NET6 Server CSLA category. GetDefinition
 * builds a new constant definition with one Namespace property, writes OutputFolder\_Host.cshtml
 * in UTF8BOM and leaves it disabled by default.
 */
using System.Collections.Generic;
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.CSLA
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class HostCshtml
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-HOST_CSHTML";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// Sequence 1 puts it first among the category's templates here, ahead of ImportsRazor
			// (3) and Program (4). The source path drops the underscore that the output name
			// keeps.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "_Host.cshtml",
				ArtefactTemplateDescription = "A Blazor Host Page",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.CSLA.Host.cshtml.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "_Host.cshtml",
				ArtefactSummaryTemplate = "A Razor page, used to host a Blazor application",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER-CSLA",
				DefaultIsEnabled = false,
				Sequence = 1,
				Properties = new List<ArtefactTemplatePropertyDefinition>
				{
					new ArtefactTemplatePropertyDefinition
					{
						// Unlike every other Namespace parameter in this group, this one also sets
						// ParameterFriendlyName. Its default still comes from the ancestor's
						// Namespace property.
						ParameterName = "Namespace",
						ParameterFriendlyName = "Namespace",
						ParameterDescription = "The namespace for the generated class",
						DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
						EditorTypeCode = "TEXTBOX"
					}

				}
			};
		}
	}
}
