using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA
{
    /// <summary>
    /// The CSLA Category for templates for Blazor and CSLA
    /// </summary>
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-UI-BLAZOR-NET3_1-CSLA";

        /// <summary>
        /// Gets the Artefact Template Category Definition
        /// </summary>
        /// <returns></returns>
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition()
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "CSLA",
                ParentArtefactTemplateCategoryCode = UI.Blazor.NET3_1.Category.CategoryCode,
                Sequence = 1
            };
        }
    }
}
