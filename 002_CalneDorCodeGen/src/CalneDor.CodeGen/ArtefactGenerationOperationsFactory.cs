/*
 * Turns a design version's artefact tree into an ordered list of generation operations. The tree
 * is walked depth-first, visiting each node before its children. Each node passes its resolved
 * property values down to its descendants, where a non-empty child value overrides an inherited
 * one. After the walk, every operation is given the design version's coding standard id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Core;
using CalneDor.Core.CodeGen;
using CalneDor.Core.Design;

namespace CalneDor.CodeGen
{
    public class ArtefactGenerationOperationsFactory : IArtefactGenerationOperationsFactory
    {
        private readonly IArtefactGenerationOperationFactory _artefactGenerationOperationFactory;

        public ArtefactGenerationOperationsFactory(IArtefactGenerationOperationFactory artefactGenerationOperationFactory)
        {
            _artefactGenerationOperationFactory = artefactGenerationOperationFactory;
        }

        public async Task<IReadOnlyList<ArtefactGenerationOperation>> CreateArtefactGenerationOperationsAsync(int designVersionId)
        {
            var artefactTree = await ArtefactTree.GetArtefactTreeAsync(designVersionId);

            List<ArtefactGenerationOperation> operations = new List<ArtefactGenerationOperation>();

            // The root level starts with no inherited properties.
            await AppendArtefactGenerationOperations(operations, artefactTree, new Dictionary<string, string>());

            await AssignCodingStandardIdAsync(operations, designVersionId);

            return operations;
        }

        private async Task AppendArtefactGenerationOperations(IList<ArtefactGenerationOperation> operations, IArtefactTreeNodes artefactNodes, IReadOnlyDictionary<string, string> ancestorProperties)
        {
            foreach (var artefactNode in artefactNodes)
            {
                var artefactEdit = await ArtefactEdit.GetArtefactAsync(artefactNode.ArtefactId);

                // The node's own operation is built from its ancestors' properties; only its
                // children receive the set that includes this node's values.
                var generationOperation = await _artefactGenerationOperationFactory.CreateArtefactGenerationOperationAsync(artefactNode.ArtefactId, ancestorProperties);

                if (generationOperation != null)
                    operations.Add(generationOperation);

                // Cascading is computed even for nodes that produced no operation, so templates
                // and skipped artefacts still pass their property values to descendants.
                var cascadingProperties = GetCascadingProperties(artefactEdit, ancestorProperties);

                await AppendArtefactGenerationOperations(operations, artefactNode.Children, cascadingProperties);
            }
        }

        private IReadOnlyDictionary<string, string> GetCascadingProperties(ArtefactEdit artefactEdit, IReadOnlyDictionary<string, string> ancestorProperties)
        {
            string artefactPropertyValue;

            // A fresh copy keeps this node's overrides from leaking into the dictionary its
            // siblings also use.
            var cascadingProperties = new Dictionary<string, string>();

            foreach (var key in ancestorProperties.Keys)
                cascadingProperties.Add(key, ancestorProperties[key]);

            // Tokens are built before this node's values are applied, so those values resolve
            // against inherited values only.
            var tokenReplacementDictionary = GenerationTokenFactory.BuildGenerationTokens(artefactEdit, cascadingProperties);

            foreach (var definitionArtefactProperty in artefactEdit.ArtefactProperties)
            {
                // Null or empty values do not override inherited ones: if a parent sets Namespace
                // to "A.B" and the child leaves it empty, descendants still see "A.B"; if the
                // child sets "A.C", they see "A.C".
                if (!string.IsNullOrEmpty(definitionArtefactProperty.ArtefactPropertyValue))
                {
                    artefactPropertyValue = Tokeniser.Replace(definitionArtefactProperty.ArtefactPropertyValue, tokenReplacementDictionary);
                    cascadingProperties[definitionArtefactProperty.ArtefactPropertyName] = artefactPropertyValue;
                }
            }

            return cascadingProperties;
        }

        private async Task AssignCodingStandardIdAsync(IList<ArtefactGenerationOperation> operations, int designVersionId)
        {
            int codingStandardId = 1;

            var designVersionSummaryInfo = await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(designVersionId);

            codingStandardId = designVersionSummaryInfo.CodingStandardId;

            // All operations in the design version share one coding standard.
            foreach (var operation in operations)
                operation.CodingStandardId = codingStandardId;
        }
    }
}
