/*
 * Copies a batch member's property override between its V1 interchange shape and its definition
 * shape, one field pair at a time. The two methods are mirror images, and both map PropertyName
 * and DefaultValueTemplate under the same names on each side.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using Csla;

    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal static class ArtefactSetTemplateBatchMemberPropertyOverrideV1Extensions
    {
        /// <summary>
        /// Returns a new definition and leaves the imported object untouched; a null receiver
        /// throws on the first property read.
        /// </summary>
        internal static ArtefactSetTemplateBatchMemberPropertyOverrideDefinition ToArtefactSetTemplateBatchMemberPropertyOverrideDefinition(
            this ArtefactSetTemplateBatchMemberPropertyOverrideV1 importedOverride)
        {
            return new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition()
                   {
                       PropertyName = importedOverride.PropertyName, DefaultValueTemplate = importedOverride.DefaultValueTemplate
                   };
        }

        /// <summary>
        /// A null string in the definition is copied as null, since the V1 type sets no default for
        /// either field.
        /// </summary>
        internal static ArtefactSetTemplateBatchMemberPropertyOverrideV1 FromArtefactSetTemplateBatchMemberPropertyOverrideDefinition(
            this ArtefactSetTemplateBatchMemberPropertyOverrideDefinition overrideDefinition)
        {
            return new ArtefactSetTemplateBatchMemberPropertyOverrideV1()
            {
                PropertyName = overrideDefinition.PropertyName, DefaultValueTemplate = overrideDefinition.DefaultValueTemplate
            };
        }
    }
}
