/*
 * Defines a Startup class template for the NET6 Server CSLA category. GetDefinition returns a new
 * constant definition with one Namespace parameter whose artefact name Startup becomes
 * OutputFolder\Startup.cs, encoded in UTF8BOM and disabled by default.
 */
using System.Collections.Generic;
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.CSLA
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class Program
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-CSLA-PROGRAM";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The source path ends in Program.txt, while the displayed name and the artefact name
			// say Startup. Sequence 4 comes after _Imports.razor's 3 in the same category, and the
			// naming template adds the .cs suffix itself.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Startup.cs",
				ArtefactTemplateDescription = "Startup.cs, for Initialisation And Startup Management",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.CSLA.Program.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "Startup",
				ArtefactSummaryTemplate = "A C# class, used for initialisation of a web app",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER-CSLA",
				DefaultIsEnabled = false,
				Sequence = 4,
				Properties = new List<ArtefactTemplatePropertyDefinition>
				{
					new ArtefactTemplatePropertyDefinition
					{
						// The namespace defaults to the ancestor's Namespace property through the
						// placeholder, and no ParameterFriendlyName is set.
						ParameterName = "Namespace",
						ParameterDescription = "The namespace of the class",
						DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
						EditorTypeCode = "TEXTBOX"
					}
				}
			};
		}
	}
}
