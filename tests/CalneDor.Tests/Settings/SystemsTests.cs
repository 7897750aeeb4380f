/*
 * Tests systems: adding, renaming and deleting one through the page, validating its name, and
 * refusing a concurrent update on save. Every system here refers to coding standard 1. The page
 * tests wait for rendered text between steps and finish by checking that the system list is empty.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Systems;
using CalneDor.Core.Systems;
using CalneDor.Persistence.MSSQL.DataAccess;
using Xunit;

namespace CalneDor.Tests.Settings;

public class SystemsTests
{
	[Fact]
	public async Task ManageSystems_AddsEditsAndDeletesASystem()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "systems");

		var page = context.Render<ManageSystems>();
		page.ClickButton("Add");
		page.Enter("SystemName", "Payroll");
		page.Enter("CodingStandardId", "1");
		page.SubmitForm();
		page.WaitForText("Payroll");

		page = context.Render<ManageSystems>();
		page.WaitForText("Payroll");
		page.ClickButton("Edit");
		page.Enter("SystemName", "PayrollPensions");
		page.SubmitForm();
		page.WaitForText("PayrollPensions");

		page.ClickButton("Delete");
		// Checking for the absence of Payroll also rules out PayrollPensions, because that name
		// contains it.
		page.WaitForAssertion(() => Assert.DoesNotContain("Payroll", page.Markup));
		Assert.Empty(await SystemList.GetSystemListAsync());
	}

	[Fact]
	public async Task ManageSystems_RefusesAnEmptyOrOverlongName()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "systemrules");

		var page = context.Render<ManageSystems>();
		page.ClickButton("Add");
		page.Enter("CodingStandardId", "1");
		// A submit with no name entered must show a message for the name field.
		page.SubmitForm();
		Assert.NotEmpty(page.MessagesFor("SystemNameMessages"));

		// A 101-character name is the overlong case, and it must also be refused with nothing
		// saved.
		page.Enter("SystemName", new string('x', 101));
		page.SubmitForm();
		Assert.NotEmpty(page.MessagesFor("SystemNameMessages"));
		Assert.Empty(await SystemList.GetSystemListAsync());
	}

	[Fact]
	public async Task SystemEdit_AConcurrentUpdateIsRefused()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "systemconcurrency");
		var system = await SystemEdit.NewSystemEditAsync();
		system.SystemName = "Payroll";
		system.CodingStandardId = 1;
		await system.SaveAndMergeAsync();

		// Both copies are fetched from the same saved state. Once the first copy saves, the second
		// still holds the older state, so its save must throw ConcurrencyException.
		var first = await SystemEdit.GetSystemEditAsync(system.SystemId);
		var second = await SystemEdit.GetSystemEditAsync(system.SystemId);
		first.SystemName = "Payroll1";
		await first.SaveAndMergeAsync();
		second.SystemName = "Payroll2";

		await Assert.ThrowsAsync<ConcurrencyException>(() => second.SaveAndMergeAsync());
	}
}
