/*
 * Defines the Program.cs template directly in the ITEMS-UI-BLAZOR-NET6-SERVER category, one level
 * above the CSLA sub-category. GetDefinition builds a new constant definition with one Namespace
 * parameter, disabled by default.
 */
using System.Collections.Generic;
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class Program
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-PROGRAM";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The artefact name Program plus the .cs suffix in the naming template gives
			// OutputFolder\Program.cs. Sequence 7 is the only number this category uses here, and
			// the class name Program is shared with the CSLA Startup definition in a child
			// namespace.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Program.cs",
				ArtefactTemplateDescription = "Program.cs, for Bootstrapping and Initialisation",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.Program.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "Program",
				ArtefactSummaryTemplate = "A C# class, used for bootstrapping a web app",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
				DefaultIsEnabled = false,
				Sequence = 7,
				Properties = new List<ArtefactTemplatePropertyDefinition>
				{
					new ArtefactTemplatePropertyDefinition
					{
						// The default namespace comes from the ancestor's Namespace property, in
						// the same placeholder form used in the output path.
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
