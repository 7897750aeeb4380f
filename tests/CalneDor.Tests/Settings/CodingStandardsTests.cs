/*
 * Tests the coding standards page and the rule that a standard still in use cannot be deleted. The
 * page test fills in a standard, one language configuration and one naming template through nested
 * forms. It submits them innermost first, reads the saved standard back through
 * CodingStandardEdit, then deletes it from the list. The second test saves a system that refers to
 * standard 1 and expects deleting that standard to throw while the list keeps its single entry.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Languages;
using CalneDor.Core.Languages;
using CalneDor.Core.Systems;
using CalneDor.Persistence.MSSQL.DataAccess;
using Xunit;

namespace CalneDor.Tests.Settings;

public class CodingStandardsTests
{
	[Fact]
	public async Task ManageCodingStandards_AddsAStandardWithALanguageAndANamingTemplate_AndDeletesIt()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "codingstandards");

		var page = context.Render<ManageCodingStandards>();
		page.ClickButton("Add");
		page.Enter("CodingStandardName", "Corporate");
		page.ClickButton("Add Language");
		page.Enter("LanguageId", "1");
		page.Enter("ClassLevelFieldNamingTemplate", "m_{{name}}");
		page.Enter("ClassLevelPropertyNamingTemplate", "{{name}}");
		page.Enter("MethodParameterNamingTemplate", "{{name}}");
		page.Enter("LocalVariableNamingTemplate", "{{name}}");
		page.ClickButton("Add Template");
		page.Enter("NamingTemplateCode", "CNTC_DTO_TYPE");
		page.Enter("NamingTemplateText", "{{dataStructureOrArtefactName}}Data");
		// Each submit closes the innermost open form: template, then language, then standard.
		// Waiting for the enclosing form's add button text confirms the return before the next
		// submit.
		page.SubmitForm();
		page.WaitForText("Add Template");
		page.SubmitForm();
		page.WaitForText("Add Language");
		page.SubmitForm();
		page.WaitForText("Corporate");

		var corporate = (await CodingStandardList.GetCodingStandardListAsync()).Single(c => c.CodingStandardName == "Corporate");
		var saved = await CodingStandardEdit.GetCodingStandardEditAsync(corporate.CodingStandardId);
		var configuration = Assert.Single(saved.LanguageConfigurationEdits);
		Assert.Equal("m_{{name}}", configuration.ClassLevelFieldNamingTemplate);
		Assert.Equal("{{dataStructureOrArtefactName}}Data", Assert.Single(configuration.NamingTemplateEdits).NamingTemplateText);

		// A fresh render reloads the list. After the first Delete button is clicked, Corporate
		// must be gone from the markup.
		page = context.Render<ManageCodingStandards>();
		page.ClickButton("Delete", 0);
		page.WaitForAssertion(() => Assert.DoesNotContain("Corporate", page.Markup));
	}

	[Fact]
	public async Task CodingStandard_StillUsedByASystem_CannotBeDeleted()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "codingstandardinuse");
		var system = await SystemEdit.NewSystemEditAsync();
		system.SystemName = "Payroll";
		system.CodingStandardId = 1;
		await system.SaveAndMergeAsync();

		// Standard 1 is the one the saved system refers to. Its delete must raise
		// UnknownDatabaseException and leave exactly one standard in the list.
		await Assert.ThrowsAsync<UnknownDatabaseException>(() => CodingStandardEdit.DeleteCodingStandardEditAsync(1));
		Assert.Single(await CodingStandardList.GetCodingStandardListAsync());
	}
}
