/*
 * Copies a discovered template definition onto an editable template record, then brings the
 * record's child properties and custom helpers into line with that definition.
 * ApplyTemplateDefinitionAsync sets the scalar fields, converts the type and encoding codes
 * through converters, and then reconciles properties and then helpers. Properties are matched by
 * name without regard to case, then updated or added; stored properties the definition no longer
 * lists are deactivated, not deleted. Helpers are resolved to ids through the helper type lookup,
 * added when missing and removed when the definition no longer lists them. All work is
 * synchronous, and the returned task is already completed.
 */
using System.Linq;
using System.Threading.Tasks;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactTemplateDefinitionApplicator
    {
        /// <summary>
        /// Translates in both directions between a helper type id and its pair of template source
        /// code and helper type code; it must already hold an id for every helper that a definition
        /// lists.
        /// </summary>
        private readonly ArtefactTemplateHelperTypeLookup _helperTypeLookup;
        public ArtefactTemplateDefinitionApplicator(ArtefactTemplateHelperTypeLookup helperTypeLookup)
        {
            _helperTypeLookup = helperTypeLookup;
        }

        /// <summary>
        /// Mutates artefactTemplate in place and works the same way for new and existing records.
        /// The only branch on record state is IsNew, which decides whether IsEnabled is taken from
        /// the definition.
        /// </summary>
        public Task ApplyTemplateDefinitionAsync(ArtefactTemplateDefinition templateDefinition, ArtefactTemplateEdit artefactTemplate)
        {
            artefactTemplate.ArtefactTemplateCode = templateDefinition.ArtefactTemplateCode;
            artefactTemplate.ArtefactTemplateName = templateDefinition.ArtefactTemplateName;
            artefactTemplate.ArtefactTemplateDescription = templateDefinition.ArtefactTemplateDescription;
            // ToArtefactType throws ArgumentOutOfRangeException for any code other than its four
            // accepted codes, so a bad code stops the apply before properties or helpers are
            // touched.
            artefactTemplate.ArtefactType = ArtefactTypeCodeConverter.ToArtefactType( templateDefinition.ArtefactTypeCode );
            artefactTemplate.RequiresDataStructure = templateDefinition.RequiresDataStructure;
            artefactTemplate.GenerationTemplatePath = templateDefinition.ArtefactTemplatePath;
            // Cleared on every apply, so any documentation path already stored on the record is
            // overwritten with an empty string.
            artefactTemplate.DocumentationTemplatePath = "";
            artefactTemplate.PrimaryGenerationLanguageCode = templateDefinition.PrimaryLanguageCode;
            artefactTemplate.ArtefactNameTemplate = templateDefinition.ArtefactNameTemplate;
            artefactTemplate.ArtefactSummaryTemplate = templateDefinition.ArtefactSummaryTemplate;
            artefactTemplate.OutputNamingTemplate = templateDefinition.OutputNamingTemplate;
            artefactTemplate.OutputEncoding = OutputEncodingCodeConverter.ToOutputEncoding( templateDefinition.OutputEncodingCode );
            // Reactivates a record that ArtefactTemplateRegistrar deactivated earlier, once the
            // source lists the template again.
            artefactTemplate.IsActive = true;

            // only apply enabled if it is a new record.  Otherwise, hand over to user control
            if ( artefactTemplate.IsNew ) artefactTemplate.IsEnabled = templateDefinition.DefaultIsEnabled;

            artefactTemplate.Sequence = templateDefinition.Sequence;

            // Runs after the scalar fields are set. Each step edits a separate child collection of
            // the same record.
            ApplyTemplatePropertyDefinitions( templateDefinition, artefactTemplate );
            ApplyAdditionalLanguageCodes( templateDefinition, artefactTemplate );
            ApplyCustomHelpers( templateDefinition, artefactTemplate );

            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs two passes over the same collection. The first pass upserts every defined property,
        /// and the second pass deactivates stored properties that no definition names.
        /// </summary>
        private void ApplyTemplatePropertyDefinitions(ArtefactTemplateDefinition templateDefinition, ArtefactTemplateEdit artefactTemplate)
        {
            ArtefactTemplatePropertyEdit propertyEdit;

            // first, apply the properties
            foreach ( var parameterDefinition in templateDefinition.Properties )
            {
                // The match ignores case. For example, the definition name "Namespace" matches a
                // stored "NAMESPACE", and ApplyTemplatePropertyDefinition then rewrites the stored
                // name to "Namespace".
                propertyEdit = artefactTemplate
                    .ArtefactTemplateProperties
                    .FirstOrDefault( p => p.PropertyName.Equals( parameterDefinition.ParameterName, System.StringComparison.InvariantCultureIgnoreCase ) );
                // Adds a new child when nothing matches. It is then filled in the same way as an
                // existing match.
                if ( propertyEdit == null ) propertyEdit = artefactTemplate.ArtefactTemplateProperties.AddNew();
                ApplyTemplatePropertyDefinition( parameterDefinition, propertyEdit );
            }

            // make sure properties that don't exist any more are deactivated
            foreach ( var existingPropertyEdit in artefactTemplate.ArtefactTemplateProperties )
            {
                // Properties added or updated in the first pass always find their own definition
                // here and stay active. Properties with no definition keep their stored values but
                // are marked inactive.
                if ( !templateDefinition.Properties.Any( p => p.ParameterName.Equals( existingPropertyEdit.PropertyName, System.StringComparison.InvariantCultureIgnoreCase ) ) )
                {
                    existingPropertyEdit.IsActive = false;
                }
            }
        }

        /// <summary>
        /// Overwrites every listed field from the definition and sets the property active again,
        /// which undoes an earlier deactivation.
        /// </summary>
        private void ApplyTemplatePropertyDefinition(ArtefactTemplatePropertyDefinition parameterDefinition, ArtefactTemplatePropertyEdit propertyEdit)
        {
            propertyEdit.PropertyName = parameterDefinition.ParameterName;
            // If the friendly name is null or empty, the raw parameter name is used instead, so
            // the friendly name is never left blank.
            if ( !string.IsNullOrEmpty( parameterDefinition.ParameterFriendlyName ) )
            {
                propertyEdit.PropertyFriendlyName = parameterDefinition.ParameterFriendlyName;
            }
            else
            {
                propertyEdit.PropertyFriendlyName = parameterDefinition.ParameterName;
            }
            propertyEdit.PropertyDecription = parameterDefinition.ParameterDescription;
            propertyEdit.DefaultValueTemplate = parameterDefinition.DefaultValueTemplate;
            propertyEdit.ValidationRulesXML = parameterDefinition.ValidationRulesXML;
            // Reset to an empty element on every apply, so any allowed values stored earlier are
            // replaced.
            propertyEdit.AllowedValuesXML = "<AllowedValues />";
            propertyEdit.ArtefactPropertyEditorType = ArtefactPropertyEditorTypeCodeConverter.ToArtefactPropertyEditorType( parameterDefinition.EditorTypeCode );
            propertyEdit.IsActive = true;
        }

        private void ApplyAdditionalLanguageCodes(ArtefactTemplateDefinition templateDefinition, ArtefactTemplateEdit artefactTemplate)
        {
        }

        /// <summary>
        /// First adds a helper for each defined helper type that has none. Then it removes stored
        /// helpers whose source code and type code pair the definition no longer lists.
        /// </summary>
        private void ApplyCustomHelpers(ArtefactTemplateDefinition templateDefinition, ArtefactTemplateEdit artefactTemplate)
        {
            int helperTypeId;
            ArtefactTemplateHelperTypeLookup.ArtefactTemplateHelperTypeCodes helperTypeCodes;

            // first, (re)assign the custom helpers
            foreach ( var helperDefinition in templateDefinition.Helpers )
            {
                // Resolves the definition's code pair to the numeric id stored on helper records.
                helperTypeId = _helperTypeLookup.GetArtefactTemplateHelperTypeId( helperDefinition.CodeGenTemplateSourceCode, helperDefinition.ArtefactTemplateHelperTypeCode );
                // Adds a helper only when none with this id exists. Existing helpers are left as
                // they are, and a pair listed twice in the definition still yields one helper.
                if ( artefactTemplate.ArtefactTemplateHelpers.FirstOrDefault(h => h.ArtefactTemplateHelperTypeId == helperTypeId) == null)
                {
                    var helperEdit = artefactTemplate.ArtefactTemplateHelpers.AddNew();
                    helperEdit.ArtefactTemplateHelperTypeId = helperTypeId;
                }
            }

            // second, delete any custom helpers that are no longer valid for this template
            var index = 0;
            // The index advances only when an item is kept, because Remove shifts later items
            // down. With helpers [A, B, C], removing B at index 1 moves C to index 1, and the
            // index stays at 1 so that C is checked next.
            while ( index < artefactTemplate.ArtefactTemplateHelpers.Count )
            {
                var helperEdit = artefactTemplate.ArtefactTemplateHelpers[index];
                // Reverse lookup from the stored id back to the code pair, so the pair can be
                // compared with the definition.
                helperTypeCodes = _helperTypeLookup.GetArtefactTemplateHelperTypeCodes( helperEdit.ArtefactTemplateHelperTypeId );
                // string.Equals here compares ordinally and with case, unlike the property
                // matching above, so codes must match exactly.
                if ( !templateDefinition.Helpers.Any( p => p.CodeGenTemplateSourceCode.Equals( helperTypeCodes.CodeGenTemplateSourceCode ) && p.ArtefactTemplateHelperTypeCode.Equals( helperTypeCodes.ArtefactTemplateHelperTypeCode ) ) )
                {
                    artefactTemplate.ArtefactTemplateHelpers.Remove( helperEdit );
                }
                else
                {
                    // item was kept, so increment the index to the next item
                    index++;
                }
            }
        }
    }
}
