/*
 * Turns a stored artefact set template into creation operations that ArtefactCreationManager can
 * run. It loads the template by id and makes one batch operation per template batch, in the
 * template's order. Each batch member is converted recursively, so nested members become child
 * operations, and each member's property overrides are copied alongside it. Nothing is created or
 * saved here; the result is a plain tree of descriptions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Core.Templating;

namespace CalneDor.Core.Design
{
    public class ArtefactBatchCreationOperationFactory
    {
        public async Task<IList<ArtefactBatchCreationOperation>> BuildArtefactCreationOperationsAsync(int artefactSetTemplateId)
        {
            ArtefactSetTemplateEdit artefactSetTemplateEdit = await ArtefactSetTemplateEdit.GetArtefactSetTemplateEditAsync(artefactSetTemplateId);
            IList<ArtefactBatchCreationOperation> operations = new List<ArtefactBatchCreationOperation>();
            foreach (ArtefactSetTemplateBatchEdit artefactSetTemplateBatchEdit in artefactSetTemplateEdit.Batches)
            {
                var batchCreateOperation = CreateBatchOperation(artefactSetTemplateBatchEdit);
                operations.Add(batchCreateOperation);
            }
            return operations;
        }

        private ArtefactBatchCreationOperation CreateBatchOperation(ArtefactSetTemplateBatchEdit batchEdit)
        {
            // ParentArtefactId and DataStructureId are left at 0 here. ArtefactCreationManager
            // copies whatever values the batch holds when it runs onto each of the batch's
            // top-level operations.
            var batchCreateOperation = new ArtefactBatchCreationOperation
            {
                BatchName = batchEdit.ArtefactSetTemplateBatchName,
                BatchDescription = batchEdit.ArtefactSetTemplateBatchDescription,
                RequiresDataStructure = batchEdit.RequiresDataStructure,
                RequiresParent = batchEdit.RequiresParent
            };
            foreach (var batchMemberEdit in batchEdit.BatchMembers)
            {
                var operation = CreateOperation(batchMemberEdit);
                batchCreateOperation.CreationOperations.Add(operation);
            }
            return batchCreateOperation;
        }

        /// <summary>
        /// Recursion follows BatchMembers to any depth. A member with no children yields an empty
        /// ChildCreationOperations list. ArtefactCreationManager appends these children to its
        /// queue only after the parent is saved.
        /// </summary>
        private ArtefactCreationOperation CreateOperation(ArtefactSetTemplateBatchMemberEdit batchMemberEdit)
        {
            var operation = new ArtefactCreationOperation
            {
                ArtefactTemplateId = batchMemberEdit.ArtefactTemplateId,
                ArtefactNameTemplate = batchMemberEdit.ArtefactNameTemplate,
                EditDuringCreation = batchMemberEdit.EditDuringCreation
            };
            CreatePropertyOverrides(batchMemberEdit, operation);
            foreach (var childBatchMemberEdit in batchMemberEdit.BatchMembers)
            {
                var childOperation = CreateOperation(childBatchMemberEdit);
                operation.ChildCreationOperations.Add(childOperation);
            }
            return operation;
        }

        /// <summary>
        /// Property names are copied as written. They are matched against the artefact's properties
        /// later, without regard to case, in ArtefactCreationManager.
        /// </summary>
        private void CreatePropertyOverrides(ArtefactSetTemplateBatchMemberEdit batchMemberEdit, ArtefactCreationOperation operation)
        {
            foreach (ArtefactSetTemplateBatchMemberPropertyOverrideEdit propertyOverrideEdit in batchMemberEdit.PropertyOverrides)
            {
                var propertyOverrideOperation = new ArtefactPropertyOverrideOperation
                {
                    PropertyName = propertyOverrideEdit.PropertyName,
                    DefaultValueTemplate = propertyOverrideEdit.DefaultValueTemplate
                };
                operation.PropertyOverrideOperations.Add(propertyOverrideOperation);
            }
        }
    }
}
