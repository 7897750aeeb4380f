/*
 * Converts an interchange type T to and from ArtefactTemplateCategoryDefinition; it is internal to
 * this assembly.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Templating.Interchange
{
    internal interface IArtefactTemplateCategoryConverter<T>
    {
        ArtefactTemplateCategoryDefinition ToArtefactTemplateCategoryDefinition(T artefactTemplateCategory);
        T FromArtefactTemplateCategoryDefinition(ArtefactTemplateCategoryDefinition artefactTemplateCategoryDefinition);
    }
}
