/*
 * Supplies the UI template category under Projects, naming the Projects category code
 * BUILT_IN_PROJECTS as its parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI
{
	internal class Category : IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// Written with hyphens; the Blazor category uses this exact string as its parent.
		/// </summary>
		public const string CategoryCode = "PROJECTS-UI";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "UI",
				ParentArtefactTemplateCategoryCode = "BUILT_IN_PROJECTS",
				Sequence = 2
			};
		}
	}
}
