/*
 * Supplies the Solutions template category under BUILT_IN with Sequence 4, against Sequence 2 for
 * Projects.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Solutions
{
	internal class Category : IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// EmptySolution files itself under this code, written there as a literal string.
		/// </summary>
		public const string CategoryCode = "BUILT_IN_SOLUTIONS";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "Solutions",
				ParentArtefactTemplateCategoryCode = "BUILT_IN",
				Sequence = 4
			};
		}
	}
}
