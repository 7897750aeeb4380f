/*
 * Supplies the Security template category beneath the category coded ITEMS-T_SQL, with Sequence 1.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL.Security
{
	internal class Category : IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// DatabaseRole files itself under this code, repeated there as a literal string.
		/// </summary>
		public const string CategoryCode = "ITEMS-T_SQL-SECURITY";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "Security",
				ParentArtefactTemplateCategoryCode = "ITEMS-T_SQL",
				Sequence = 1
			};
		}
	}
}
