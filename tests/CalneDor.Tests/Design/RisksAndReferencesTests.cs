/*
 * Tests two pages of a design version with bUnit. A potential risk with one mitigation is saved
 * through its business object. It is then declared against the design by ticking both in the Add
 * From Potential Risk dialog, which copies the mitigation text into the form, and the declaration
 * is finally deleted. A supporting reference is added, edited and deleted through its page, and
 * the stored list is checked after the edit.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.Core.Design;
using CalneDor.Core.Settings.PotentialRisks;
using CalneDor.UIOrchestration.Design;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Design;

public class RisksAndReferencesTests
{
	[Fact]
	public async Task ManageRiskDeclarations_DeclaresARiskFromAPotentialRiskAndItsMitigation()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "riskdeclarations");
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		// The potential risk is made outside the design, so the page has something to offer in its
		// dialog.
		var potentialRisk = await PotentialRiskEdit.NewPotentialRiskEditAsync();
		potentialRisk.PotentialRiskCode = "SQLI";
		potentialRisk.RiskTitle = "SQL injection";
		potentialRisk.RiskDescription = "Input reaches a query unescaped.";
		var mitigation = potentialRisk.PotentialMitigations.AddNew();
		mitigation.PotentialMitigationCode = "PARAMS";
		mitigation.MitigationTitle = "Parameterised queries";
		mitigation.MitigationApplicability = "All data access";
		mitigation.MitigationDescription = "Pass every value as a parameter.";
		await potentialRisk.SaveAndMergeAsync();

		var page = context.Render<ManageRiskDeclarations>();
		page.ClickButton("Add From Potential Risk");
		// The risk is ticked first and then its mitigation, and Accept copies the selection into
		// the declaration form.
		page.WaitForElement("input[name=risks]").Change(true);
		page.WaitForElement("input[name=mitigations]").Change(true);
		page.ClickButton("Accept");
		// The description may be rendered as an input value or as element text, so both are read.
		page.WaitForAssertion(() => Assert.Contains("Pass every value as a parameter.", page.Find("#MitigationDescription").GetAttribute("value") ?? page.Find("#MitigationDescription").TextContent));
		page.SubmitForm();
		page.WaitForText("SQL injection");

		// A fresh render loads the list again, so the declaration found here was stored and not
		// only kept in the first page's state.
		page = context.Render<ManageRiskDeclarations>();
		page.WaitForText("SQL injection");
		page.ClickButton("Delete");
		page.WaitForAssertion(() => Assert.DoesNotContain("SQL injection", page.Markup));
	}

	[Fact]
	public async Task ManageSupportingReferences_AddsEditsAndDeletesAReference()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "references");
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");

		var page = context.Render<ManageSupportingReferences>();
		page.ClickButton("Add");
		page.Enter("SupportingReferenceDescription", "Payroll regulations");
		page.Enter("SupportingReferenceLink", "https://example.org/payroll");
		page.SubmitForm();
		page.WaitForText("Payroll regulations");

		// As with the risk, a fresh render shows the added reference came from storage.
		page = context.Render<ManageSupportingReferences>();
		page.ClickButton("Edit");
		page.Enter("SupportingReferenceDescription", "Payroll regulations 2026");
		page.SubmitForm();
		page.WaitForText("Payroll regulations 2026");
		var state = context.Services.GetRequiredService<DesignState>();
		// Exactly one reference is stored for the version, and it carries the edited description,
		// so editing changed the row rather than adding one.
		Assert.Equal("Payroll regulations 2026", Assert.Single(await SupportingReferenceList.GetSupportingReferenceListAsync(state.DesignVersionId)).SupportingReferenceDescription);

		// Delete acts on the page from the edit step. The check passes only once no part of the
		// description is left in the markup.
		page.ClickButton("Delete");
		page.WaitForAssertion(() => Assert.DoesNotContain("Payroll regulations", page.Markup));
	}
}
