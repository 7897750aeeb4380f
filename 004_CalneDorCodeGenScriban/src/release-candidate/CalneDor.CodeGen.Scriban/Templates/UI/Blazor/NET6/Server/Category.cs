/*
 * Declares the Server category, which sits under the parent code ITEMS-UI-BLAZOR-NET6 with
 * Sequence 2 and starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The server template definitions repeat this value as a literal string instead of using
        /// this constant, so changing one does not change the other.
        /// </summary>
        public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER";
        public ArtefactTemplateCategoryDefinition GetDefinition() => new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "Server",
            ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6",
            DefaultIsEnabled = false,
            Sequence = 2,
        };
    }
}
