/*
 * Supplies the .NET 6 template category beneath the Blazor category, whose code PROJECTS_UI_BLAZOR
 * it names as parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET6
{
	class Category : IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// Named as parent by the CSLA category and as category by the plain .NET 6 Blazor Server
		/// template.
		/// </summary>
		public const string CategoryCode = "PROJECTS-BLAZOR-NET6";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = ".NET 6",
				ParentArtefactTemplateCategoryCode = "PROJECTS_UI_BLAZOR",
				Sequence = 2
			};
		}
	}
}
