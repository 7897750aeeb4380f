/*
 * Supplies the "v6.0" category entry under the same CSLA parent code as v5.5, with Sequence 2. Its
 * CategoryCode constant is what ClassLibrary and DataAccessLibrary in this namespace resolve when
 * they write Category.CategoryCode.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.CSharp.CSLA.v6_0
{
    [DefinesArtefactSetTemplateCategory]
    internal class Category:IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "PROJECTS-CSHARP-CSLA-v6_0";
        public ArtefactSetTemplateCategoryDefinition GetDefinition() {
            return new ArtefactSetTemplateCategoryDefinition()
            {
                ArtefactSetTemplateCategoryCode = CategoryCode
                ,ArtefactSetTemplateCategoryName = "v6.0"
                ,ParentArtefactSetTemplateCategoryCode = "PROJECTS-CSHARP-CSLA"
                ,Sequence = 2
            };
        }
    }
}
