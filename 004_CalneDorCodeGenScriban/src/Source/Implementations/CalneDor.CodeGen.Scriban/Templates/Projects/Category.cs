/*
 * Supplies the definition of the Projects template category, which sits under the category coded
 * BUILT_IN.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects
{
	internal class Category : IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// Projects/UI Category names this exact string as its parent code.
		/// </summary>
		public const string CategoryCode = "BUILT_IN_PROJECTS";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "Projects",
				ParentArtefactTemplateCategoryCode = "BUILT_IN",
				Sequence = 2
			};
		}
	}
}
