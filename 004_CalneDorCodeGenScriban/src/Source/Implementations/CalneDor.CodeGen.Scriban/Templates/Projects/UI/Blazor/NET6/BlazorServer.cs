/*
 * Returns a fixed template definition for generating a .NET 6 Blazor Server project file, filed
 * under the .NET 6 Blazor category and taking two user-set properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET6
{
	class BlazorServer : IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-PROJ-BLAZOR-SERVER-NET6";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The output name joins the OutputFolder property with the artefact name: with
			// OutputFolder C:\src and the default artefact name Blazor it reads
			// C:\src\Blazor.csproj. The template path is this class's namespace, then the class
			// name, then .txt.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Blazor Server (.NET 6)",
				ArtefactTemplateDescription = "Blazor Server (.NET 6)",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET6.BlazorServer.txt",
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "PROJECT",
				ArtefactNameTemplate = "Blazor",
				ArtefactSummaryTemplate = "A Blazor Server website using .NET 6",
				OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "PROJECTS-BLAZOR-NET6",
				Properties =
					{
						new ArtefactTemplatePropertyDefinition
						{
							// Namespace defaults to the artefact name unless the user edits it in
							// its textbox.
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
						}
					}
			};
		}
	}
}
