/*
 * Supplies the definition of the CSLA v5.5 C# template category, placed under parent category code
 * ITEMS-CSHARP-CSLA at sequence 1.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v5_5
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// EditableChild and EditableChildList repeat this code as a literal category code, so both
        /// must change with it.
        /// </summary>
        public const string CategoryCode = "ITEMS-CSHARP-CSLA-v5_5";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition()
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v5.5",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA",
                Sequence = 1
            };
        }
    }
}
