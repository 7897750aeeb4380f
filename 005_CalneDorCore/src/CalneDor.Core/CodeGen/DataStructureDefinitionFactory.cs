/*
 * Builds a code-generation DataStructure from a stored DataStructureEdit. It copies the name and
 * PII flag and converts every field. It then adds fields from the first primary key fieldset and
 * from each index fieldset, and appends fields and indexes from a partial template when audit
 * fields are requested. Primary key and index entries are new Field objects built from the
 * matching FieldEdit, not the instances held in AllFields. Fieldset members whose id matches no
 * field are skipped. Unlimited-length fields get int.MaxValue as their data length in both the
 * plain path and the templated path.
 */
using System.Linq;
using System.Threading.Tasks;
using CalneDor.Core.Design;
using CalneDor.Core.Templating.DataStructures;

namespace CalneDor.Core.CodeGen
{
  public class DataStructureDefinitionFactory : IDataStructureDefinitionFactory
  {
    /// <summary>
    /// Nothing is cached here; each call fetches the edit object again and fills a new
    /// DataStructure.
    /// </summary>
    public async Task<DataStructure> CreateDataStructureAsync(int dataStructureId)
    {
      var dataStructureEdit = await DataStructureEdit.GetDataStructureAsync(dataStructureId);

      var dataStructure = new DataStructure();

      await ApplyDataStructureDefinitionAsync(dataStructureEdit, dataStructure);

      return dataStructure;
    }

    private async Task ApplyDataStructureDefinitionAsync(DataStructureEdit dataStructureEdit, DataStructure dataStructure)
    {
      dataStructure.DataStructureName = dataStructureEdit.DataStructureName;
      dataStructure.ContainsPII = dataStructureEdit.ContainsPII;
      
      ApplyFieldDefinitions(dataStructureEdit, dataStructure);

      ApplyPrimaryKeyFieldDefinitions(dataStructureEdit, dataStructure);

      ApplyIndexDefinitions(dataStructureEdit, dataStructure);

      if (dataStructureEdit.IncludeAuditFields)
      {
        // Template fields are added after the structure's own fields, so they come last in
        // AllFields.
        await ApplyPartialTemplateDefinitionsAsync(-1, dataStructure);
      }
    }

    private void ApplyFieldDefinitions(DataStructureEdit dataStructureEdit, DataStructure dataStructure)
    {
      foreach (var fieldEdit in dataStructureEdit.Fields)
      {
        var field = CreateFieldDefinition(fieldEdit);

        dataStructure.AllFields.Add(field);
      }
    }

    private void ApplyPrimaryKeyFieldDefinitions(DataStructureEdit dataStructureEdit, DataStructure dataStructure)
    {
      // Only the first fieldset flagged PrimaryKey is used. The bitmask test also matches
      // fieldsets that carry other flags, so a fieldset flagged PrimaryKey and Index supplies
      // primary key fields here and also becomes an index in ApplyIndexDefinitions.
      var primaryKeyFieldset = dataStructureEdit.Fieldsets
        .FirstOrDefault(fs => (fs.FieldsetBehaviours & FieldsetBehaviours.PrimaryKey) == FieldsetBehaviours.PrimaryKey);
      
      // With no primary key fieldset, PrimaryKeyFields stays empty.
      if (primaryKeyFieldset == null)
      {
        return;
      }

      foreach (var fieldsetMember in primaryKeyFieldset.FieldsetMembers)
      {
        var fieldEdit = dataStructureEdit.Fields.FirstOrDefault(f => f.FieldId == fieldsetMember.FieldId);

        if (fieldEdit != null)
        {
          var pkField = CreateFieldDefinition(fieldEdit);

          dataStructure.PrimaryKeyFields.Add(pkField);
        }
      }
    }

