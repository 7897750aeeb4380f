/*
 * Int-backed tree node kinds. ArtefactTemplate and TemplateSet both equal Template (1), so only
 * Category (0) and TemplateBatch (2) are distinct from it.
 */
namespace CalneDor.Core.Templating
{
    public enum TemplateTreeNodeTypes
    {
        Category = 0,

        Template = 1,

        ArtefactTemplate = Template,
        TemplateSet = Template,
        TemplateBatch = 2
    }
}
