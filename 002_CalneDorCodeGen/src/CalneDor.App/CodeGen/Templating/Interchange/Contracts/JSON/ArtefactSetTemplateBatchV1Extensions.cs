/*
 * Converts a batch between its V1 interchange shape and its definition shape. Each direction
 * renames the three text fields by adding or dropping the ArtefactSetTemplateBatch prefix, copies
 * the two flags and Sequence, and then hands every member to the member extensions, which recurse
 * through nested members. The set template converter drives these methods once per batch.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal static class ArtefactSetTemplateBatchV1Extensions
    {
        /// <summary>
        /// The definition's Members list must already exist, because members are only added to it.
        /// </summary>
        internal static ArtefactSetTemplateBatchDefinition ToArtefactSetTemplateBatchDefinition(this ArtefactSetTemplateBatchV1 importedBatch)
        {
            var batchDefinition = new ArtefactSetTemplateBatchDefinition()
                                  {
                                      ArtefactSetTemplateBatchCode = importedBatch.BatchCode,
                                      ArtefactSetTemplateBatchName = importedBatch.BatchName,
                                      ArtefactSetTemplateBatchDescription = importedBatch.BatchDescription,
                                      RequiresParent = importedBatch.RequiresParent,
                                      RequiresDataStructure = importedBatch.RequiresDataStructure,
                                      Sequence = importedBatch.Sequence
                                  };

            // Members keep their source order; Sequence is copied as a value and not used to sort.
            foreach (var importedMember in importedBatch.Members)
            {
                batchDefinition.Members.Add(importedMember.ToArtefactSetTemplateBatchMemberDefinition());
            }

            return batchDefinition;
        }

        /// <summary>
        /// Mirror of the import, building a new V1 batch with its own member list.
        /// </summary>
        internal static ArtefactSetTemplateBatchV1 FromArtefactSetTemplateBatchDefinition(this ArtefactSetTemplateBatchDefinition batchDefinition)
        {
            var batchV1 = new ArtefactSetTemplateBatchV1()
                          {
                              BatchCode = batchDefinition.ArtefactSetTemplateBatchCode,
                              BatchName = batchDefinition.ArtefactSetTemplateBatchName,
                              BatchDescription = batchDefinition.ArtefactSetTemplateBatchDescription,
                              RequiresParent = batchDefinition.RequiresParent,
                              RequiresDataStructure = batchDefinition.RequiresDataStructure,
                              Sequence = batchDefinition.Sequence
                          };

            // Each member conversion brings its whole nested subtree with it.
            foreach (var memberDefinition in batchDefinition.Members)
            {
                batchV1.Members.Add(memberDefinition.FromArtefactSetTemplateBatchMemberDefinition());
            }

            return batchV1;
        }
    }
}