    private void ApplyIndexDefinitions(DataStructureEdit dataStructureEdit, DataStructure dataStructure)
    {
      var indexFieldsets = dataStructureEdit.Fieldsets.Where(fs => (fs.FieldsetBehaviours & FieldsetBehaviours.Index) == FieldsetBehaviours.Index);

      if (indexFieldsets == null)
      {
        return;
      }
      
      foreach (var fs in indexFieldsets)
      {
        var index = new Index();

        foreach (var fieldsetMember in fs.FieldsetMembers)
        {
          var fieldEdit = dataStructureEdit.Fields.FirstOrDefault(f => f.FieldId == fieldsetMember.FieldId);

          if (fieldEdit != null)
          {
            var indexField = CreateFieldDefinition(fieldEdit);

            index.Fields.Add(indexField);
          }
        }

        // Each index fieldset yields one Index, even when none of its members match a field, in
        // which case the Index has no fields.
        dataStructure.Indexes.Add(index);
      }
    }

    private Field CreateFieldDefinition(FieldEdit fieldEdit)
    {
      var field = new Field();

      field.FieldName = fieldEdit.FieldName;
      field.DataType = fieldEdit.DataType;
      field.IsUnlimitedLength = fieldEdit.IsUnlimitedLength;
      
      // For example, a FieldEdit with IsUnlimitedLength true and DataLength 50 yields DataLength
      // int.MaxValue, and the stored 50 is ignored.
      if (field.IsUnlimitedLength)
      {
        field.DataLength = int.MaxValue;
      }
      else
      {
        field.DataLength = fieldEdit.DataLength;
      }
      
      field.DefaultValue = fieldEdit.DefaultValue;
      field.IsRequired = fieldEdit.IsRequired;
      field.SpecialFieldBehaviours = fieldEdit.SpecialBehaviours;

      return field;
    }

    private async Task ApplyPartialTemplateDefinitionsAsync(int partialTemplateId, DataStructure dataStructure)
    {

      // Only the template's fields and index fieldsets are applied; its primary key fieldsets are
      // not read.
      var auditFieldsTemplate = await DataStructureTemplateEdit.GetDataStructureTemplateEditAsync(partialTemplateId);

      ApplyTemplateFieldDefinitions(auditFieldsTemplate, dataStructure);
      
      ApplyTemplateIndexDefinitions(auditFieldsTemplate, dataStructure);
    }

    private void ApplyTemplateFieldDefinitions(DataStructureTemplateEdit dataStructureTemplate, DataStructure dataStructure)
    {
      foreach (var fieldTemplate in dataStructureTemplate.FieldTemplates)
      {
        var field = CreateTemplatedFieldDefinition(fieldTemplate);

        dataStructure.AllFields.Add(field);
      }
    }

    private void ApplyTemplateIndexDefinitions(DataStructureTemplateEdit dataStructureTemplate, DataStructure dataStructure)
    {
      var indexFieldsets = dataStructureTemplate.FieldsetTemplates.Where(fs => (fs.FieldsetBehaviours & FieldsetBehaviours.Index) == FieldsetBehaviours.Index);

      if (indexFieldsets == null)
      {
        return;
      }
      
      foreach (var fs in indexFieldsets)
      {
        var index = new Index();

        foreach (var fieldsetMember in fs.FieldsetMemberTemplates)
        {
          // Members are matched by FieldTemplateId within the same template.
          var fieldTemplate = dataStructureTemplate.FieldTemplates.FirstOrDefault(f => f.FieldTemplateId == fieldsetMember.FieldTemplateId);

          if (fieldTemplate != null)
          {
            var indexField = CreateTemplatedFieldDefinition(fieldTemplate);

            index.Fields.Add(indexField);
          }
        }

        dataStructure.Indexes.Add(index);
      }
    }

    private Field CreateTemplatedFieldDefinition(FieldTemplateEdit fieldTemplate)
    {
      var field = new Field();

      // The name is the template's naming template string, copied as is with no token substitution
      // here.
      field.FieldName = fieldTemplate.FieldNamingTemplate;
      field.DataType = fieldTemplate.DataType;
      field.IsUnlimitedLength = fieldTemplate.IsUnlimitedLength;
      
      if (field.IsUnlimitedLength)
      {
        field.DataLength = int.MaxValue;
      }
      else
      {
        field.DataLength = fieldTemplate.DataLength;
      }
      
      field.DefaultValue = fieldTemplate.DefaultValue;
      field.IsRequired = fieldTemplate.IsRequired;
      field.SpecialFieldBehaviours = fieldTemplate.SpecialBehaviours;

      return field;
    }

  }
}
