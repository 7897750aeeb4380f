/*
 * Returns a fixed template definition for a .NET 6 Blazor Server project that uses CSLA, filed
 * under the CSLA category; it differs from the plain .NET 6 Blazor Server template in its code,
 * path, summary, category and an extra hidden property.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET6.CSLA
{
	class BlazorServer : IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET6-CSLA-BLAZOR_SERVER";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The .csproj file name comes from the OutputFolder property and the artefact name,
			// which defaults to Blazor; this definition shares ArtefactTemplateName and
			// description with the plain .NET 6 one, so the code, path and category tell them
			// apart.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Blazor Server (.NET 6)",
				ArtefactTemplateDescription = "Blazor Server (.NET 6)",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET6.CSLA.BlazorServer.txt",
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "PROJECT",
				ArtefactNameTemplate = "Blazor",
				ArtefactSummaryTemplate = "A Blazor Server website using .NET 6 and CSLA",
				OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "PROJECTS-BLAZOR-NET6-CSLA",
				Properties =
					{
						new ArtefactTemplatePropertyDefinition
						{
							// ProjectArtefactName copies the artefact name and has editor type
							// NONE; its description marks it as a value passed down to child
							// artefacts.
							ParameterName = "Namespace",
							ParameterFriendlyName = "Namespace",
							ParameterDescription = "The default namespace for project items",
							DefaultValueTemplate = "{{generation:artefactName}}",
							EditorTypeCode = "TEXTBOX"
						},
						new ArtefactTemplatePropertyDefinition
						{
							ParameterName = "OutputFolder",
							ParameterFriendlyName = "Output Folder",
							ParameterDescription = "The folder in which to create the project",
							EditorTypeCode = "TEXTBOX"
						},
						new ArtefactTemplatePropertyDefinition
						{
							ParameterName = "ProjectArtefactName",
							ParameterFriendlyName = "Project Artefact Name",
							ParameterDescription = "The name of the project, for cascading to children",
							DefaultValueTemplate = "{{generation:artefactName}}",
							EditorTypeCode = "NONE"
						}
					}
			};
		}
	}
}
