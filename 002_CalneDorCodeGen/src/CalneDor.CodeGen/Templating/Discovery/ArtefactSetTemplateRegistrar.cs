/*
 * Synchronises the artefact set templates stored for one template source with the definitions that
 * source currently supplies. RegisterArtefactSetTemplatesAsync loads the stored template list
 * once. For each definition it fills in blank template source codes on the batch members and
 * matches the definition to a stored template by source id and template code. It then creates a
 * new record or updates the existing one, using the definition applicator and the category lookup.
 * Stored templates of the same source whose codes were not supplied are deleted afterwards.
 * Additions, updates and failures are counted in the returned RegistrationResult; deletions are
 * not.
 */
namespace CalneDor.CodeGen.Templating.Discovery
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using CalneDor.CodeGen.Contracts.TemplateSources;
    using CalneDor.Core.Templating;

    /// <summary>
    /// Registers artefact set template definitions.
    /// </summary>
    public class ArtefactSetTemplateRegistrar
    {
        /// <summary>
        /// Copies definition values onto the editable template and reports problems as a list of
        /// messages; a non-empty list stops the save.
        /// </summary>
        private readonly ArtefactSetTemplateDefinitionApplicator _templateDefinitionApplicator;
        /// <summary>
        /// Resolves a source id and category code to a category id, asked here only for active
        /// categories.
        /// </summary>
        private readonly ArtefactSetTemplateCategoryLookup _templateCategoryLookup;

        /// <summary>
        /// Initialises a new instance of the <see cref="ArtefactSetTemplateRegistrar" /> class.
        /// </summary>
        /// <param name="templateDefinitionApplicator">Template definition applicator.</param>
        /// <param name="templateCategoryLookup">Template category lookup.</param>
        public ArtefactSetTemplateRegistrar(ArtefactSetTemplateDefinitionApplicator templateDefinitionApplicator, ArtefactSetTemplateCategoryLookup templateCategoryLookup)
        {
            _templateDefinitionApplicator = templateDefinitionApplicator;
            _templateCategoryLookup = templateCategoryLookup;
        }

        /// <summary>
        /// Registers all artefact set template definitions.
        /// </summary>
        /// <param name="templateSource">The artefact set template source.</param>
        /// <returns>
        /// A <see cref="RegistrationResult" /> containing the results of performing the registration.
        /// </returns>
        public async Task<RegistrationResult> RegisterArtefactSetTemplatesAsync(IArtefactSetTemplateSource templateSource)
        {
            return await PerformTemplateSetRegistrationsAsync(templateSource);
        }

        /// <summary>
        /// Runs the add-or-update pass first and the delete pass second; the delete pass depends on
        /// knownTemplateCodes being filled by the first.
        /// </summary>
        private async Task<RegistrationResult> PerformTemplateSetRegistrationsAsync(IArtefactSetTemplateSource templateSource)
        {
            var registrationResult = new RegistrationResult();
            var knownTemplateCodes = new HashSet<string>();
            // Fetched once before the loop and not refreshed, so both passes work against the
            // templates stored before this run. Templates of other sources are in it too, hence
            // the source id test in both passes.
            ArtefactSetTemplateList artefactSetTemplates = await ArtefactSetTemplateList.GetArtefactSetTemplateListAsync();

            foreach (ArtefactSetTemplateDefinition templateDefinition in templateSource.GetArtefactSetTemplates())
            {
                // Defaults are filled in before the definition is applied, so the applicator sees
                // a source code on each batch member.
                ApplyTemplateSourceDefaults(templateSource, templateDefinition);

                // A match needs the same source id and an exactly equal code, since string.Equals
                // is case-sensitive. For example, a stored code 'Api' under source 3 does not
                // match a definition 'api' from source 3, so a new template is added.
                ArtefactSetTemplateInfo? registeredArtefactSetTemplate = artefactSetTemplates
                    .FirstOrDefault(t => t.CodeGenTemplateSourceId == templateSource.CodeGenTemplateSourceId
                                                                    && t.ArtefactSetTemplateCode
                                                                        .Equals(templateDefinition
                                                                            .ArtefactSetTemplateCode));

                if (registeredArtefactSetTemplate == null)
                {
                    await AddTemplateSetRegistrationAsync(templateSource, templateDefinition, registrationResult);
                }
                else
                {
                    await UpdateTemplateSetRegistrationAsync(registeredArtefactSetTemplate.ArtefactSetTemplateId,
                                                             templateDefinition,
                                                             registrationResult);
                }

                // Recorded whether the add or update succeeded or failed, so a definition that
                // failed to apply still keeps its stored template from being deleted below.
                knownTemplateCodes.Add(templateDefinition.ArtefactSetTemplateCode);
            }

            foreach (ArtefactSetTemplateInfo artefactSetTemplate in artefactSetTemplates)
            {
                // Only templates of this source are candidates, and any still listed by the source
                // are kept.
                if (artefactSetTemplate.CodeGenTemplateSourceId == templateSource.CodeGenTemplateSourceId
                    && !knownTemplateCodes.Contains(artefactSetTemplate.ArtefactSetTemplateCode))
                {
                    // Deletion is not recorded in registrationResult.
                    await DeleteTemplateSetRegistrationAsync(artefactSetTemplate.ArtefactSetTemplateId);
                }
            }

            return registrationResult;
        }

        private async Task AddTemplateSetRegistrationAsync(IArtefactSetTemplateSource templateSource, ArtefactSetTemplateDefinition templateDefinition, RegistrationResult registrationResult)
        {
            var artefactSetTemplate = await ArtefactSetTemplateEdit.NewArtefactSetTemplateEditAsync();
            artefactSetTemplate.CodeGenTemplateSourceId = templateSource.CodeGenTemplateSourceId;
            // The category is resolved from this source's id and the definition's category code,
            // among active categories only, before the definition is applied.
            artefactSetTemplate.ArtefactSetTemplateCategoryId = _templateCategoryLookup.GetArtefactSetTemplateCategoryId(templateSource.CodeGenTemplateSourceId, templateDefinition.ArtefactSetTemplateCategoryCode, CategoryStatuses.Active);

            // Applicator errors are checked before the business object's own validation rules;
            // either kind of failure leaves the record unsaved and not counted as an addition.
            IReadOnlyList<string> errorMessages = _templateDefinitionApplicator.ApplyTemplateDefinition(templateSource.CodeGenTemplateSourceId, templateDefinition, artefactSetTemplate);

            if (errorMessages.Count > 0)
            {
                registrationResult.RecordFailures(errorMessages);
                return;
            }
            else if (!artefactSetTemplate.IsValid)
            {
                registrationResult.RecordFailure(artefactSetTemplate.BuildValidationFailureMessages());
                return;
            }

            // Reached only when there are no applicator errors and the object is valid.
            await artefactSetTemplate.SaveAsync();
            registrationResult.RecordSuccessfulAddition();
        }

        private async Task UpdateTemplateSetRegistrationAsync(int templateSetId, ArtefactSetTemplateDefinition templateDefinition, RegistrationResult registrationResult)
        {
            ArtefactSetTemplateEdit artefactSetTemplate = await ArtefactSetTemplateEdit.GetArtefactSetTemplateEditAsync(templateSetId);
            // The source id is read from the stored record; it equals the current source's id
            // because the record was matched on that id.
            artefactSetTemplate.ArtefactSetTemplateCategoryId = _templateCategoryLookup.GetArtefactSetTemplateCategoryId(artefactSetTemplate.CodeGenTemplateSourceId, templateDefinition.ArtefactSetTemplateCategoryCode, CategoryStatuses.Active);

            // As with additions, applicator errors are recorded and stop the update before any
            // validation or save.
            IReadOnlyList<string> errorMessages = _templateDefinitionApplicator.ApplyTemplateDefinition(artefactSetTemplate.CodeGenTemplateSourceId, templateDefinition, artefactSetTemplate);

            if (errorMessages.Count > 0)
            {
                registrationResult.RecordFailures(errorMessages);
                return;
            }
            else if (artefactSetTemplate.IsDirty)
            {
                if (!artefactSetTemplate.IsValid)
                {
                    registrationResult.RecordFailure(artefactSetTemplate.BuildValidationFailureMessages());
                    return;
                }

                await artefactSetTemplate.SaveAsync();
                registrationResult.RecordSuccessfulUpdate();
            }
        }

        /// <summary>
        /// Removes the stored template by id; called only for templates of the current source that
        /// the source no longer supplies.
        /// </summary>
        private async Task DeleteTemplateSetRegistrationAsync(int artefactSetTemplateId)
        {
            await ArtefactSetTemplateEdit.DeleteArtefactSetTemplateEditAsync(artefactSetTemplateId);
        }

        /// <summary>
        /// Mutates the definition in place, walking its batches, their members and nested members
        /// at any depth.
        /// </summary>
        private void ApplyTemplateSourceDefaults(IArtefactSetTemplateSource templateSource, ArtefactSetTemplateDefinition artefactSetTemplateDefinition)
        {
            foreach (var batchDefinition in artefactSetTemplateDefinition.Batches)
            {
                ApplyTemplateSourceDefaultsToBatch(templateSource, batchDefinition);
            }
        }

        private void ApplyTemplateSourceDefaultsToBatch(IArtefactSetTemplateSource templateSource, ArtefactSetTemplateBatchDefinition batchDefinition)
        {
            foreach (var batchMemberDefinition in batchDefinition.Members)
            {
                ApplyTemplateSourceDefaultsToBatchMember(templateSource, batchMemberDefinition);
            }
        }

        private void ApplyTemplateSourceDefaultsToBatchMember(IArtefactSetTemplateSource templateSource, ArtefactSetTemplateBatchMemberDefinition batchMemberDefinition)
        {
            // Null, empty or whitespace codes take the source's own code; an explicit code is left
            // as it is.
            if (string.IsNullOrWhiteSpace(batchMemberDefinition.CodeGenTemplateSourceCode))
            {
                batchMemberDefinition.CodeGenTemplateSourceCode = templateSource.CodeGenTemplateSourceCode;
            }

            // Recursion covers members nested at any depth, and a member with no nested members
            // ends it.
            foreach (var nestedBatchMemberDefinition in batchMemberDefinition.Members)
            {
                ApplyTemplateSourceDefaultsToBatchMember(templateSource, nestedBatchMemberDefinition);
            }
        }
    }
}
