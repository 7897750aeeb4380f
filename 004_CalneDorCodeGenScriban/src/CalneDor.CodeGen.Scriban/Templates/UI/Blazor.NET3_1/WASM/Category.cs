/*
 * Adds the WASM category beneath ITEMS-UI-BLAZOR-NET3_1, disabled by default and given Sequence 3.
 * Its code is the parent of the Host category and the category of AppRazor, ImportsRazor and
 * IndexHTML.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM
{
	/// <summary>
	/// Template Category
	/// </summary>
	internal class Category
		: IArtefactTemplateCategoryDefinitionFactory
	{
		public const string CategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "WASM",
				ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1",
				DefaultIsEnabled = false,
				Sequence = 3
			};
		}
	}
}
