/*
 * Supplies the "v5.5" category entry as a child of the CSLA category. The link is the literal
 * parent code "PROJECTS-CSHARP-CSLA", which must match that class's CategoryCode. Its Sequence is
 * 1, against 2 for the v6.0 sibling.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.CSharp.CSLA.v5_5
{
    [DefinesArtefactSetTemplateCategory]
    internal class Category:IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "PROJECTS-CSHARP-CSLA-v5_5";
        public ArtefactSetTemplateCategoryDefinition GetDefinition() {
            return new ArtefactSetTemplateCategoryDefinition()
            {
                ArtefactSetTemplateCategoryCode = CategoryCode
                ,ArtefactSetTemplateCategoryName = "v5.5"
                ,ParentArtefactSetTemplateCategoryCode = "PROJECTS-CSHARP-CSLA"
                ,Sequence = 1
            };
        }
    }
}
