/*
 * Walks a data structure through ManageDataStructures with bUnit. It is created from a template
 * that supplies a key field, gets a Surname field and a fieldset indexing it, is renamed with its
 * field renamed, and is deleted. The stored objects are checked after each stage.
 * CreateTemplateAsync builds that template through the business objects.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.Core;
using CalneDor.Core.Design;
using CalneDor.Core.Templating.DataStructures;
using CalneDor.Tests.Design;
using CalneDor.UIOrchestration.Design;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Generation;

public class DataStructuresTests
{
	[Fact]
	public async Task ManageDataStructures_CreatesFromATemplate_AddsAFieldAndAnIndex_EditsAndDeletes()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "datastructures");
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		var templateId = await CreateTemplateAsync("Keyed");

		var page = context.Render<ManageDataStructures>();
		page.ClickButton("Add");
		page.Enter("DataStructureName", "Employee");
		// Choosing the template gives the new structure the template's key field, named from the
		// structure name.
		page.WaitForElement("select").Change(templateId.ToString());
		page.SubmitForm();
		page.WaitForText("Edit Data Structure");
		page.ClickButton("Add Field");
		page.Enter("FieldName", "Surname");
		page.SubmitForm();
		page.WaitForText("Surname");
		// Clicking the inactive navigation link leaves the fields tab for the one where fieldsets
		// are added.
		page.WaitForElement("a.nav-link:not(.active)").Click();
		page.ClickButton("Add Fieldset");
		page.SubmitForm();
		page.Enter("FieldsetName", "Surname Index");
		page.ClickButton("Add Field");
		// The last option in the field list is Surname, the newest field after the template's key
		// field.
		page.Enter("FieldId", page.WaitForElement("#FieldId option:last-child").GetAttribute("value")!);
		page.SubmitForm();
		page.WaitForText("Edit Fieldset");
		page.SubmitForm();
		// The trailing < makes the wait match the heading Edit Data Structure and not Edit Data
		// Structures.
		page.WaitForText("Edit Data Structure<");
		page.SubmitForm();
		page.WaitForText("Edit Data Structures");

		var state = context.Services.GetRequiredService<DesignState>();
		var saved = await DataStructureEdit.GetDataStructureAsync(Assert.Single(await DataStructureList.GetDataStructureListAsync(state.DesignVersionId)).DataStructureId);
		// The template pattern with the name Employee gives EmployeeId, which comes before the
		// added Surname.
		Assert.Equal(["EmployeeId", "Surname"], saved.Fields.Select(f => f.FieldName));
		var index = saved.Fieldsets.Single(f => f.FieldsetName == "Surname Index");
		Assert.Equal(saved.Fields[1].FieldId, Assert.Single(index.FieldsetMembers).FieldId);

		page = context.Render<ManageDataStructures>();
		page.ClickButton("Edit");
		page.Enter("DataStructureName", "Staff");
		// The second Edit button, at index 1, belongs to the second field, Surname.
		page.ClickButton("Edit", 1);
		page.Enter("FieldName", "LastName");
		page.SubmitForm();
		page.WaitForText("LastName");
		page.SubmitForm();
		page.WaitForText("Staff");
		Assert.Equal("LastName", (await DataStructureEdit.GetDataStructureAsync(saved.DataStructureId)).Fields[1].FieldName);
		page.ClickButton("Delete");
		page.WaitForAssertion(() => Assert.DoesNotContain("Staff", page.Markup));
		// Deleting the only structure leaves the version with none.
		Assert.Empty(await DataStructureList.GetDataStructureListAsync(state.DesignVersionId));
	}

	/// <summary>
	/// A data-structure template with a key field, made as the data-structure templates page makes one.
	/// </summary>
	private static async Task<int> CreateTemplateAsync(string name)
	{
		var template = await DataStructureTemplateEdit.NewDataStructureTemplateEditAsync();
		template.DataStructureTemplateName = name;
		var key = template.FieldTemplates.AddNew();
		// The double-brace placeholder is replaced by the structure's name, as the EmployeeId
		// check above shows.
		key.FieldNamingTemplate = "{{dataStructureName}}Id";
		key.DataType = DataTypes.Int;
		key.IsRequired = true;
		// A new template already holds a fieldset with PrimaryKey behaviour, and the key field
		// becomes its member. Single fails if there is none or more than one such fieldset.
		template.FieldsetTemplates.Single(f => f.FieldsetBehaviours == FieldsetBehaviours.PrimaryKey).FieldsetMemberTemplates.AddNew().FieldTemplateId = key.FieldTemplateId;
		return (await template.SaveAsync()).DataStructureTemplateId;
	}
}
