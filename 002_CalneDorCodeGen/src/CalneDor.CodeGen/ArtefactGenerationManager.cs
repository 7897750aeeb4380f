/*
 * Runs one artefact through three stages: compiling its template, generating text, and writing
 * that text out. Each stage returns false on failure and records its reasons, and
 * ManageGenerationAsync stops at the first stage that fails. The generation stage stores the
 * output operation in _outputOperation, and the output stage reads it from there, so the stages
 * must run in this order. Failure messages accumulate in _failureMessages, which ErrorMessages
 * exposes to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalneDor.CodeGen.OutputWriters;
using CalneDor.Core;
using Microsoft.Extensions.Logging;

namespace CalneDor.CodeGen
{
    public class ArtefactGenerationManager : IArtefactGenerationManager
    {
        /// <summary>
        /// GenerationParameters carry no template text, so the compile and generate calls are both
        /// made on this one instance, which is created once per manager.
        /// </summary>
        private readonly ICodeGenerator _codeGenerator;
        private readonly IGenerationContextFactory _generationContextFactory;
        private readonly IOutputWriter _outputWriter;
        private readonly ILogger<ArtefactGenerationManager> _logger;
        /// <summary>
        /// This is set only by a successful GenerateArtefactAsync and read by OutputArtefactAsync;
        /// it stays null until then.
        /// </summary>
        private OutputOperation _outputOperation;
        /// <summary>
        /// Nothing here clears this list, so messages build up across every ManageGenerationAsync
        /// call on the same instance.
        /// </summary>
        private readonly List<string> _failureMessages = new List<string>();

        public ArtefactGenerationManager(IGenerationContextFactory generationContextFactory, ICodeGeneratorFactory codeGeneratorFactory, IOutputWriter outputWriter, ILogger<ArtefactGenerationManager> logger)
        {
            _codeGenerator = codeGeneratorFactory.CreateCodeGenerator();
            _generationContextFactory = generationContextFactory;
            _outputWriter = outputWriter;
            _logger = logger;
        }

        /// <summary>
        /// Exposes the live list itself rather than a snapshot, so the caller sees every message
        /// recorded so far.
        /// </summary>
        public IReadOnlyList<string> ErrorMessages => _failureMessages;

        /// <summary>
        /// Only OutputArtefactAsync catches exceptions; exceptions thrown during compilation or
        /// generation propagate to the caller rather than becoming messages.
        /// </summary>
        public async Task<bool> ManageGenerationAsync(ArtefactGenerationOperation generationOperation)
        {
            if (!await CompileAsync(generationOperation))
                return false;

            if (!await GenerateArtefactAsync(generationOperation))
                return false;

            if (!await OutputArtefactAsync(generationOperation))
                return false;

            return true;
        }

        private async Task<bool> CompileAsync(ArtefactGenerationOperation generationOperation)
        {
            CompilationParameters compilationParameters = new CompilationParameters()
            {
                TemplateName = generationOperation.ArtefactTemplateName,
                TemplateText = generationOperation.ArtefactTemplateText
            };

            var compilationResults = await _codeGenerator.CompileAsync(compilationParameters);

            // CompilationResults defaults Result to Failure, so a result whose outcome was never
            // set also stops here.
            if (compilationResults.Result == CompilationOutcomes.Failure)
            {
                // The combined text becomes the log message template, and its
                // {ArtefactTemplateName} placeholder is filled from the argument passed to
                // LogWarning.
                var errorMessageBuilder = BuildLogMessage("Error while compiling template '{ArtefactTemplateName}'",
                    compilationResults.CompilationErrors.Select(e => e.ErrorText));
                _logger.LogWarning(errorMessageBuilder, generationOperation.ArtefactTemplateName);

                // The caller gets a headline line, then a line naming the stage, then one line per
                // compiler error.
                _failureMessages.Add($@"Unable to generate artefact '{generationOperation.Artefact.ArtefactName}'");
                _failureMessages.Add($@"Compilation errors encountered while processing template '{generationOperation.ArtefactTemplateName}'");
                _failureMessages.AddRange(compilationResults.CompilationErrors.Select(e => e.ErrorText));

                return false;
            }

            return true;
        }

        private async Task<bool> GenerateArtefactAsync(ArtefactGenerationOperation generationOperation)
        {
            // The coding standard id was stamped onto the operation by the operations factory
            // after the operation was created.
            var generationContext = await _generationContextFactory.CreateGenerationContextAsync(generationOperation.CodingStandardId, generationOperation.PrimaryGenerationLanguageCode);

            GenerationParameters generationParameters = new GenerationParameters()
            {
                Artefact = generationOperation.Artefact,
                GenerationContext = generationContext
            };

            // Helpers must be copied before GenerateAsync, since the generator receives only these
            // parameters.
            AppendGenerationHelpers(generationParameters, generationOperation);

            var generationResults = await _codeGenerator.GenerateAsync(generationParameters);

            if (generationResults.Result == GenerationOutcomes.Failure)
            {
                var errorMessageBuilder = BuildLogMessage("Error while generating artefact '{ArtefactName}'",
                    generationResults.GenerationErrors.Select(e => e.ErrorText));

                _logger.LogWarning(errorMessageBuilder, generationOperation.Artefact.ArtefactName);

                _failureMessages.Add($@"Unable to generate artefact '{generationOperation.Artefact.ArtefactName}'");
                _failureMessages.Add($@"Generation errors encountered while processing template '{generationOperation.ArtefactTemplateName}'");
                _failureMessages.AddRange(generationResults.GenerationErrors.Select(e => e.ErrorText));

                return false;
            }

            // Captures the path, text and encoding for the output stage that follows.
            _outputOperation = new OutputOperation
            {
                OutputPath = generationOperation.OutputPath,
                Content = generationResults.GeneratedText,
                OutputEncoding = generationOperation.OutputEncoding
            };

            return true;
        }

        private async Task<bool> OutputArtefactAsync(ArtefactGenerationOperation generationOperation)
        {
            // Write failures are the only ones converted to messages here; the exception text
            // becomes the last recorded line.
            try
            {
                await _outputWriter.WriteOutputAsync(_outputOperation);
            }
            catch (Exception e)
            {
                _logger.LogWarning(e, "Error while outputting artefact '{ArtefactName}' to '{OutputPath}'", generationOperation.Artefact.ArtefactName, _outputOperation.OutputPath);
                _failureMessages.Add($@"Unable to generate artefact '{generationOperation.Artefact.ArtefactName}'");
                _failureMessages.Add($@"Error encountered while writing results of '{generationOperation.Artefact.ArtefactName}'");
                _failureMessages.Add(e.Message);
                
                return false;
            }

            return true;

        }

        /// <summary>
        /// Produces one line for the opening text and one per error; two errors give three lines,
        /// each ending in a newline.
        /// </summary>
        private string BuildLogMessage(string messageStart, IEnumerable<string> errors)
        {
            StringBuilder errorMessageBuilder = new StringBuilder();

            errorMessageBuilder.AppendLine(messageStart);

            foreach (var error in errors)
                errorMessageBuilder.AppendLine(error);

            return errorMessageBuilder.ToString();
        }

        private void AppendGenerationHelpers(GenerationParameters generationParameters, ArtefactGenerationOperation generationOperation)
        {
            // Copies every name-to-type pair from the operation into the generation parameters.
            foreach (var customHelperType in generationOperation.CustomHelperTypes)
                generationParameters.CustomHelperTypes.Add(customHelperType.Key, customHelperType.Value);
        }
    }
}
