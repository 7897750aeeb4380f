/*
 * Registers the ".NET Core 3.1" category under the ITEMS-UI-BLAZOR parent. GetDefinition builds a
 * new definition from constants on every call, and the factory keeps no state.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1
{
	/// <summary>
	/// Template Category
	/// </summary>
	internal class Category
		: IArtefactTemplateCategoryDefinitionFactory
	{
		/// <summary>
		/// Templates such as LayoutRazor repeat this code as a literal, so renaming it means
		/// editing them too.
		/// </summary>
		public const string CategoryCode = "ITEMS-UI-BLAZOR-NET3_1";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = ".NET Core 3.1",
				ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR",
				Sequence = 1
			};
		}
	}
}
