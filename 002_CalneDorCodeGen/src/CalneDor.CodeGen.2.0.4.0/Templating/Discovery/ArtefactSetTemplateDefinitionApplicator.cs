/*
 * Brings an editable artefact set template into line with a definition object. Top-level fields
 * are copied over, then properties, batches, batch members (nested to any depth) and member
 * property overrides are each synchronised the same way. In each child collection, definitions are
 * matched to existing edit records by name or code ignoring case, and a definition with no match
 * gets a new record. Afterwards, records that no definition matches are removed. Error strings
 * from every level are gathered into one list and returned; the only error raised here is an
 * unrecognised artefact template code.
 */
namespace CalneDor.CodeGen.Templating.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using CalneDor.Core.Templating;
    using CalneDor.CodeGen.Contracts.TemplateSources;

    public class ArtefactSetTemplateDefinitionApplicator
    {
        /// <summary>
        /// Turns a template source code plus artefact template code into an id; the same lookup
        /// instance serves every batch member at every nesting depth.
        /// </summary>
        private readonly ArtefactTemplateLookup _artefactTemplateLookup;

        public ArtefactSetTemplateDefinitionApplicator(
            ArtefactTemplateLookup artefactTemplateLookup)
        {
            _artefactTemplateLookup = artefactTemplateLookup;
        }

        /// <summary>
        /// Awaits the lookup's own initialisation; the lookup is the object later queried for
        /// artefact template ids.
        /// </summary>
        public async Task InitialiseAsync()
        {
            await _artefactTemplateLookup.InitialiseAsync();
        }

        /// <summary>
        /// Mutates the passed edit object in place rather than building a new one. Property errors
        /// come before batch errors in the returned list, and an empty list means nothing was
        /// reported.
        /// </summary>
        public IReadOnlyList<string> ApplyTemplateDefinition(
            int templateSourceId,
            ArtefactSetTemplateDefinition templateDefinition,
            ArtefactSetTemplateEdit ArtefactSetTemplate)
        {
            var validationErrors = new List<string>();
            
            ArtefactSetTemplate.ArtefactSetTemplateCode = templateDefinition.ArtefactSetTemplateCode;
            ArtefactSetTemplate.ArtefactSetTemplateName = templateDefinition.ArtefactSetTemplateName;
            ArtefactSetTemplate.ArtefactSetTemplateDescription = templateDefinition.ArtefactSetTemplateDescription;
            ArtefactSetTemplate.Sequence = templateDefinition.Sequence;
            
            var propertyValidationErrors = this.ApplyTemplatePropertyDefinitions(
                templateSourceId,
                templateDefinition,
                ArtefactSetTemplate);
            validationErrors.AddRange(propertyValidationErrors);

            var batchValidationErrors = this.ApplyTemplateBatchDefinitions(
                templateSourceId,
                templateDefinition,
                ArtefactSetTemplate);
            validationErrors.AddRange(batchValidationErrors);

            return validationErrors;
        }

        private IReadOnlyList<string> ApplyTemplatePropertyDefinitions(
            int templateSourceId,
            ArtefactSetTemplateDefinition templateDefinition,
            ArtefactSetTemplateEdit artefactSetTemplate)
        {
            var validationErrors = new List<string>();

            // Matching uses InvariantCultureIgnoreCase, so a definition named "Name" updates an
            // existing record named "NAME" and renames it to the definition's casing. If two
            // definitions differ only by case, the second finds the record the first just filled
            // and overwrites it, leaving a single record.
            foreach (var propertyDefinition in templateDefinition.Properties)
            {
                ArtefactSetTemplatePropertyEdit propertyEdit = artefactSetTemplate.Properties
                    .FirstOrDefault(p => p.PropertyName.Equals(propertyDefinition.PropertyName, StringComparison.InvariantCultureIgnoreCase));

                if (propertyEdit == null)
                {
                    // The new record only receives its name inside
                    // ApplyTemplatePropertyDefinition, after which later iterations and the
                    // removal pass can find it.
                    propertyEdit = artefactSetTemplate.Properties.AddNew();
                }

                var propertyValidationErrors = this.ApplyTemplatePropertyDefinition(
                    templateSourceId,
                    propertyDefinition,
                    propertyEdit);

                validationErrors.AddRange(propertyValidationErrors);
            }

            // Delete child records that do not exist in the source
            for (int i = 0; i < artefactSetTemplate.Properties.Count;)
            {
                var existingPropertyEdit = artefactSetTemplate.Properties[i];
                if (!templateDefinition.Properties.Any(p => p.PropertyName.Equals(existingPropertyEdit.PropertyName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // Removal is judged against the definitions, so records added or updated in
                    // the loop above always survive this pass.
                    artefactSetTemplate.Properties.Remove(existingPropertyEdit);
                }
                else
                {
                    // The index advances only when a record is kept, because Remove shifts later
                    // items down one place. For records [A, B, C] and definitions {a, c}: A is
                    // kept (i becomes 1), B is removed (C moves to index 1, i stays 1), C is kept
                    // (i becomes 2), and the result is [A, C].
                    i++;
                }
            }

            return validationErrors;
        }

        private IReadOnlyList<string> ApplyTemplatePropertyDefinition(
            int templateSourceId,
            ArtefactSetTemplatePropertyDefinition propertyDefinition,
            ArtefactSetTemplatePropertyEdit propertyEdit)
        {
            var validationErrors = new List<string>();

            propertyEdit.PropertyName = propertyDefinition.PropertyName;
            propertyEdit.PropertyFriendlyName = propertyDefinition.PropertyFriendlyName;
            propertyEdit.PropertyDescription = propertyDefinition.PropertyDescription;
            propertyEdit.DefaultValueTemplate = propertyDefinition.DefaultValueTemplate;
            propertyEdit.ValidationRulesXML = propertyDefinition.ValidationRulesXML;
            // Allowed values are reset to an empty element on every apply and are not taken from
            // the definition.
            propertyEdit.AllowedValuesXML = "<AllowedValues />";
            // The definition carries an editor type code, which is converted here to the editor
            // type the edit record stores.
            propertyEdit.ArtefactSetPropertyEditorType =
                ArtefactSetPropertyEditorTypeCodeConverter.ToArtefactSetPropertyEditorType(propertyDefinition.EditorTypeCode);
            propertyEdit.Sequence = propertyDefinition.Sequence;

            return validationErrors;
        }

        private IReadOnlyList<string> ApplyTemplateBatchDefinitions(
            int templateSourceId,
            ArtefactSetTemplateDefinition templateDefinition,
            ArtefactSetTemplateEdit artefactSetTemplate)
        {
            var validationErrors = new List<string>();

            foreach (var batchDefinition in templateDefinition.Batches)
            {
                ArtefactSetTemplateBatchEdit batchEdit = artefactSetTemplate.Batches
                    .FirstOrDefault(p => p.ArtefactSetTemplateBatchCode.Equals(batchDefinition.ArtefactSetTemplateBatchCode, StringComparison.InvariantCultureIgnoreCase));

                if (batchEdit == null)
                {
                    batchEdit = artefactSetTemplate.Batches.AddNew();
                }

                var batchValidationErrors = this.ApplyTemplateBatchDefinition(
                    templateSourceId,
                    batchDefinition,
                    batchEdit);

                validationErrors.AddRange(batchValidationErrors);
            }

            // Delete child records that do not exist in the source
            for (int i = 0; i < artefactSetTemplate.Batches.Count;)
            {
                var existingBatchEdit = artefactSetTemplate.Batches[i];
                if (!templateDefinition.Batches.Any(p => p.ArtefactSetTemplateBatchCode.Equals(existingBatchEdit.ArtefactSetTemplateBatchCode, StringComparison.InvariantCultureIgnoreCase)))
                {
                    artefactSetTemplate.Batches.Remove(existingBatchEdit);
                }
                else
                {
                    i++;
                }
            }

            return validationErrors;
        }

        private IReadOnlyList<string> ApplyTemplateBatchDefinition(
            int templateSourceId,
            ArtefactSetTemplateBatchDefinition batchDefinition,
            ArtefactSetTemplateBatchEdit batchEdit)
        {
            var validationErrors = new List<string>();

            batchEdit.ArtefactSetTemplateBatchCode = batchDefinition.ArtefactSetTemplateBatchCode;
            batchEdit.ArtefactSetTemplateBatchName = batchDefinition.ArtefactSetTemplateBatchName;
            batchEdit.ArtefactSetTemplateBatchDescription = batchDefinition.ArtefactSetTemplateBatchDescription;
            batchEdit.RequiresParent = batchDefinition.RequiresParent;
            batchEdit.RequiresDataStructure = batchDefinition.RequiresDataStructure;
            batchEdit.Sequence = batchDefinition.Sequence;
            // A matched batch is set active even if it was inactive before, so reapplying a
            // definition reactivates it.
            batchEdit.IsActive = true;


            var memberErrors = this.ApplyTemplateBatchMemberDefinitions(
                templateSourceId,
                batchDefinition,
                batchEdit);

            validationErrors.AddRange(memberErrors);
            
            return validationErrors;
        }

        /// <summary>
        /// Handles the top-level members of a batch. The overload that takes a member definition
        /// handles nested members, and ApplyTemplateBatchMemberDefinition calls it for each member.
        /// The recursion stops at a definition whose Members collection is empty. Codes are matched
        /// only within the parent's own collection, so the same code under two parents refers to
        /// two separate records.
        /// </summary>
        private IReadOnlyList<string> ApplyTemplateBatchMemberDefinitions(
            int templateSourceId,
            ArtefactSetTemplateBatchDefinition templateDefinition,
            ArtefactSetTemplateBatchEdit artefactSetTemplateBatch)
        {
            var validationErrors = new List<string>();
            
            foreach (var memberDefinition in templateDefinition.Members)
            {
                ArtefactSetTemplateBatchMemberEdit memberEdit = artefactSetTemplateBatch.BatchMembers
                    .FirstOrDefault(p => p.ArtefactSetTemplateBatchMemberCode.Equals(memberDefinition.ArtefactSetTemplateBatchMemberCode, StringComparison.InvariantCultureIgnoreCase));

                if (memberEdit == null)
                {
                    memberEdit = artefactSetTemplateBatch.BatchMembers.AddNew();
                }

                var memberValidationErrors = this.ApplyTemplateBatchMemberDefinition(
                    templateSourceId,
                    memberDefinition,
                    memberEdit);

                validationErrors.AddRange(memberValidationErrors);
            }

            // Delete child records that do not exist in the source
            for (int i = 0; i < artefactSetTemplateBatch.BatchMembers.Count;)
            {
                var existingMemberEdit = artefactSetTemplateBatch.BatchMembers[i];
                if (!templateDefinition.Members.Any(p => p.ArtefactSetTemplateBatchMemberCode.Equals(existingMemberEdit.ArtefactSetTemplateBatchMemberCode, StringComparison.InvariantCultureIgnoreCase)))
                {
                    artefactSetTemplateBatch.BatchMembers.Remove(existingMemberEdit);
                }
                else
                {
                    i++;
                }
            }

            return validationErrors;
        }

        /// <summary>
        /// Same add, update and remove pass as the batch-level overload, but over a member's child
        /// members, which gives the member tree its recursion.
        /// </summary>
        private IReadOnlyList<string> ApplyTemplateBatchMemberDefinitions(
            int templateSourceId,
            ArtefactSetTemplateBatchMemberDefinition templateDefinition,
            ArtefactSetTemplateBatchMemberEdit artefactSetTemplateBatchMember)
        {
            var validationErrors = new List<string>();

            foreach (var memberDefinition in templateDefinition.Members)
            {
                // The ?? fallback does the same thing as the explicit null check used in the other
                // collection passes.
                var childMemberEdit = artefactSetTemplateBatchMember.BatchMembers
                    .FirstOrDefault(m => m.ArtefactSetTemplateBatchMemberCode.Equals(memberDefinition.ArtefactSetTemplateBatchMemberCode, StringComparison.InvariantCultureIgnoreCase))
                    ?? artefactSetTemplateBatchMember.BatchMembers.AddNew();

                validationErrors.AddRange(this.ApplyTemplateBatchMemberDefinition(
                    templateSourceId,
                    memberDefinition,
                    childMemberEdit));
            }

            // Delete child records that do not exist in the source
            int index = 0;
            // The index moves only past kept records, for the same reason as the property and
            // batch removal loops: Remove pulls the next record into the current slot.
            while (index < artefactSetTemplateBatchMember.BatchMembers.Count)
            {
                var candidate = artefactSetTemplateBatchMember.BatchMembers[index];
                bool stillDefined = templateDefinition.Members.Any(m => m.ArtefactSetTemplateBatchMemberCode.Equals(candidate.ArtefactSetTemplateBatchMemberCode, StringComparison.InvariantCultureIgnoreCase));

                if (stillDefined)
                {
                    index++;
                }
                else
                {
                    artefactSetTemplateBatchMember.BatchMembers.Remove(candidate);
                }
            }

            return validationErrors;
        }

        private IReadOnlyList<string> ApplyTemplateBatchMemberDefinition(
            int templateSourceId,
            ArtefactSetTemplateBatchMemberDefinition memberDefinition,
            ArtefactSetTemplateBatchMemberEdit memberEdit)
        {
            var validationErrors = new List<string>();
            
            memberEdit.ArtefactSetTemplateBatchMemberCode = memberDefinition.ArtefactSetTemplateBatchMemberCode;
            memberEdit.ArtefactNameTemplate = memberDefinition.ArtefactNameOverrideTemplate;
            
            // Both codes are passed, so an artefact template is identified by its source as well
            // as its own code.
            var artefactTemplateId = _artefactTemplateLookup.GetArtefactTemplateId(
                memberDefinition.CodeGenTemplateSourceCode,
                memberDefinition.ArtefactTemplateCode);

            // A negative id means the lookup did not recognise the pair. The error is recorded but
            // processing carries on, so the caller learns of it only through the returned list.
            if (artefactTemplateId < 0)
            {
                validationErrors.Add("Artefact template code '" + memberDefinition.ArtefactTemplateCode + "' not recognised!");
            }

            // The id is assigned even when negative, so after a failed lookup the record holds
            // that negative value.
            memberEdit.ArtefactTemplateId = artefactTemplateId;

            memberEdit.EditDuringCreation = memberDefinition.EditDuringCreation;
            memberEdit.Sequence = memberDefinition.Sequence;
            memberEdit.IsActive = true;

            // Overrides are applied before child members, so this member's override errors precede
            // those of its descendants in the list.
            var propertyOverrideErrors = this.ApplyPropertyOverrideDefinitions(
                templateSourceId,
                memberDefinition,
                memberEdit);

            validationErrors.AddRange(propertyOverrideErrors);

            // Recurses into nested members through the overload that takes a member definition.
            var memberErrors = this.ApplyTemplateBatchMemberDefinitions(
                templateSourceId,
                memberDefinition,
                memberEdit);

            validationErrors.AddRange(memberErrors);

            return validationErrors;
        }

        private IReadOnlyList<string> ApplyPropertyOverrideDefinitions(
            int templateSourceId,
            ArtefactSetTemplateBatchMemberDefinition templateDefinition,
            ArtefactSetTemplateBatchMemberEdit memberEdit)
        {
            var validationErrors = new List<string>();

            // Overrides are keyed by property name, ignoring case, in the same way as the
            // set-level properties.
            foreach (var overrideDefinition in templateDefinition.PropertyOverrides)
            {
                ArtefactSetTemplateBatchMemberPropertyOverrideEdit overrideEdit = memberEdit.PropertyOverrides
                    .FirstOrDefault(p => p.PropertyName.Equals(overrideDefinition.PropertyName, StringComparison.InvariantCultureIgnoreCase));

                if (overrideEdit == null)
                {
                    overrideEdit = memberEdit.PropertyOverrides.AddNew();
                }

                var overrideValidationErrors = this.ApplyPropertyOverrideDefinition(
                    templateSourceId,
                    overrideDefinition,
                    overrideEdit);

                validationErrors.AddRange(overrideValidationErrors);
            }

            // Delete child records that do not exist in the source
            for (int i = 0; i < memberEdit.PropertyOverrides.Count;)
            {
                var existingOverrideEdit = memberEdit.PropertyOverrides[i];
                if (!templateDefinition.PropertyOverrides.Any(p => p.PropertyName.Equals(existingOverrideEdit.PropertyName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    memberEdit.PropertyOverrides.Remove(existingOverrideEdit);
                }
                else
                {
                    i++;
                }
            }

            return validationErrors;
        }

        private IReadOnlyList<string> ApplyPropertyOverrideDefinition(
            int templateSourceId,
            ArtefactSetTemplateBatchMemberPropertyOverrideDefinition overrideDefinition,
            ArtefactSetTemplateBatchMemberPropertyOverrideEdit overrideEdit)
        {
            var validationErrors = new List<string>();

            overrideEdit.PropertyName = overrideDefinition.PropertyName;
            // Only the name and default value template are copied onto an override record.
            overrideEdit.DefaultValueTemplate = overrideDefinition.DefaultValueTemplate;

            return validationErrors;
        }
    }
}
