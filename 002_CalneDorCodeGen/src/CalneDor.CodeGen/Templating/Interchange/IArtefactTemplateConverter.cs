/*
 * Internal two-way conversion between a type T and ArtefactTemplateDefinition.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;


namespace CalneDor.CodeGen.Templating.Interchange
{
    internal interface IArtefactTemplateConverter<T>
    {
        ArtefactTemplateDefinition ToArtefactTemplateDefinition(T artefactTemplate);
        T FromArtefactTemplateDefinition(ArtefactTemplateDefinition artefactTemplateDefinition);
    }
}
