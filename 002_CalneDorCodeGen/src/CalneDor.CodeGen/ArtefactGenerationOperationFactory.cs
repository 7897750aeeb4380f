/*
 * Builds the generation operation for one stored artefact, or returns null when it should not be
 * generated. It loads the definition and asks the behaviour calculator whether generation is due.
 * It then resolves the artefact through the definition factory using the cascaded properties. Next
 * it fetches the template summary and text and derives the output path from the artefact's naming
 * template. Finally it attaches helper types resolved from their full type names.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.CodeGen.Templating.TextRetrieval;
using CalneDor.Core;
using CalneDor.Core.CodeGen;
using CalneDor.Core.CodeGen.BehaviourCalculators;
using CalneDor.Core.Design;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen
{
    public class ArtefactGenerationOperationFactory : IArtefactGenerationOperationFactory
    {
        private readonly IBehaviourCalculatorFactory _behaviourCalculatorFactory;
        private readonly IArtefactDefinitionFactory _artefactDefinitionFactory;
        private readonly ITemplateTextRetrieverFactory _templateTextRetrieverFactory;
        private readonly IArtefactTemplateSummaryInfoCache _artefactTemplateCache;

        public ArtefactGenerationOperationFactory(IBehaviourCalculatorFactory behaviourCalculatorFactory,
            IArtefactDefinitionFactory artefactDefinitionFactory, ITemplateTextRetrieverFactory textRetrieverFactory, IArtefactTemplateSummaryInfoCache artefactTemplateInfoCache)
        {
            _behaviourCalculatorFactory = behaviourCalculatorFactory;
            _artefactDefinitionFactory = artefactDefinitionFactory;
            _templateTextRetrieverFactory = textRetrieverFactory;
            _artefactTemplateCache = artefactTemplateInfoCache;
        }

        public async Task<ArtefactGenerationOperation> CreateArtefactGenerationOperationAsync(int artefactId, IReadOnlyDictionary<string, string> cascadedProperties)
        {
            var artefactEdit = await ArtefactEdit.GetArtefactAsync(artefactId);

            // A null result tells the caller to skip this artefact.
            if (!await CheckGenerationRequirementAsync(artefactEdit))
                return null;

            var artefact = await _artefactDefinitionFactory.CreateArtefactAsync(artefactEdit, cascadedProperties);

            // The template is found through the definition's template id; the language code and
            // output encoding come from this summary, while the template name comes from the
            // definition.
            var artefactTemplate = await _artefactTemplateCache.GetArtefactTemplateSummaryInfoAsync(artefactEdit.ArtefactTemplateId);
            var artefactTemplateText = await LoadArtefactTemplateTextAsync(artefactTemplate.ArtefactTemplateId);

            string outputPath = GenerateOutputPath(artefactEdit, artefact, cascadedProperties);

            var generationOperation = new ArtefactGenerationOperation()
            {
                ArtefactId = artefactId,
                Artefact = artefact,
                ArtefactTemplateId = artefactEdit.ArtefactTemplateId,
                ArtefactTemplateName = artefactEdit.ArtefactTemplateName,
                ArtefactTemplateText = artefactTemplateText,
                PrimaryGenerationLanguageCode = artefactTemplate.PrimaryGenerationLanguageCode,
                OutputPath = outputPath,
                OutputEncoding = artefactTemplate.OutputEncoding
            };

            AppendGenerationHelpers(generationOperation, artefactTemplate);

            return generationOperation;
        }

        private async Task<bool> CheckGenerationRequirementAsync(ArtefactEdit artefactEdit)
        {

            // Template-type artefacts are never generated; every other type is decided by the
            // calculator chosen for its GenerationBehaviour.
            if (artefactEdit.ArtefactType == ArtefactTypes.Template)
                return false;
            
            var behaviourCalculator = _behaviourCalculatorFactory.GetBehaviourCalculator(artefactEdit.GenerationBehaviour);

            return await behaviourCalculator.RequiresGenerationAsync(artefactEdit);

        }

        private async Task<string> LoadArtefactTemplateTextAsync(int artefactTemplateId)
        {
            // A retriever is picked per template id, and the text is then read through it.
            var templateTextRetriever = await _templateTextRetrieverFactory.GetTemplateTextRetrieverAsync(artefactTemplateId);
            var templateText = await templateTextRetriever.RetrieveTemplateTextAsync();

            return templateText;
        }

        private string GenerateOutputPath(ArtefactEdit artefactEdit, Artefact artefact, IReadOnlyDictionary<string, string> cascadedProperties)
        {
            string outputPath;

            // Tokens come from the resolved artefact rather than the definition, plus the
            // properties cascaded from ancestors.
            var tokenReplacementDictionary = GenerationTokenFactory.BuildGenerationTokens(artefact, cascadedProperties);

            outputPath = Tokeniser.Replace(artefactEdit.OutputNamingTemplate, tokenReplacementDictionary);

            // The UNC check happens before collapsing, because collapsing would strip the leading
            // double backslash.
            bool isUnc = outputPath.StartsWith(@"\\");

            // Every doubled backslash becomes a single one: "\\server\share\\Orders.cs" becomes
            // "\server\share\Orders.cs", and the UNC step below restores
            // "\\server\share\Orders.cs".
            outputPath = outputPath.Replace(@"\\", @"\");  //deal with UNC

            if (isUnc)
                outputPath = @"\" + outputPath;

            // Folder paths get a trailing backslash, so "C:\out\Models" becomes "C:\out\Models\".
            if (artefactEdit.ArtefactType == ArtefactTypes.Folder)
                outputPath += @"\";  // a folder's output is the folder itself

            return outputPath;
        }

        private void AppendGenerationHelpers(ArtefactGenerationOperation generationOperation, ArtefactTemplateSummaryInfo artefactTemplate)
        {

            foreach (ArtefactTemplateHelperInfo helperInfo in artefactTemplate.ArtefactTemplateHelpers)
            {
                // Type.GetType with only a name returns null when the type cannot be resolved, and
                // that null is stored as the helper's type.
                Type t = Type.GetType(helperInfo.ArtefactTemplateHelperTypeFullTypeName);
                // Adding to the Dictionary created by the operation throws when two helpers share
                // a known-as name.
                generationOperation.CustomHelperTypes.Add(helperInfo.ArtefactTemplateHelperTypeKnownAsName, t);
            }
        }
    }


}
