/*
 * Adds the CSLA category beneath ITEMS-UI-BLAZOR-NET6-SERVER, disabled by default at Sequence 1.
 * HostCshtml, ImportsRazor and Program in the Server.CSLA namespace refer to it through the same
 * literal code.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.CSLA
{
	/// <summary>
	/// Template Category
	/// </summary>
	internal class Category
		: IArtefactTemplateCategoryDefinitionFactory
	{
		public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER-CSLA";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "CSLA",
				ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
				DefaultIsEnabled = false,
				Sequence = 1
			};
		}
	}
}
