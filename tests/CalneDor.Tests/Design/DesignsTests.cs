/*
 * These are end-to-end bUnit runs of the two ways a user reaches a design's requirements page. The
 * first creates a design from the home page, which makes a system first and then the design. The
 * second opens an existing design by choosing its system, then the design, then its version. Both
 * finish by checking the navigation URI and the DesignState.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.Core.Design;
using CalneDor.Core.Systems;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Design;

public class DesignsTests
{
	[Fact]
	public async Task CreateDesign_FromHome_CreatesTheFirstSystemThenTheDesign()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "createdesign");
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		context.Render<CalneDor.Blazor.WebUI.Components.Index>().ClickButton("Create Design");
		Assert.EndsWith("/design/create", navigation.Uri);

		var page = context.Render<ManageCreateDesign>();
		page.WaitForText("Initial Testing");
		// The create page first asks for a coding standard to make the system, and the form with
		// DesignName appears only after that submit.
		page.Enter("CodingStandardId", "1");
		page.SubmitForm();
		page.WaitForElement("#DesignName");
		// The new datastore holds only the system just created, so Single picks its id.
		page.Enter("SystemId", (await SystemList.GetSystemListAsync()).Single().SystemId.ToString());
		page.Enter("DesignName", "Timesheets");
		page.SubmitForm();

		page.WaitForAssertion(() => Assert.EndsWith("/design/requirements", navigation.Uri));
		var state = context.Services.GetRequiredService<DesignState>();
		Assert.Equal("Timesheets v1.0", state.DesignAndVersionName);
		var version = await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(state.DesignVersionId);
		// A new design starts at version 1.0, which DesignAndVersionName shows as the name
		// followed by v1.0.
		Assert.Equal((1, 0, "Timesheets"), (version.MajorVersion, version.MinorVersion, version.DesignName));
	}

	[Fact]
	public async Task OpenDesign_SelectsASystemsDesignAndVersion()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "opendesign");
		var design = await DesignFactory.CreateAsync("Invoicing");
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		var page = context.Render<OpenDesign>();
		page.Enter("SystemId", design.SystemId.ToString());
		page.SubmitForm();
		page.WaitForText("Invoicing");
		// The first Select picks the design. The second picks its version, once the version list
		// has appeared.
		page.ClickButton("Select");
		page.WaitForText("Select Design Version");
		page.ClickButton("Select");

		page.WaitForAssertion(() => Assert.EndsWith("/design/requirements", navigation.Uri));
		var state = context.Services.GetRequiredService<DesignState>();
		Assert.Equal(design.LatestDesignVersionId, state.DesignVersionId);
		Assert.Equal("Invoicing v1.0", state.DesignAndVersionName);
	}
}
