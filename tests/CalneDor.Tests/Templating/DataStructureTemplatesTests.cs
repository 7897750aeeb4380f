/*
 * Drives the data structure templates page from end to end against its own upgraded datastore. It
 * adds a template with two fields and an index over both, and checks the saved members. It then
 * renames the template, removes the index's first member, checks again and deletes the template.
 * Each WaitForText marks the point where the page has moved to its next form, so the next step
 * acts on the right markup.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Templating.DataStructures;
using CalneDor.Core.Templating.DataStructures;
using Xunit;

namespace CalneDor.Tests.Templating;

public class DataStructureTemplatesTests
{
	[Fact]
	public async Task ManageDataStructureTemplates_AddsATemplateWithFieldsAndAnIndex_EditsItsMembersAndDeletesIt()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "datastructuretemplates");

		var page = context.Render<ManageDataStructureTemplates>();
		page.ClickButton("Add");
		page.Enter("DataStructureTemplateName", "Coded");
		page.ClickButton("Add Field");
		page.Enter("FieldNamingTemplate", "Code");
		page.SubmitForm();
		page.ClickButton("Add Field");
		page.Enter("FieldNamingTemplate", "Name");
		page.SubmitForm();
		page.WaitForText("Add Field");
		// Waiting for Add Field makes sure the field form has closed before the other tab is
		// chosen. The tab that is not active is the one offering Add Fieldset.
		page.WaitForElement("a.nav-link:not(.active)").Click();
		page.ClickButton("Add Fieldset");
		page.SubmitForm();
		page.Enter("FieldsetNamingTemplate", "IX_Code");
		page.ClickButton("Add Field");
		page.Enter("FieldTemplateId", "-1");
		page.SubmitForm();
		page.ClickButton("Add Field");
		page.Enter("FieldTemplateId", "-2");
		page.SubmitForm();
		page.WaitForText("IX_Code");
		// The first submit closes the fieldset form and the second saves the whole template; each
		// is followed by waiting for the page it returns to.
		page.SubmitForm();
		page.WaitForText("Edit Data Structure Template");
		page.SubmitForm();
		page.WaitForText("Coded");

		var saved = await DataStructureTemplateEdit.GetDataStructureTemplateEditAsync(
			(await DataStructureTemplateList.GetDataStructureTemplateListAsync(DataStructureTemplatesets.Default)).Single(t => t.DataStructureTemplateName == "Coded").DataStructureTemplateId);
		var fieldset = saved.FieldsetTemplates.Single(f => f.FieldsetNamingTemplate == "IX_Code");
		// The index members must name the template's fields in the same order, Code then Name.
		Assert.Equal(saved.FieldTemplates.Select(f => f.FieldTemplateId), fieldset.FieldsetMemberTemplates.Select(m => m.FieldTemplateId));

		// Renamed, and the fieldset's first member removed.
		page = context.Render<ManageDataStructureTemplates>();
		// Picks the last Edit button in the list, where the test expects the template it has just
		// added.
		page.ClickButton("Edit", page.FindAll("button").Count(b => b.TextContent == "Edit") - 1);
		page.Enter("DataStructureTemplateName", "Recoded");
		page.WaitForElement("a.nav-link:not(.active)").Click();
		page.ClickButton("Edit", page.FindAll("button").Count(b => b.TextContent == "Edit") - 1);
		page.ClickButton("Delete");
		page.SubmitForm();
		page.WaitForText("Edit Data Structure Template");
		page.SubmitForm();
		page.WaitForText("Recoded");
		saved = await DataStructureTemplateEdit.GetDataStructureTemplateEditAsync(saved.DataStructureTemplateId);
		// With the first member removed, only Name remains in the index.
		Assert.Equal("Name", Assert.Single(saved.FieldsetTemplates.Single(f => f.FieldsetNamingTemplate == "IX_Code").FieldsetMemberTemplates).FieldTemplateName);

		page.ClickButton("Delete");
		// The delete may re-render later, so the check repeats until the name has left the markup.
		page.WaitForAssertion(() => Assert.DoesNotContain("Recoded", page.Markup));
	}
}
