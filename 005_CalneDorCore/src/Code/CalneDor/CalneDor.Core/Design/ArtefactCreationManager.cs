/*
 * Creates and saves the artefacts described by batch creation operations, one at a time, in one
 * design version. The constructor flattens every batch's top-level operations into one queue, and
 * TryMoveNextAsync drives that queue. It saves the current artefact if asked, moves on, and builds
 * the next artefact from its template. It then applies the name template and property overrides
 * using the caller's tokens. Operations not marked for editing are saved and passed over
 * automatically. Each saved artefact's child operations join the end of the queue with that
 * artefact as their parent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
    public class ArtefactCreationManager
    {
        public enum SaveBehaviours : byte { Save, Skip }

        #region Constructors

        /// <summary>
        /// The batch's ParentArtefactId and DataStructureId are written onto the operation objects
        /// themselves, so the caller's instances are changed too.
        /// </summary>
        public ArtefactCreationManager(int designVersionId,
                                       IReadOnlyList<ArtefactBatchCreationOperation> batchCreationOperations,
                                       IReadOnlyDictionary<string, string> replacementTokens)
        {
            _designVersionId = designVersionId;
            _replacementTokens = replacementTokens;
            _creationOperations = new List<ArtefactCreationOperation>();
            foreach (ArtefactBatchCreationOperation batchCreationOperation in batchCreationOperations)
            {
                foreach (ArtefactCreationOperation operation in batchCreationOperation.CreationOperations)
                {
                    operation.ParentArtefactId = batchCreationOperation.ParentArtefactId;
                    operation.DataStructureId = batchCreationOperation.DataStructureId;
                    _creationOperations.Add(operation);
                }
            }
            // -1 means nothing is current: CurrentArtefact is null, and the first save request
            // finds nothing to complete.
            _operationIndex = -1;
        }

        #endregion

        #region Properties

        public ArtefactEdit CurrentArtefact
        {
            get
            {
                ArtefactCreationOperation currentOperation = GetCurrentOperation();
                return currentOperation == null ? null : currentOperation.Artefact;
            }
        }

        #endregion

        #region Methods

        private async Task<ArtefactCreationOperation> InitialiseCreationOperationAsync()
        {
            ArtefactCreationOperation currentOperation = GetCurrentOperation();
            if (currentOperation == null)
            {
                return null;
            }
            currentOperation.Artefact = await ArtefactEdit.NewArtefactAsync(_designVersionId,
                                                                            currentOperation.ArtefactTemplateId,
                                                                            currentOperation.ParentArtefactId,
                                                                            currentOperation.DataStructureId);
            OverrideArtefactName(currentOperation);
            OverrideArtefactProperties(currentOperation);
            return currentOperation;
        }

        private void OverrideArtefactName(ArtefactCreationOperation currentOperation)
        {
            // A blank or whitespace-only name template keeps whatever name the new artefact was
            // given.
            if (string.IsNullOrWhiteSpace(currentOperation.ArtefactNameTemplate))
            {
                return;
            }
            string artefactName = BuildArtefactName(currentOperation);
            currentOperation.Artefact.ArtefactName = artefactName;
        }

        private void OverrideArtefactProperties(ArtefactCreationOperation currentOperation)
        {
            foreach (ArtefactPropertyOverrideOperation overrideOperation in currentOperation.PropertyOverrideOperations)
            {
                // An override naming a property the artefact lacks is ignored. Names match without
                // regard to case, and the first matching property wins.
                ArtefactPropertyEdit artefactPropertyEdit = currentOperation.Artefact.ArtefactProperties.FirstOrDefault(p => p.ArtefactPropertyName.Equals(overrideOperation.PropertyName, System.StringComparison.InvariantCultureIgnoreCase));
                if (artefactPropertyEdit != null)
                {
                    string defaultValue = BuildPropertyDefaultValueTemplate(currentOperation, overrideOperation);
                    artefactPropertyEdit.ArtefactPropertyValue = defaultValue;
                }
            }
        }

        private string BuildArtefactName(ArtefactCreationOperation currentOperation)
        {
            var tokensToReplace = new Dictionary<string, string>();
            // The artefact's own data structure name is added first, so a caller token keyed
            // dataStructureName makes Dictionary.Add throw. The same holds in
            // BuildPropertyDefaultValueTemplate.
            tokensToReplace.Add("dataStructureName", currentOperation.Artefact.DataStructureName);
            foreach (var kvp in _replacementTokens)
            {
                tokensToReplace.Add(kvp.Key, kvp.Value);
            }
            return Tokeniser.Replace(currentOperation.ArtefactNameTemplate, tokensToReplace);
        }

        private string BuildPropertyDefaultValueTemplate(ArtefactCreationOperation currentOperation, ArtefactPropertyOverrideOperation overrideOperation)
        {
            var tokensToReplace = new Dictionary<string, string>();
            tokensToReplace.Add("dataStructureName", currentOperation.Artefact.DataStructureName);
            foreach (var kvp in _replacementTokens)
            {
                tokensToReplace.Add(kvp.Key, kvp.Value);
            }
            return Tokeniser.Replace(overrideOperation.DefaultValueTemplate, tokensToReplace);
        }

        /// <summary>
        /// Returns true when the queue stops on an artefact awaiting user edits, which
        /// CurrentArtefact exposes, and false once the queue is exhausted. Skip leaves the current
        /// artefact unsaved, and its children are never queued. Example: with the queue [X
        /// editable, Y not editable with child Z], the first call stops on X and returns true. The
        /// next Save call saves X, initialises Y, and recurses because Y is not editable. That
        /// recursion saves Y, appends Z with Y's new id as its parent, and stops on Z if Z is
        /// editable.
        /// </summary>
        public async Task<bool> TryMoveNextAsync(SaveBehaviours saveBehaviour)
        {
            if (saveBehaviour == SaveBehaviours.Save)
            {
                await CompleteCurrentOperationAsync();
            }
            saveBehaviour = SaveBehaviours.Save;

            ++_operationIndex;
            if (_operationIndex >= _creationOperations.Count)
            {
                return false;
            }
            ArtefactCreationOperation operation = await InitialiseCreationOperationAsync();
            // The recursion passes Save, so the non-editable artefact just initialised is saved
            // before the queue moves on.
            if (!operation.EditDuringCreation)
            {
                return await TryMoveNextAsync(SaveBehaviours.Save);
            }
            return true;
        }

        private ArtefactCreationOperation GetCurrentOperation()
        {
            if (_operationIndex < 0)
            {
                return null;
            }
            return _creationOperations[_operationIndex];
        }

        private async Task CompleteCurrentOperationAsync()
        {
            ArtefactCreationOperation currentOperation = GetCurrentOperation();
            if (currentOperation == null)
            {
                return;
            }
            // The object returned by SaveAsync replaces the held artefact before hoisting, so the
            // children read their parent id from it.
            currentOperation.Artefact = await currentOperation.Artefact.SaveAsync();
            HoistChildOperations(currentOperation);
        }

        private void HoistChildOperations(ArtefactCreationOperation currentOperation)
        {
            foreach (ArtefactCreationOperation childOperation in currentOperation.ChildCreationOperations)
            {
                // Children take the parent's data structure. Appending them to the end means they
                // run after every operation already queued.
                childOperation.ParentArtefactId = currentOperation.Artefact.ArtefactId;
                childOperation.DataStructureId = currentOperation.DataStructureId;
                _creationOperations.Add(childOperation);
            }           
        }

        #endregion

        #region Fields

        private readonly int _designVersionId;
        private readonly IReadOnlyDictionary<string, string> _replacementTokens;
        private readonly IList<ArtefactCreationOperation> _creationOperations;
        private int _operationIndex;

        #endregion
    }
}
