/*
 * Returns a fixed template definition for an empty Visual Studio solution file in the Solutions
 * category, with an output folder, a hidden name property and one built-in helper.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Solutions
{
	internal class EmptySolution : IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-SLN-EMPTY";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The output pattern ends in .sln, so with OutputFolder C:\src and artefact name App
			// it reads C:\src\App.sln; the file is written as UTF8BOM, unlike the UTF8 project
			// templates.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Empty solution",
				ArtefactTemplateDescription = "Empty Visual Studio solution",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Solutions.EmptySolution.txt",
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "SOLUTION",
				ArtefactNameTemplate = "",
				ArtefactSummaryTemplate = "A Visual Studio solution",
				OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.sln",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "BUILT_IN_SOLUTIONS",
				Properties =
					{
						new ArtefactTemplatePropertyDefinition
							{
								// OutputFolder has no default value, unlike SolutionArtefactName
								// below, which copies the artefact name and is hidden for
								// cascading to children.
								ParameterName = "OutputFolder",
								ParameterFriendlyName = "Output Folder",
								ParameterDescription = "The folder in which to create the solution",
								EditorTypeCode = "TEXTBOX"
							},
						new ArtefactTemplatePropertyDefinition
						{
							ParameterName = "SolutionArtefactName",
							ParameterFriendlyName = "Solution Artefact Name",
							ParameterDescription = "The name of this artefact, for cascading to children",
							DefaultValueTemplate = "{{generation:artefactName}}",
							EditorTypeCode = "NONE"
						}
					},
				Helpers =
					{
						new ArtefactTemplateHelperDefinition
							{
								// The helper is named only by these two string codes.
								CodeGenTemplateSourceCode = "BUILTIN",
								ArtefactTemplateHelperTypeCode = "BI-GuidUtilities"
							}
					}
			};
		}
	}
}
