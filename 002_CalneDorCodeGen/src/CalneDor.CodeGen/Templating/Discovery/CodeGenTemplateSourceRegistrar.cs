/*
 * Checks each configured code gen template source and re-registers its definitions when the source
 * has changed. RegisterCodeGenTemplates loads the source list and runs a per-source check,
 * gathering failure messages instead of throwing. Each check creates the source through a factory
 * and initialises it. It then sets the source's enabled flag from whether the source exists, and
 * compares the source's last-modified time with the stored one. Changed sources register
 * categories and helper types, then templates, then set categories and set templates, sharing
 * lookups between steps. The stored time is saved only after a registration with no failures, so a
 * failing source is tried again on the next run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;
using Microsoft.Extensions.Logging;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class CodeGenTemplateSourceRegistrar
    {
        private readonly ILogger _logger;

        public CodeGenTemplateSourceRegistrar(ILogger<CodeGenTemplateSourceRegistrar> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns an empty list when every source passes. An exception from one source is logged
        /// and turned into a message, so the remaining sources are still checked.
        /// </summary>
        public async Task<IReadOnlyList<string>> RegisterCodeGenTemplates()
        {
            var failureMessages = new List<string>();

            var codeGenTemplateSourceList = await CodeGenTemplateSourceList.GetCodeGenTemplateSourceListAsync();

            foreach (var templateSourceInfo in codeGenTemplateSourceList)
            {
                try
                {
                    var checkFailureMessages = await CheckCodeGenTemplateSourceAsync(templateSourceInfo);
                    failureMessages.AddRange(checkFailureMessages);
                }
                catch (Exception ex)
                {
                    var message = $"Exception during registration check for template source with code '{templateSourceInfo.CodeGenTemplateSourceCode}'";
                    _logger.LogError(ex, message);
                    // The exception text is appended only after logging, so the log entry holds
                    // the plain message plus the full exception, while the returned text also
                    // carries the cause.
                    message = message + " - " + ex.Message;
                    failureMessages.Add(message);
                }
            }

            return failureMessages;
        }

        /// <summary>
        /// Only the registration step has its own catch. Exceptions from the factory,
        /// initialisation, existence check, enable or disable calls reach the loop in
        /// RegisterCodeGenTemplates instead.
        /// </summary>
        private async Task<IReadOnlyList<string>> CheckCodeGenTemplateSourceAsync(CodeGenTemplateSourceInfo templateSourceInfo)
        {
            var failureMessages = new List<string>();

            var codeGenTemplateSourceId = templateSourceInfo.CodeGenTemplateSourceId;
            var codeGenTemplateSourceCode = templateSourceInfo.CodeGenTemplateSourceCode;

            var templateSource = CodeGenTemplateSourceFactory.CreateCodeGenTemplateSource(_logger, templateSourceInfo);

            await templateSource.InitialiseAsync();

            // A missing source is disabled and reported, and its change check and registration are
            // skipped.
            if (!templateSource.Exists())
            {
                await DisableTemplateSourceAsync(codeGenTemplateSourceId);
                failureMessages.Add($"Code gen template source with code '{codeGenTemplateSourceCode}' was not found");
                return failureMessages;
            }

            // A source that exists again after being disabled is re-enabled before its change
            // check.
            if (!templateSourceInfo.IsEnabled)
            {
                await EnableTemplateSourceAsync(codeGenTemplateSourceId);
            }

            var lastModifiedAt = await templateSource.GetSourceLastModifiedAtAsync();
            // Registration is skipped unless the source is at least one second newer than the
            // stored time. For example, stored 10:00:00.000 and source 10:00:00.600 gives 0.6 s
            // and is skipped, while 10:00:01.000 gives 1 s and registers. An older source time
            // gives a negative span and is also skipped.
            if (lastModifiedAt.Subtract(templateSourceInfo.SourceLastModifiedAt) < TimeSpan.FromSeconds(1d))
            {
                return failureMessages;
            }

            try
            {
                var registrationFailureMessages = await PerformRegistrationsAsync(templateSource);
                failureMessages.AddRange(registrationFailureMessages);

                // Leaving the stored time unchanged after any failure keeps the source looking
                // modified, so it is registered again next time.
                if (registrationFailureMessages.Count < 1)
                {
                    await UpdateCodeGenTemplateSourceLastModifiedAtAsync(templateSourceInfo.CodeGenTemplateSourceId, lastModifiedAt);
                }
            }
            catch (Exception ex)
            {
                // Exceptions disable the source, whereas failure messages returned by registration
                // leave it enabled with its old timestamp.
                await HandleRegistrationExceptionAsync(codeGenTemplateSourceId, codeGenTemplateSourceCode, ex);
                failureMessages.Add($"Exception during registration of code gen templates from template source with code '{codeGenTemplateSourceCode}' - " + ex.Message);
            }

            return failureMessages;
        }

        /// <summary>
        /// A failure while disabling is only logged, so the original error still becomes the
        /// returned message.
        /// </summary>
        private async Task HandleRegistrationExceptionAsync(int codeGenTemplateSourceId, string codeGenTemplateSourceCode, Exception ex)
        {
            _logger.LogError(ex, $"Error during registration of templates from source with code '{codeGenTemplateSourceCode}'");

            try
            {
                await DisableTemplateSourceAsync(codeGenTemplateSourceId);
            }
            catch (Exception ex2)
            {
                _logger.LogError(ex2, $"Error during disablement of source with code '{codeGenTemplateSourceCode}'");
            }
        }

        /// <summary>
        /// The edit record is fetched again by id, so the change is saved onto current stored
        /// values rather than onto the earlier templateSourceInfo snapshot.
        /// </summary>
        private async Task DisableTemplateSourceAsync(int codeGenTemplateSourceId)
        {
            var templateSource = await CodeGenTemplateSourceEdit.GetCodeGenTemplateSourceEditAsync(codeGenTemplateSourceId);
            templateSource.IsEnabled = false;
            await templateSource.SaveAsync();
        }

        private async Task EnableTemplateSourceAsync(int codeGenTemplateSourceId)
        {
            var templateSource = await CodeGenTemplateSourceEdit.GetCodeGenTemplateSourceEditAsync(codeGenTemplateSourceId);
            templateSource.IsEnabled = true;
            await templateSource.SaveAsync();
        }

        /// <summary>
        /// Failure messages from all registrars are merged into one result, which also decides
        /// whether later steps run. The category lookup is shared by the category and template
        /// registrars, and the helper type lookup by the helper type registrar and the template
        /// applicator.
        /// </summary>
        private async Task<IReadOnlyList<string>> PerformRegistrationsAsync(ICodeGenTemplateSource templateSource)
        {
            var aggregatedResult = new RegistrationResult();

            var templateCategoryLookup = new ArtefactTemplateCategoryLookup();
            await templateCategoryLookup.InitialiseAsync();

            var setTemplateCategoryLookup = new ArtefactSetTemplateCategoryLookup();
            await setTemplateCategoryLookup.InitialiseAsync();

            var artefactTemplateHelperTypeLookup = new ArtefactTemplateHelperTypeLookup();
            await artefactTemplateHelperTypeLookup.InitialiseAsync();

            await templateSource.LoadDefinitionsAsync();

            if (templateSource is IArtefactTemplateSource artefactTemplateSource)
            {
                var templateCategoryRegistrar = new ArtefactTemplateCategoryRegistrar(new ArtefactTemplateCategoryDefinitionApplicator(), templateCategoryLookup);
                var results = await templateCategoryRegistrar.RegisterArtefactTemplateCategoriesAsync(artefactTemplateSource);
                aggregatedResult.Merge(results);

                var artefactTemplateHelperTypeRegistrar = new ArtefactTemplateHelperTypeRegistrar(new ArtefactTemplateHelperTypeDefinitionApplicator(), artefactTemplateHelperTypeLookup);
                results = await artefactTemplateHelperTypeRegistrar.RegisterArtefactTemplateHelperTypesAsync(artefactTemplateSource);
                aggregatedResult.Merge(results);

                // Templates are registered only when categories and helper types succeeded.
                if (aggregatedResult.FailureMessages.Count < 1)
                {
                    var artefactTemplateRegistrar = new ArtefactTemplateRegistrar(new ArtefactTemplateDefinitionApplicator(artefactTemplateHelperTypeLookup), templateCategoryLookup);
                    results = await artefactTemplateRegistrar.RegisterArtefactTemplatesAsync(artefactTemplateSource);
                    aggregatedResult.Merge(results);
                }
            }

            // Artefact failures stop the method before any set template work. A source
            // implementing both interfaces registers its artefact templates first.
            if (aggregatedResult.FailureMessages.Count > 0)
            {
                return aggregatedResult.FailureMessages;
            }

            if (templateSource is IArtefactSetTemplateSource artefactSetTemplateSource)
            {
                var artefactSetTemplateCategoryRegistrar = new ArtefactSetTemplateCategoryRegistrar(new ArtefactSetTemplateCategoryDefinitionApplicator(), setTemplateCategoryLookup);
                var results = await artefactSetTemplateCategoryRegistrar.RegisterArtefactSetTemplateCategoriesAsync(artefactSetTemplateSource);
                aggregatedResult.Merge(results);

                if (aggregatedResult.FailureMessages.Count < 1)
                {
                    // This lookup is created and initialised only here, after this source's
                    // artefact templates were registered above.
                    var artefactTemplateLookup = new ArtefactTemplateLookup();
                    await artefactTemplateLookup.InitialiseAsync();

                    var artefactSetTemplateRegistrar = new ArtefactSetTemplateRegistrar(new ArtefactSetTemplateDefinitionApplicator(artefactTemplateLookup), setTemplateCategoryLookup);
                    results = await artefactSetTemplateRegistrar.RegisterArtefactSetTemplatesAsync(artefactSetTemplateSource);
                    aggregatedResult.Merge(results);
                }
            }

            return aggregatedResult.FailureMessages;
        }

        /// <summary>
        /// Stores the source's own time rather than the current clock, so the next comparison is
        /// between two source times.
        /// </summary>
        private async Task UpdateCodeGenTemplateSourceLastModifiedAtAsync(int codeGenTemplateSourceId, DateTime lastModifiedAt)
        {
            var templateSource = await CodeGenTemplateSourceEdit.GetCodeGenTemplateSourceEditAsync(codeGenTemplateSourceId);
            templateSource.SourceLastModifiedAt = lastModifiedAt;
            await templateSource.SaveAsync();
        }
    }
}
