/*
 * Supplies the "CSLA" category under parent PROJECTS-UI-BLAZOR-NET6. Its CategoryCode holds the
 * same value that the Blazor Server set template in this namespace names as its category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI.Blazor.NET6.CSLA
{
	internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
	{
		public const string CategoryCode = "PROJECTS-UI-BLAZOR-NET6-CSLA";

		public ArtefactSetTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactSetTemplateCategoryDefinition
			{
				ArtefactSetTemplateCategoryCode = CategoryCode,
				ArtefactSetTemplateCategoryName = "CSLA",
				ParentArtefactSetTemplateCategoryCode = "PROJECTS-UI-BLAZOR-NET6",
				Sequence = 1
			};
		}
	}
}
