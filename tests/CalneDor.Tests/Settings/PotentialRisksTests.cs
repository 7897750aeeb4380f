/*
 * Tests the potential risks page. In one test a risk with one mitigation is entered through nested
 * forms, saved, read back through the risk and mitigation lists, and deleted. In the other a risk
 * with no title is refused with a message and nothing is saved. Assert.Single and Assert.Empty
 * require that the upgraded datastore starts with no risks.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Settings.PotentialRisks;
using CalneDor.Core.Settings.PotentialRisks;
using Xunit;

namespace CalneDor.Tests.Settings;

public class PotentialRisksTests
{
	[Fact]
	public async Task ManagePotentialRisks_AddsARiskWithAMitigation_AndDeletesIt()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "risks");

		var page = context.Render<ManagePotentialRisks>();
		page.ClickButton("Add");
		page.Enter("PotentialRiskCode", "SQLI");
		page.Enter("RiskTitle", "SQL injection");
		page.Enter("RiskDescription", "Input reaches a query unescaped.");
		page.ClickButton("Add Mitigation");
		page.Enter("PotentialMitigationCode", "PARAMS");
		page.Enter("MitigationTitle", "Parameterised queries");
		page.Enter("MitigationApplicability", "All data access");
		page.Enter("MitigationDescription", "Pass every value as a parameter.");
		// The first submit saves the mitigation, after which its title is listed. The second
		// submit saves the risk.
		page.SubmitForm();
		page.WaitForText("Parameterised queries");
		page.SubmitForm();
		page.WaitForText("SQL injection");

		page = context.Render<ManagePotentialRisks>();
		page.WaitForText("SQL injection");
		var risk = Assert.Single(await PotentialRiskList.GetPotentialRiskListAsync());
		Assert.Equal("Parameterised queries", Assert.Single(await PotentialMitigationList.GetPotentialMitigationListAsync(risk.PotentialRiskId)).MitigationTitle);

		// With a single risk listed, the first Delete button belongs to it.
		page.ClickButton("Delete");
		page.WaitForAssertion(() => Assert.DoesNotContain("SQL injection", page.Markup));
	}

	[Fact]
	public async Task ManagePotentialRisks_RefusesARiskWithoutATitle()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "riskrules");

		var page = context.Render<ManagePotentialRisks>();
		page.ClickButton("Add");
		page.Enter("PotentialRiskCode", "SQLI");
		// Only the code is filled in, so the title's message wrapper must show text and the risk
		// list must stay empty.
		page.SubmitForm();

		Assert.NotEmpty(page.MessagesFor("RiskTitleMessages"));
		Assert.Empty(await PotentialRiskList.GetPotentialRiskListAsync());
	}
}
