/*
 * Turns an artefact set template business object into its definition tree. Category ids become
 * codes through a dictionary loaded once. Each batch member's template id becomes a template
 * source code and a template code through the injected lookup. Properties are copied as they are,
 * while batches and members are copied only when active. Members nest, and AddMemberDefinitions
 * walks them recursively. InitialiseAsync loads both lookups and runs on the first conversion if
 * no caller has run it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating
{
    /// <summary>
    /// Creates the definition of an artefact set template from its business object; the reverse of
    /// <see cref="ArtefactSetTemplateDefinitionApplicator"/>.
    /// </summary>
    public class ArtefactSetTemplateDefinitionFactory
    {
        private readonly ArtefactTemplateLookup _artefactTemplateLookup;
        /// <summary>
        /// Null until InitialiseAsync runs. The conversion checks only this field for null, so the
        /// template lookup is initialised along with it.
        /// </summary>
        private IDictionary<int, string> _categoryCodes;

        public ArtefactSetTemplateDefinitionFactory(ArtefactTemplateLookup artefactTemplateLookup)
        {
            _artefactTemplateLookup = artefactTemplateLookup;
        }

        public async Task InitialiseAsync()
        {
            await _artefactTemplateLookup.InitialiseAsync();

            var categories = await ArtefactSetTemplateCategoryList.GetArtefactSetTemplateCategoryListAsync();
            _categoryCodes = categories.ToDictionary(c => c.ArtefactSetTemplateCategoryId, c => c.ArtefactSetTemplateCategoryCode);
        }

        public async Task<ArtefactSetTemplateDefinition> FromArtefactSetTemplateEditAsync(ArtefactSetTemplateEdit artefactSetTemplate)
        {
            if (_categoryCodes == null)
            {
                await InitialiseAsync();
            }

            // The category indexer throws KeyNotFoundException for a category id not in the loaded
            // list, whereas the category factories fall back to an empty or null code.
            var definition = new ArtefactSetTemplateDefinition
            {
                ArtefactSetTemplateCode = artefactSetTemplate.ArtefactSetTemplateCode,
                ArtefactSetTemplateName = artefactSetTemplate.ArtefactSetTemplateName,
                ArtefactSetTemplateDescription = artefactSetTemplate.ArtefactSetTemplateDescription,
                ArtefactSetTemplateCategoryCode = _categoryCodes[artefactSetTemplate.ArtefactSetTemplateCategoryId],
                Sequence = artefactSetTemplate.Sequence
            };

            // Every property is copied, with no active filter; the editor type enum becomes its
            // code.
            foreach (var property in artefactSetTemplate.Properties)
            {
                definition.Properties.Add(new ArtefactSetTemplatePropertyDefinition
                {
                    PropertyName = property.PropertyName,
                    PropertyFriendlyName = property.PropertyFriendlyName,
                    PropertyDescription = property.PropertyDescription,
                    DefaultValueTemplate = property.DefaultValueTemplate,
                    ValidationRulesXML = property.ValidationRulesXML,
                    EditorTypeCode = ArtefactSetPropertyEditorTypeCodeConverter.FromArtefactSetPropertyEditorType(property.ArtefactSetPropertyEditorType),
                    Sequence = property.Sequence
                });
            }

            // Inactive batches are left out together with all their members.
            foreach (var batch in artefactSetTemplate.Batches.Where(b => b.IsActive))
            {
                var batchDefinition = new ArtefactSetTemplateBatchDefinition
                {
                    ArtefactSetTemplateBatchCode = batch.ArtefactSetTemplateBatchCode,
                    ArtefactSetTemplateBatchName = batch.ArtefactSetTemplateBatchName,
                    ArtefactSetTemplateBatchDescription = batch.ArtefactSetTemplateBatchDescription,
                    RequiresParent = batch.RequiresParent,
                    RequiresDataStructure = batch.RequiresDataStructure,
                    Sequence = batch.Sequence
                };
                AddMemberDefinitions(batch.BatchMembers, batchDefinition.Members);
                definition.Batches.Add(batchDefinition);
            }

            return definition;
        }

        /// <summary>
        /// Copies one level of members depth first. The recursive call copies each active member's
        /// children into that member's own Members list. An inactive member drops its whole
        /// subtree: active A holding inactive B, which holds C, yields A with no children.
        /// </summary>
        private void AddMemberDefinitions(IEnumerable<ArtefactSetTemplateBatchMemberEdit> members, IList<ArtefactSetTemplateBatchMemberDefinition> memberDefinitions)
        {
            foreach (var member in members.Where(m => m.IsActive))
            {
                // Returns both codes at once, because a definition names its template by source
                // code and template code rather than by id.
                var templateCodes = _artefactTemplateLookup.GetArtefactTemplateCodes(member.ArtefactTemplateId);
                var memberDefinition = new ArtefactSetTemplateBatchMemberDefinition
                {
                    ArtefactSetTemplateBatchMemberCode = member.ArtefactSetTemplateBatchMemberCode,
                    CodeGenTemplateSourceCode = templateCodes.CodeGenTemplateSourceCode,
                    ArtefactTemplateCode = templateCodes.ArtefactTemplateCode,
                    ArtefactNameOverrideTemplate = member.ArtefactNameTemplate,
                    EditDuringCreation = member.EditDuringCreation,
                    Sequence = member.Sequence
                };

                // All overrides are copied in list order, with no active filter.
                foreach (var propertyOverride in member.PropertyOverrides)
                {
                    memberDefinition.PropertyOverrides.Add(new ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
                    {
                        PropertyName = propertyOverride.PropertyName,
                        DefaultValueTemplate = propertyOverride.DefaultValueTemplate
                    });
                }

                // Children are filled in before the member is appended, so each member reaches the
                // list already complete.
                AddMemberDefinitions(member.BatchMembers, memberDefinition.Members);
                memberDefinitions.Add(memberDefinition);
            }
        }
    }
}
