/*
 * Supplies the Blazor template category, nested under the category whose code is PROJECTS-UI.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor
{
	internal class Category : IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// Written with underscores; the .NET 6 Blazor category repeats this exact string as its
		/// parent.
		/// </summary>
		public const string CategoryCode = "PROJECTS_UI_BLAZOR";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "Blazor",
				ParentArtefactTemplateCategoryCode = "PROJECTS-UI",
				Sequence = 2
			};
		}
	}
}
