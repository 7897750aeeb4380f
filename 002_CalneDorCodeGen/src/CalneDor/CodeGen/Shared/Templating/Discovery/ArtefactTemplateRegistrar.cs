/*
 * Brings the stored templates for one template source into line with the template definitions that
 * source declares. The full template list is loaded once; each definition is matched by source id
 * and exact code and is added or updated, and its code is recorded. Then every stored template of
 * that source whose code was not recorded is deactivated. Both add and update resolve the active
 * category from the definition's category code before ArtefactTemplateDefinitionApplicator copies
 * the rest. Additions and updates are counted in the result, validation failures are recorded, and
 * successful deactivations are not counted.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactTemplateRegistrar
    {
        private readonly ArtefactTemplateDefinitionApplicator _templateDefinitionApplicator;
        /// <summary>
        /// Resolves a category code within a template source to a category id, filtered by category
        /// status.
        /// </summary>
        private readonly ArtefactTemplateCategoryLookup _templateCategoryLookup;

        public ArtefactTemplateRegistrar( ArtefactTemplateDefinitionApplicator templateDefinitionApplicator, ArtefactTemplateCategoryLookup templateCategoryLookup)
        {
            _templateDefinitionApplicator = templateDefinitionApplicator;
            _templateCategoryLookup = templateCategoryLookup;
        }

        public async Task<RegistrationResult> RegisterArtefactTemplatesAsync(IArtefactTemplateSource templateSource)
        {
            return await PerformTemplateRegistrationsAsync( templateSource.CodeGenTemplateSourceId, templateSource );
        }

        private async Task<RegistrationResult> PerformTemplateRegistrationsAsync(int templateSourceId, IArtefactTemplateSource templateSource)
        {
            var registrationResult = new RegistrationResult();
            // Codes seen from the source in this run. They are compared ordinally, in the same way
            // as the matching at the template lookup.
            var knownTemplateCodes = new HashSet<string>();

            var artefactTemplates = await ArtefactTemplateList.GetArtefactTemplateListAsync();
            
            ArtefactTemplateInfo templateInfo;
            foreach (var templateDefinition in templateSource.GetArtefactTemplates())
            {
                // A template matches only when both its source id and its exact code are equal.
                // The same code under another source is a separate template.
                templateInfo = artefactTemplates.FirstOrDefault( t => t.CodeGenTemplateSourceId == templateSourceId && t.ArtefactTemplateCode.Equals( templateDefinition.ArtefactTemplateCode ) );
                if ( templateInfo == null )
                {
                    // template was added since template source registration last executed
                    await AddTemplateRegistrationAsync( templateSourceId, templateDefinition, registrationResult );
                }
                else
                {
                    await UpdateTemplateRegistrationAsync( templateInfo.ArtefactTemplateId, templateDefinition, registrationResult );
                }
                // The code is recorded even when its add or update failed validation, so a stored
                // template is never deactivated just because its new definition was invalid.
                knownTemplateCodes.Add( templateDefinition.ArtefactTemplateCode );
            }

            // apply deactivations for any templates that we didn't discover from the template source
            foreach (var templateInfoDiscovery in artefactTemplates)
            {
                // Only templates of this source are considered. Those from other sources are never
                // deactivated here.
                if ( templateInfoDiscovery.CodeGenTemplateSourceId == templateSourceId && !knownTemplateCodes.Contains( templateInfoDiscovery.ArtefactTemplateCode ) )
                {
                    await DeactivateTemplateRegistrationAsync( templateInfoDiscovery.ArtefactTemplateId, registrationResult );
                }
            }
            
            return registrationResult;
        }

        /// <summary>
        /// Creates a new record, sets its source and category, applies the definition, and saves it
        /// only if it is valid.
        /// </summary>
        private async Task AddTemplateRegistrationAsync(int templateSourceId, ArtefactTemplateDefinition templateDefinition, RegistrationResult registrationResult)
        {
            var artefactTemplate = await ArtefactTemplateEdit.NewArtefactTemplateAsync();
            artefactTemplate.CodeGenTemplateSourceId = templateSourceId;
            // The category is resolved before the definition is applied. The lookup is asked for
            // an active category under this source and the definition's category code.
            artefactTemplate.ArtefactTemplateCategoryId = _templateCategoryLookup.GetArtefactTemplateCategoryId(templateSourceId, templateDefinition.ArtefactTemplateCategoryCode, CategoryStatuses.Active);

            // now apply template definition values on top of the template..
            await _templateDefinitionApplicator.ApplyTemplateDefinitionAsync( templateDefinition, artefactTemplate );

            if ( !artefactTemplate.IsValid )
            {
                registrationResult.RecordFailure( artefactTemplate.BuildValidationFailureMessages() );
                return;
            }
            // The result of the save is not kept. Only the success count is updated.
            await artefactTemplate.SaveAsync();
            registrationResult.RecordSuccessfulAddition();
        }

        /// <summary>
        /// templateId is the stored template's id. The category is resolved from the record's own
        /// source id rather than from a caller argument.
        /// </summary>
        private async Task UpdateTemplateRegistrationAsync(int templateId, ArtefactTemplateDefinition templateDefinition, RegistrationResult registrationResult)
        {
            var artefactTemplate = await ArtefactTemplateEdit.GetArtefactTemplateAsync( templateId );
            artefactTemplate.ArtefactTemplateCategoryId = _templateCategoryLookup.GetArtefactTemplateCategoryId( artefactTemplate.CodeGenTemplateSourceId, templateDefinition.ArtefactTemplateCategoryCode, CategoryStatuses.Active );

            // now apply template definition values on top of the template segment
            await _templateDefinitionApplicator.ApplyTemplateDefinitionAsync( templateDefinition, artefactTemplate );

            // make sure if anything changed before doing the save operation
            if ( artefactTemplate.IsDirty )
            {
                // Validity is checked only when something changed, so an unchanged record skips
                // both the save and the result counts.
                if ( !artefactTemplate.IsValid )
                {
                    registrationResult.RecordFailure( artefactTemplate.BuildValidationFailureMessages() );
                    return;
                }
                await artefactTemplate.SaveAsync();
                registrationResult.RecordSuccessfulUpdate();
            }
        }

        /// <summary>
        /// IsActive = false makes the record dirty only if it was active. A template that is
        /// already inactive skips the save. A successful deactivation is not added to the result.
        /// </summary>
        private async Task DeactivateTemplateRegistrationAsync(int artefactTemplateId, RegistrationResult registrationResult)
        {
            var existingArtefactTemplate = await ArtefactTemplateEdit.GetArtefactTemplateAsync( artefactTemplateId );
            existingArtefactTemplate.IsActive = false;
            if ( existingArtefactTemplate.IsDirty )
            {
                if (!existingArtefactTemplate.IsValid )
                {
                    registrationResult.RecordFailure( existingArtefactTemplate.BuildValidationFailureMessages() );
                    return;
                }
                await existingArtefactTemplate.SaveAsync();
            }
        }
    }
}
