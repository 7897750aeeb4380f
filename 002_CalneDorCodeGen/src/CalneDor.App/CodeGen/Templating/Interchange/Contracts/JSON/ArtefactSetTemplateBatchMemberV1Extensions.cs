/*
 * Converts batch members between their V1 interchange shape and their definition shape, recursing
 * through nested Members. Each direction copies six scalar fields, renaming BatchMemberCode to
 * ArtefactSetTemplateBatchMemberCode on the way in and back on the way out. It then converts every
 * property override through the override extensions and every child member through a recursive
 * call, so one call converts the whole subtree below a member.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal static class ArtefactSetTemplateBatchMemberV1Extensions
    {
        /// <summary>
        /// Builds a fresh definition tree from an imported member; a null receiver, or a null
        /// PropertyOverrides or Members list, throws NullReferenceException.
        /// </summary>
        internal static ArtefactSetTemplateBatchMemberDefinition ToArtefactSetTemplateBatchMemberDefinition(this ArtefactSetTemplateBatchMemberV1 importedMember)
        {
            var batchMemberDefinition =
                new ArtefactSetTemplateBatchMemberDefinition()
                {
                    ArtefactSetTemplateBatchMemberCode = importedMember.BatchMemberCode,
                    CodeGenTemplateSourceCode = importedMember.CodeGenTemplateSourceCode,
                    ArtefactTemplateCode = importedMember.ArtefactTemplateCode,
                    ArtefactNameOverrideTemplate = importedMember.ArtefactNameOverrideTemplate,
                    EditDuringCreation = importedMember.EditDuringCreation,
                    Sequence = importedMember.Sequence
                };
            
            // Overrides are appended in source order to the definition's own list, which must
            // already exist because the code only calls Add on it.
            foreach (var importedPropertyOverride in importedMember.PropertyOverrides)
            {
                batchMemberDefinition.PropertyOverrides.Add(importedPropertyOverride.ToArtefactSetTemplateBatchMemberPropertyOverrideDefinition());
            }

            // Each child recurses into this same method, so a member with two children, each
            // holding one grandchild, makes three nested calls below the top one; recursion depth
            // equals nesting depth.
            foreach (var importedSubMember in importedMember.Members)
            {
                batchMemberDefinition.Members.Add(importedSubMember.ToArtefactSetTemplateBatchMemberDefinition());
            }

            return batchMemberDefinition;
        }

        /// <summary>
        /// Mirror of the import: scalars first, then overrides, then child members, each appended
        /// to the fresh V1 object's default lists.
        /// </summary>
        internal static ArtefactSetTemplateBatchMemberV1 FromArtefactSetTemplateBatchMemberDefinition(this ArtefactSetTemplateBatchMemberDefinition memberDefinition)
        {
            var batchMemberV1 = new ArtefactSetTemplateBatchMemberV1()
                                {
                                    BatchMemberCode = memberDefinition.ArtefactSetTemplateBatchMemberCode,
                                    CodeGenTemplateSourceCode = memberDefinition.CodeGenTemplateSourceCode,
                                    ArtefactTemplateCode = memberDefinition.ArtefactTemplateCode,
                                    ArtefactNameOverrideTemplate = memberDefinition.ArtefactNameOverrideTemplate,
                                    EditDuringCreation = memberDefinition.EditDuringCreation,
                                    Sequence = memberDefinition.Sequence
                                };

            foreach (var memberDefinitionPropertyOverride in memberDefinition.PropertyOverrides)
            {
                batchMemberV1.PropertyOverrides.Add(memberDefinitionPropertyOverride.FromArtefactSetTemplateBatchMemberPropertyOverrideDefinition());
            }

            // Recurses so nested definition members come out as nested V1 members in the same
            // order.
            foreach (var memberDefinitionMember in memberDefinition.Members)
            {
                batchMemberV1.Members.Add(memberDefinitionMember.FromArtefactSetTemplateBatchMemberDefinition());
            }

            return batchMemberV1;
        }
    }
}
