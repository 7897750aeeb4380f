/*
 * Generates every artefact of a design version. It builds the operation list, then runs the
 * operations one at a time, each through a newly resolved artefact generation manager. Each
 * successful operation is recorded, and success and failure counts are kept in instance fields.
 * The returned messages begin with a summary line, followed by the messages from each operation in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CalneDor.Core.CodeGen;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CalneDor.CodeGen
{
    public class DesignVersionGenerationManager : IDesignVersionGenerationManager
    {
        /// <summary>
        /// Reset at the start of each run and incremented with Interlocked; they are instance
        /// state, so they reflect only the latest run.
        /// </summary>
        private int _successfulGenerations;
        private int _failedGenerations;

        private readonly IServiceProvider _serviceProvider;
        private readonly ILogger<DesignVersionGenerationManager> _logger;
        public DesignVersionGenerationManager(IServiceProvider serviceProvider, ILogger<DesignVersionGenerationManager> logger)
        {
            _serviceProvider = serviceProvider;
            _logger = logger;
        }

        public async Task<IReadOnlyList<string>> GenerateArtefactsAsync(int designVersionId)
        {
            List<string> resultMessages = new List<string>(500);
            _successfulGenerations = 0;
            _failedGenerations = 0;

            try
            {
                var operationsFactory = _serviceProvider.GetRequiredService<IArtefactGenerationOperationsFactory>();
                var generationOperations = await operationsFactory.CreateArtefactGenerationOperationsAsync(designVersionId);

                // Operations are awaited one after another, in tree order.
                foreach (var generationOperation in generationOperations)
                {
                    var generationResultMessages = await PerformGenerationOperation(generationOperation);
                    resultMessages.AddRange(generationResultMessages);
                }
            }
            catch (Exception e)
            {
                // Each operation catches its own exceptions, so this is reached mainly when
                // building the operation list fails; the run then counts one failure and attempts
                // no further operations.
                _logger.LogError(e,
                    "General exception encountered whilst performing generation!");

                _failedGenerations++;
                resultMessages.Add($@"General exception encountered whilst performing generation! {e.Message}");
            }

            // The summary goes first, for example "Generation attempt finished. 3 successful
            // generations, 1 failures", followed by the per-operation messages.
            var messages = new List<string>(resultMessages.Count + 5) { $@"Generation attempt finished. {_successfulGenerations} successful generations, {_failedGenerations} failures" };

            messages.AddRange(resultMessages);

            return messages;
        }

        private async Task<IReadOnlyList<string>> PerformGenerationOperation(ArtefactGenerationOperation generationOperation)
        {

            var resultMessages = new List<string>(25);

            try
            {
                // The manager is registered as transient, so each operation gets a new one whose
                // ErrorMessages hold only that operation's messages.
                var generationManager = _serviceProvider.GetRequiredService<IArtefactGenerationManager>();

                var status = await generationManager.ManageGenerationAsync(generationOperation);

                if (!status)
                {
                    resultMessages.AddRange(generationManager.ErrorMessages);
                    Interlocked.Increment(ref _failedGenerations);
                    return resultMessages;
                }
                
                // An artefact is recorded only after the whole generation succeeds; if recording
                // throws, the catch below counts a failure even though the output was already
                // written.
                await ArtefactGenerationRecorder.RecordAsync(generationOperation.ArtefactId);
                
                Interlocked.Increment(ref _successfulGenerations);
                resultMessages.Add($@"Successfully generated artefact '{generationOperation.Artefact.ArtefactName}'");
            }
            catch (Exception e)
            {
                _logger.LogError(e,
                    "Exception encountered whilst performing generation of artefact '{ArtefactName}'",
                    generationOperation.Artefact.ArtefactName);

                Interlocked.Increment(ref _failedGenerations);
                resultMessages.Add($@"Exception encountered whilst performing generation of artefact '{generationOperation.Artefact.ArtefactName}': {e.Message}");
            }

            return resultMessages;
        }
    }
}
