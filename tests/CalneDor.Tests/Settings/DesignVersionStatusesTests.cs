/*
 * Adds a design version status with one allowed next status through the settings page's nested
 * forms. It reads the status back by code to check the progression. It then deletes the status
 * through DesignVersionStatusEdit directly rather than through the page, and checks it is gone
 * from the list.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.Core.Design;
using Xunit;

namespace CalneDor.Tests.Settings;

public class DesignVersionStatusesTests
{
	[Fact]
	public async Task ManageDesignVersionStatuses_AddsAStatusWithAProgression_AndDeletesIt()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "statuses");

		var page = context.Render<ManageDesignVersionStatuses>();
		page.ClickButton("Add");
		page.Enter("DesignVersionStatusCode", "PILOT");
		page.Enter("DesignVersionStatusName", "In pilot");
		page.ClickButton("Add Status");
		page.Enter("NextDesignVersionStatusId", "1");
		// The first submit saves the progression and returns to the status form; its Add Status
		// button is awaited before the second submit saves the status.
		page.SubmitForm();
		page.WaitForText("Add Status");
		page.SubmitForm();
		page.WaitForText("In pilot");

		var pilot = (await DesignVersionStatusList.GetDesignVersionStatusListAsync()).Single(s => s.DesignVersionStatusCode == "PILOT");
		var saved = await DesignVersionStatusEdit.GetDesignVersionStatusEditAsync(pilot.DesignVersionStatusId);
		Assert.Equal(1, Assert.Single(saved.DesignVersionStatusProgressEdits).NextDesignVersionStatusId);

		page = context.Render<ManageDesignVersionStatuses>();
		// The status must show on a fresh render before it is deleted in code.
		page.WaitForText("In pilot");
		await DesignVersionStatusEdit.DeleteDesignVersionStatusEditAsync(pilot.DesignVersionStatusId);
		Assert.DoesNotContain(await DesignVersionStatusList.GetDesignVersionStatusListAsync(), s => s.DesignVersionStatusCode == "PILOT");
	}
}
