/*
 * Brings the stored helper types for one template source into line with the helper type
 * definitions that source declares. The stored helper type list is loaded once. Each definition is
 * then matched by source id and exact code, and goes either to the add path or to the update path,
 * with outcomes counted in a RegistrationResult. Both paths use the same definition applicator and
 * check validity before saving, and updates are saved only when something changed. After a new
 * record is saved, its id is pushed into the helper type lookup so that lookups by code pair can
 * resolve it.
 */
using System.Linq;
using System.Threading.Tasks;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactTemplateHelperTypeRegistrar
    {
        private readonly ArtefactTemplateHelperTypeDefinitionApplicator _helperTypeDefinitionApplicator;
        private readonly ArtefactTemplateHelperTypeLookup _artefactTemplateHelperTypeLookup;

        public ArtefactTemplateHelperTypeRegistrar(ArtefactTemplateHelperTypeDefinitionApplicator helperTypeDefinitionApplicator, ArtefactTemplateHelperTypeLookup artefactTemplateHelperTypeLookup)
        {
            _helperTypeDefinitionApplicator = helperTypeDefinitionApplicator;
            _artefactTemplateHelperTypeLookup = artefactTemplateHelperTypeLookup;
        }

        public async Task<RegistrationResult> RegisterArtefactTemplateHelperTypesAsync(IArtefactTemplateSource templateSource)
        {
            // Passes the source id separately so the later steps can compare it without reading it
            // from the source again.
            return await PerformHelperTypeRegistrationsAsync( templateSource.CodeGenTemplateSourceId, templateSource );
        }

        private async Task<RegistrationResult> PerformHelperTypeRegistrationsAsync(int templateSourceId, IArtefactTemplateSource templateSource)
        {
            var registrationResult = new RegistrationResult();

            // Loaded once before the loop, so records saved during this call are not in the list
            // being searched.
            var helperTypes = await ArtefactTemplateHelperTypeList.GetArtefactTemplateHelperTypeListAsync();

            ArtefactTemplateHelperTypeInfo helperTypeInfo;
            foreach (var helperTypeDefinition in templateSource.GetArtefactTemplateHelperTypes())
            {
                // Both conditions are needed: the same helper type code under a different template
                // source counts as a different helper type.
                helperTypeInfo = helperTypes.FirstOrDefault( t => t.CodeGenTemplateSourceId == templateSourceId && t.ArtefactTemplateHelperTypeCode.Equals( helperTypeDefinition.ArtefactTemplateHelperTypeCode ) );
                if ( helperTypeInfo == null )
                {
                    // helper type was added since template source registration last executed
                    await AddHelperTypeRegistrationAsync( templateSourceId, helperTypeDefinition, registrationResult );
                }
                else
                {
                    await UpdateHelperTypeRegistrationAsync( helperTypeInfo.ArtefactTemplateHelperTypeId, helperTypeDefinition, registrationResult );
                }
            }

            // we don't know about any helper types that disappear in the list of helper types for the template source!

            return registrationResult;
        }

        /// <summary>
        /// Loads the source record only to read its code, which forms part of the lookup key.
        /// </summary>
        private async Task AddHelperTypeRegistrationAsync(int templateSourceId, ArtefactTemplateHelperTypeDefinition helperTypeDefinition, RegistrationResult registrationResult)
        {
            var templateSource = await CodeGenTemplateSourceEdit.GetCodeGenTemplateSourceEditAsync( templateSourceId );

            var helperType = await ArtefactTemplateHelperTypeEdit.NewArtefactTemplateHelperTypeEditAsync();
            helperType.CodeGenTemplateSourceId = templateSourceId;

            await _helperTypeDefinitionApplicator.ApplyHelperTypeDefinitionAsync( helperTypeDefinition, helperType );

            // An invalid record is reported as a failure and not saved, so the lookup also never
            // gets an id for it.
            if ( !helperType.IsValid )
            {
                registrationResult.RecordFailure( helperType.BuildValidationFailureMessages() );
                return;
            }
            // The instance returned by SaveAsync replaces the local one, and the lookup below
            // reads its helper type id.
            helperType = await helperType.SaveAsync();
            registrationResult.RecordSuccessfulAddition();

            // make sure lookup cache is aware of new id, so we can actually associate this helper's type 
            _artefactTemplateHelperTypeLookup.AddArtefactTemplateHelperType( templateSource.CodeGenTemplateSourceCode, helperType.ArtefactTemplateHelperTypeCode, helperType.ArtefactTemplateHelperTypeId );
        }

        /// <summary>
        /// templateId is the stored helper type's id, not a template id.
        /// </summary>
        private async Task UpdateHelperTypeRegistrationAsync(int templateId, ArtefactTemplateHelperTypeDefinition helperTypeDefinition, RegistrationResult registrationResult)
        {
            var helperType = await ArtefactTemplateHelperTypeEdit.GetArtefactTemplateHelperTypeEditAsync( templateId );

            // now apply helper type definition values on top of the helper type
            await _helperTypeDefinitionApplicator.ApplyHelperTypeDefinitionAsync( helperTypeDefinition, helperType );

            // make sure if anything changed before doing the save operation
            if ( helperType.IsDirty )
            {
                // Validity is checked only for changed records. An unchanged record is neither
                // saved nor counted, even if it would fail validation.
                if ( !helperType.IsValid )
                {
                    registrationResult.RecordFailure( helperType.BuildValidationFailureMessages() );
                    return;
                }
                await helperType.SaveAsync();
                registrationResult.RecordSuccessfulUpdate();
            }
        }
    }
}
