/*
 * Supplies the definition of the CSLA template category, nested under the category coded
 * BUILT_IN-SOLUTIONS with sequence 3.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core;
using CalneDor.CodeGen;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA
{
	internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// A public constant, so other code can name this category by code without repeating the
		/// string.
		/// </summary>
		public const string CategoryCode = "SOLUTIONS-CSLA";

		public ArtefactSetTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactSetTemplateCategoryDefinition()
			{
				ArtefactSetTemplateCategoryCode = CategoryCode,
				ArtefactSetTemplateCategoryName = "CSLA",
				ParentArtefactSetTemplateCategoryCode = "BUILT_IN-SOLUTIONS",
				Sequence = 3
			};
		}
	}
}
