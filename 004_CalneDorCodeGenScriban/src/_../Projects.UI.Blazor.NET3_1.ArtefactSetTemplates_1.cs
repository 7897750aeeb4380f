/*
 * Defines the ".NET Core 3.1" template category. It sits under the parent category code
 * PROJECTS-UI-BLAZOR with sequence 1 and is exposed through the category-definition factory
 * interface.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI.Blazor.NET3_1
{
	internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
	{
		public const string CategoryCode = "PROJECTS-UI-BLAZOR-NET3_1";

		public ArtefactSetTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactSetTemplateCategoryDefinition
			{
				ArtefactSetTemplateCategoryCode = CategoryCode,
				ArtefactSetTemplateCategoryName = ".NET Core 3.1",
				ParentArtefactSetTemplateCategoryCode = "PROJECTS-UI-BLAZOR",
				Sequence = 1
			};
		}
	}
}
