/*
 * Walks a copied list of batch creation operations one at a time. TryMoveNext advances a cursor
 * that starts before the first item, and CurrentBatchCreationOperation reads the item under it.
 * The manager only tracks position and never changes the operations.
 */
using System.Collections.Generic;

namespace CalneDor.Core.Design
{
    public class ArtefactBatchCreationManager
    {
        #region Constructors

        public ArtefactBatchCreationManager(IList<ArtefactBatchCreationOperation> batchCreationOperations)
        {
            _creationOperations = new List<ArtefactBatchCreationOperation>(batchCreationOperations);
            // -1 means no batch is current yet, so the first TryMoveNext lands on index 0.
            _operationIndex = -1;
        }

        #endregion

        #region Properties

        public ArtefactBatchCreationOperation CurrentBatchCreationOperation
        {
            get
            {
                ArtefactBatchCreationOperation currentOperation = GetCurrentOperation();
                return currentOperation == null ? null : currentOperation;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The index grows even past the end. Read the current batch only after a call that
        /// returned true, because an index at or beyond Count makes the list indexer throw.
        /// </summary>
        public bool TryMoveNext()
        {
            ++_operationIndex;
            if (_operationIndex >= _creationOperations.Count)
            {
                return false;
            }
            return true;
        }

        public IReadOnlyList<ArtefactBatchCreationOperation> GetArtefactBatchCreationOperations()
        {
            return _creationOperations;
        }

        private ArtefactBatchCreationOperation GetCurrentOperation()
        {
            if (_operationIndex < 0)
            {
                return null;
            }
            return _creationOperations[_operationIndex];
        }

        #endregion

        #region Fields

        private readonly List<ArtefactBatchCreationOperation> _creationOperations;
        private int _operationIndex;

        #endregion
    }
}
