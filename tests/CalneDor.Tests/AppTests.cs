/*
 * Renders the App component from the shared test context and waits up to thirty seconds for the
 * licence problem message, then checks the loading text is gone.
 */
using Bunit;
using CalneDor.Blazor.WebUI;
using Xunit;

namespace CalneDor.Tests;

public class AppTests
{
	[Fact]
	public void App_WithoutLicence_ShowsLicenceMessage()
	{
		using var context = TestEnvironment.CreateContext();

		var app = context.Render<App>();

		app.WaitForAssertion(() => Assert.Contains("problem whilst determining your license", app.Markup), TimeSpan.FromSeconds(30));
		Assert.DoesNotContain("Loading ...", app.Markup);
	}
}
