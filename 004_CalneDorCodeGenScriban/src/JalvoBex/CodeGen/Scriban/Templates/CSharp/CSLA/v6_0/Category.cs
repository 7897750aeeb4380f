/*
 * Supplies the v6.0 category beneath ITEMS-CSHARP-CSLA. The Command and EditableChild templates
 * point to it by its code string.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-CSHARP-CSLA-v6_0";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // The display name is v6.0, while the code uses an underscore. Sequence 2 applies
            // among children of the CSLA parent.
            return new ArtefactTemplateCategoryDefinition()
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v6.0",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA",
                Sequence = 2
            };
        }
    }
}
