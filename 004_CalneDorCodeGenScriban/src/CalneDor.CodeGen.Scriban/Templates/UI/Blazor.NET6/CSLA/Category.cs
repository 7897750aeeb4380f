/*
 * Adds the CSLA category under ITEMS-UI-BLAZOR-NET6 at Sequence 1. It sets no DefaultIsEnabled,
 * unlike the NET6 Server CSLA category, and EditComponent, ListComponent and
 * FakeClaimsPrincipalSubsystem refer to its code by literal.
 */
using global::CalneDor.CodeGen.Contracts.TemplateSources;
using global::CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.CSLA
{
	/// <summary>
	/// Template Category
	/// </summary>
	internal class Category
		: IArtefactTemplateCategoryDefinitionFactory
	{
		public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6-CSLA";

		public ArtefactTemplateCategoryDefinition GetDefinition()
		{
			return new ArtefactTemplateCategoryDefinition
			{
				ArtefactTemplateCategoryCode = CategoryCode,
				ArtefactTemplateCategoryName = "CSLA",
				ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6",
				Sequence = 1
			};
		}
	}
}
