/*
 * Supplies one ArtefactTemplateDefinition whenever GetDefinition is called.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public interface IArtefactTemplateDefinitionFactory
    {
        ArtefactTemplateDefinition GetDefinition();
    }
}
