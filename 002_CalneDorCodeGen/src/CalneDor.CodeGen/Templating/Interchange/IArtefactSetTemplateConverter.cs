/*
 * Internal two-way mapping between a type T and ArtefactSetTemplateDefinition, one method per
 * direction.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Templating.Interchange
{
    internal interface IArtefactSetTemplateConverter<T>
    {
        ArtefactSetTemplateDefinition ToArtefactSetTemplateDefinition(T artefactSetTemplate);
        T FromArtefactSetTemplateDefinition(ArtefactSetTemplateDefinition artefactSetTemplateDefinition);
    }
}
