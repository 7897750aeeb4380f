/*
 * Supplies the CSLA template category beneath the .NET 6 Blazor category, with Sequence 1.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET6.CSLA
{
	class Category : IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// The three CSLA Blazor project templates name this exact code as their category.
		/// </summary>
		public const string CategoryCode = "PROJECTS-BLAZOR-NET6-CSLA";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "CSLA",
				ParentArtefactTemplateCategoryCode = "PROJECTS-BLAZOR-NET6",
				Sequence = 1
			};
		}
	}
}
