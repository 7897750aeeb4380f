/*
 * Defines the Blazor category under ITEMS_UI. EmptyRazor, ManagerComponent and the NET6 category
 * all point here.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// This code uses hyphens while its parent ITEMS_UI uses underscores, so each reference
        /// copies the exact text.
        /// </summary>
        public const string CategoryCode = "ITEMS-UI-BLAZOR";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Blazor",
                ParentArtefactTemplateCategoryCode = "ITEMS_UI",
                Sequence = 1
            };
        }
    }
}
