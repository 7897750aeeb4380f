/*
 * Adds the Host category one level below WASM, itself below ITEMS-UI-BLAZOR-NET3_1, disabled by
 * default at Sequence 2. ErrorCshtml and LaunchSettingsJson point to it through a literal copy of
 * CategoryCode.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Host
{
	/// <summary>
	/// Template Category
	/// </summary>
	internal class Category
		: IArtefactTemplateCategoryDefinitionFactory
	{
		public const string CategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM-HOST";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "Host",
				ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-WASM",
				DefaultIsEnabled = false,
				Sequence = 2
			};
		}
	}
}
