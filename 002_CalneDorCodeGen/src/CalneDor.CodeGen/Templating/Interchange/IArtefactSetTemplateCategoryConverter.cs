/*
 * Converts between some interchange type T and ArtefactSetTemplateCategoryDefinition in both
 * directions; it is visible only inside this assembly.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Templating.Interchange
{
    internal interface IArtefactSetTemplateCategoryConverter<T>
    {
        ArtefactSetTemplateCategoryDefinition ToArtefactSetTemplateCategoryDefinition(T artefactSetTemplateCategory);
        T FromArtefactSetTemplateCategoryDefinition(ArtefactSetTemplateCategoryDefinition artefactSetTemplateCategoryDefinition);
    }
}
