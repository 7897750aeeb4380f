/*
 * Supplies the "CSLA" category for Blazor NET3_1 UI projects under the "PROJECTS-UI-BLAZOR-NET3_1"
 * parent. Its CategoryCode constant is what BlazorServer in this namespace resolves as
 * Category.CategoryCode, separate from the C# CSLA category that shares the class name.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI.Blazor.NET3_1.CSLA
{
    [DefinesArtefactSetTemplateCategory]
    internal class Category:IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "PROJECTS-UI-BLAZOR-NET3_1-CSLA";
        public ArtefactSetTemplateCategoryDefinition GetDefinition() {
            return new ArtefactSetTemplateCategoryDefinition()
            {
                ArtefactSetTemplateCategoryCode = CategoryCode
                ,ArtefactSetTemplateCategoryName = "CSLA"
                ,ParentArtefactSetTemplateCategoryCode = "PROJECTS-UI-BLAZOR-NET3_1"
                ,Sequence = 1
            };
        }
    }
}
