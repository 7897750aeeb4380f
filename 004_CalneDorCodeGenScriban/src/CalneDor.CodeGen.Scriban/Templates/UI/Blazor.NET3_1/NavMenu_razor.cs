/*
 * Supplies the definition of the NavMenu.razor template in the ITEMS-UI-BLAZOR-NET3_1 category.
 * GetDefinition builds a new constant-valued object on each call and names the output
 * NavMenu.razor under the ancestor's OutputFolder.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1
{
	/// <summary>
	/// Template Source definition
	/// </summary>
	internal class NavMenuRazor
		: IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-BLAZOR-NAVMENU_RAZOR";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// Unlike LayoutRazor, this initializer leaves DefaultIsEnabled and Sequence unset, so
			// they keep whatever defaults ArtefactTemplateDefinition gives them.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "NavMenu.razor",
				ArtefactTemplateDescription = "A Blazor Nav Component, for Basic Navigation",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.NavMenu.razor.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "CSHARP",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "NavMenu.razor",
				ArtefactSummaryTemplate = "A Blazor NavMenu component, used for initial navigation prior to anything else being specified",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
				OutputEncodingCode = "UTF8",
				ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1"
			};
		}
	}
}
