/*
 * Supplies the "CSLA" category entry under the "PROJECTS-CSHARP" parent code. Its CategoryCode
 * constant is the parent value that the v5_5 and v6_0 category classes repeat as a literal, so
 * changing it means changing those literals too.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.CSharp.CSLA
{
    [DefinesArtefactSetTemplateCategory]
    internal class Category:IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "PROJECTS-CSHARP-CSLA";
        public ArtefactSetTemplateCategoryDefinition GetDefinition() {
            return new ArtefactSetTemplateCategoryDefinition()
            {
                ArtefactSetTemplateCategoryCode = CategoryCode
                ,ArtefactSetTemplateCategoryName = "CSLA"
                ,ParentArtefactSetTemplateCategoryCode = "PROJECTS-CSHARP"
                ,Sequence = 1
            };
        }
    }
}
