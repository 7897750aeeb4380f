/*
 * Builds test design data through Core's editable objects. CreateEmployeeAsync saves a three-field
 * data structure whose auto-increment key is also its primary-key fieldset. AddArtefactSetAsync
 * expands a named set template into artefacts under a given parent and data structure, filling in
 * only the property values it is given. Flatten turns an artefact tree into one sequence so
 * callers can visit every node.
 */
using CalneDor.Core;
using CalneDor.Core.Design;
using CalneDor.Core.Templating;

namespace CalneDor.Tests.Generation;

/// <summary>
/// Data structures and artefacts made through Core's business objects, as the design pages make them.
/// </summary>
public static class GenerationFactory
{
	public static async Task<DataStructureEdit> CreateEmployeeAsync(int designVersionId)
	{
		var dataStructure = await DataStructureEdit.NewDataStructureAsync(designVersionId);
		dataStructure.DataStructureName = "Employee";
		// The returned field is kept because the primary-key fieldset member below refers to it by
		// FieldId, which is read before the structure is saved.
		var key = Add(dataStructure, "EmployeeId", DataTypes.Int);
		key.SpecialBehaviours = SpecialFieldBehaviours.AutoIncrement;
		Add(dataStructure, "Surname", DataTypes.UnicodeString).DataLength = 50;
		Add(dataStructure, "StartDate", DataTypes.DateTime);
		var primaryKey = dataStructure.Fieldsets.AddNew();
		primaryKey.FieldsetName = "Primary Key";
		primaryKey.FieldsetBehaviours = FieldsetBehaviours.PrimaryKey;
		primaryKey.FieldsetMembers.AddNew().FieldId = key.FieldId;
		// The object returned by SaveAsync is handed back, not the unsaved instance, so callers
		// read their DataStructureId from the saved one.
		return await dataStructure.SaveAsync();
	}

	/// <summary>
	/// Adds the artefacts of the set template with the name, as the add-artefact-set page does, with the property values given.
	/// </summary>
	public static async Task AddArtefactSetAsync(int designVersionId, string setTemplateName, int parentArtefactId, int dataStructureId, IReadOnlyDictionary<string, string> propertyValues)
	{
		// First throws InvalidOperationException when no set template has the name, so a misspelt
		// name fails the calling test here.
		var setTemplateId = (await ArtefactSetTemplateList.GetArtefactSetTemplateListAsync()).First(t => t.ArtefactSetTemplateName == setTemplateName).ArtefactSetTemplateId;
		var batches = await new ArtefactBatchCreationOperationFactory().BuildArtefactCreationOperationsAsync(setTemplateId);
		foreach (var batch in batches)
		{
			// Every batch gets the same parent artefact and data structure. ProcessTests passes 0
			// for both when it adds the top-level set.
			batch.ParentArtefactId = parentArtefactId;
			batch.DataStructureId = dataStructureId;
		}
		var creationManager = new ArtefactCreationManager(designVersionId, batches.ToList(), new Dictionary<string, string>());
		// Each call with Save moves on to the next artefact, and the loop ends when
		// TryMoveNextAsync returns false.
		while (await creationManager.TryMoveNextAsync(ArtefactCreationManager.SaveBehaviours.Save))
		{
			// Only properties whose names are keys in propertyValues are overwritten. Other
			// properties are left as they are, and keys that match no property are ignored.
			foreach (var property in creationManager.CurrentArtefact.ArtefactProperties.Where(p => propertyValues.ContainsKey(p.ArtefactPropertyName)))
			{
				property.ArtefactPropertyValue = propertyValues[property.ArtefactPropertyName];
			}
		}
	}

	/// <summary>
	/// Gives a pre-order, depth-first walk where each node comes before its descendants. For
	/// example, a root with children A and B, where A has child C, yields root, A, C, B.
	/// </summary>
	public static IEnumerable<IArtefactTreeNode> Flatten(IEnumerable<IArtefactTreeNode> nodes) =>
		nodes.SelectMany(n => Flatten(n.Children).Prepend(n));

	/// <summary>
	/// Every field added here is required. Callers set DataLength or special behaviours on the
	/// field this returns.
	/// </summary>
	private static FieldEdit Add(DataStructureEdit dataStructure, string name, DataTypes dataType)
	{
		var field = dataStructure.Fields.AddNew();
		field.FieldName = name;
		field.DataType = dataType;
		field.IsRequired = true;
		return field;
	}
}
