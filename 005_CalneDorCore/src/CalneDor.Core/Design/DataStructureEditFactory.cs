/*
 * Builds a new, unsaved DataStructureEdit from a stored data structure template. It fetches the
 * template, creates an empty structure for the design version, and copies across the name and the
 * structure flags. It then adds one field for each field template and one fieldset for each
 * fieldset template. Field names, default values and fieldset names are produced by
 * Tokeniser.Replace, with the structure name as the only token. Fieldset members are linked to the
 * new fields through a map from template field ids to the new field ids, so fields must be created
 * before fieldsets. The caller must save the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.Core.Templating.DataStructures;

namespace CalneDor.Core.Design
{
    public static class DataStructureEditFactory
    {
        public static async Task<DataStructureEdit> CreateDataStructureEditAsync(int designId, int designVersionId, int dataStructureTemplateId, string dataStructureName)
        {
            var dataStructureTemplate = await DataStructureTemplateEdit.GetDataStructureTemplateEditAsync(dataStructureTemplateId);
            var dataStructureEdit = await DataStructureEdit.NewDataStructureAsync(designVersionId);
            ApplyDataStructureTemplate(dataStructureTemplate, dataStructureEdit, dataStructureName);
            return dataStructureEdit;
        }

        private static void ApplyDataStructureTemplate(DataStructureTemplateEdit template, DataStructureEdit dataStructureEdit, string dataStructureName)
        {
            FieldEdit fieldEdit;
            FieldsetEdit fieldsetEdit;
            // The capacity of 25 is only an initial size; the map grows as needed.
            Dictionary<int, int> fieldMappings = new Dictionary<int, int>(25);

            dataStructureEdit.DataStructureName = dataStructureName;
            dataStructureEdit.ContainsPII = template.ContainsPII;
            dataStructureEdit.IncludeAuditFields = template.IncludeAuditFields;

            foreach (var fieldTemplate in template.FieldTemplates)
            {
                // The mapped value is whatever FieldId the new field holds right after AddNew,
                // before any save. Add throws if two field templates share an id.
                fieldEdit = dataStructureEdit.Fields.AddNew();
                //Map each field template's id to the id of the field created from it, so fieldset members can be linked to the new fields.
                fieldMappings.Add(fieldTemplate.FieldTemplateId, fieldEdit.FieldId);
                ApplyFieldTemplate(fieldTemplate, fieldEdit, dataStructureName);
            }
            // This loop runs after the field loop, so every field template id is already in the
            // map when fieldset members look it up.
            foreach (var fieldsetTemplate in template.FieldsetTemplates)
            {
                fieldsetEdit = dataStructureEdit.Fieldsets.AddNew();
                ApplyFieldsetTemplate(fieldsetTemplate, fieldsetEdit, dataStructureName);
                ApplyFieldsetMemberTemplates(fieldsetTemplate, fieldsetEdit, dataStructureName, fieldMappings);
            }
        }

        private static void ApplyFieldTemplate(FieldTemplateEdit template, FieldEdit fieldEdit, string dataStructureName)
        {
            string fieldName;
            string defaultValue;
            // Only one token, "dataStructureName", is supplied. Its value is substituted into both
            // the naming template and the default value.
            Dictionary<string, string> tokens = new Dictionary<string, string>(5);
            tokens.Add("dataStructureName", dataStructureName);
            fieldName = Tokeniser.Replace(template.FieldNamingTemplate, tokens);
            defaultValue = Tokeniser.Replace(template.DefaultValue, tokens);

            fieldEdit.FieldName = fieldName;
            fieldEdit.DataType = template.DataType;
            fieldEdit.IsUnlimitedLength = template.IsUnlimitedLength;
            fieldEdit.DataLength = template.DataLength;
            fieldEdit.DefaultValue = defaultValue;
            fieldEdit.SpecialBehaviours = template.SpecialBehaviours;
            fieldEdit.IsRequired = template.IsRequired;
        }

        /// <summary>
        /// Same token substitution as for fields, applied to the fieldset naming template.
        /// </summary>
        private static void ApplyFieldsetTemplate(FieldsetTemplateEdit template, FieldsetEdit fieldsetEdit, string dataStructureName)
        {
            string fieldsetName;
            Dictionary<string, string> tokens = new Dictionary<string, string>(5);
            tokens.Add("dataStructureName", dataStructureName);
            fieldsetName = Tokeniser.Replace(template.FieldsetNamingTemplate, tokens);

            fieldsetEdit.FieldsetName = fieldsetName;
            fieldsetEdit.FieldsetBehaviours = template.FieldsetBehaviours;
        }

        /// <summary>
        /// Each member template becomes one new member pointing at the field built from the same
        /// field template.
        /// </summary>
        private static void ApplyFieldsetMemberTemplates(FieldsetTemplateEdit template, FieldsetEdit fieldsetEdit, string dataStructureName, IReadOnlyDictionary<int, int> fieldMappings)
        {
            FieldsetMemberEdit fieldEdit;

            foreach (var fieldTemplate in template.FieldsetMemberTemplates)
            {
                fieldEdit = fieldsetEdit.FieldsetMembers.AddNew();
                // The indexer throws KeyNotFoundException if a member template refers to a field
                // template that is not among the structure template's FieldTemplates.
                fieldEdit.FieldId = fieldMappings[fieldTemplate.FieldTemplateId];
            }
        }
    }

}
