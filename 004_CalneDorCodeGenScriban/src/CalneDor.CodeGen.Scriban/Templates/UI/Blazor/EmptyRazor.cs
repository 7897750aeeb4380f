/*
 * Registers a Blazor component template that needs no data structure and always names its output
 * Empty.razor. It is filed under the Blazor category found in this namespace.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor
{
    internal class EmptyRazor : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-EMPTY_RAZOR";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // The output path joins the value the ancestor OutputFolder placeholder yields and the
            // artefact name with a backslash; if that value were Pages, the file would be
            // Pages\Empty.razor.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Blazor Component",
                ArtefactTemplateDescription = "An Empty Blazor Component",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.EmptyRazor.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Empty.razor",
                ArtefactSummaryTemplate = "A Blazor component, for UI interaction",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode
            };
        }
    }
}
