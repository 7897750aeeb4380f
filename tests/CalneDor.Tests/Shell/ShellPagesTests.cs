/*
 * Checks the shell's simpler pages through bUnit. Static pages must render a known phrase, and
 * Initialise must move on to the datastore check. The key-concepts tour must step both ways, and
 * skipping the introduction must record that it was seen, both in memory and in the configuration
 * file. Each test starts from the empty configuration that CreateContext leaves by deleting the
 * configuration folder.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Help.KeyConcepts;
using CalneDor.Blazor.WebUI.Components.Initialisation;
using CalneDor.Core.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Shell;

public class ShellPagesTests
{
	[Theory]
	[InlineData(typeof(CalneDor.Blazor.WebUI.Components.Help.Index), "learn more about")]
	[InlineData(typeof(CalneDor.Blazor.WebUI.Components.Help.About), "CalneDor")]
	[InlineData(typeof(CalneDor.Blazor.WebUI.Components.Settings.ManageSettings), "Settings")]
	[InlineData(typeof(CalneDor.Blazor.WebUI.Components.Templating.Index), "manage templates")]
	public void StaticPage_Renders(Type page, string expectedText)
	{
		using var context = TestEnvironment.CreateContext();

		var rendered = context.Render(builder => { builder.OpenComponent(0, page); builder.CloseComponent(); });

		Assert.Contains(expectedText, rendered.Markup);
	}

	[Fact]
	public void Initialise_LoadsTheConfigurationAndGoesToTheDatastoreCheck()
	{
		using var context = TestEnvironment.CreateContext();

		context.Render<Initialise>();

		// CreateContext has just deleted the configuration folder, so no datastore is configured
		// and the page is expected to send the user to the datastore setup.
		Assert.False(context.Services.GetRequiredService<AppConfigurationManager>().IsDatastoreConfigured());
		Assert.EndsWith("/initialisation/InitialiseDatastore", context.Services.GetRequiredService<NavigationManager>().Uri);
	}

	[Fact]
	public void KeyConcepts_StepsForwardAndBack()
	{
		using var context = TestEnvironment.CreateContext();
		context.Services.GetRequiredService<AppConfigurationManager>().Initialise();

		var tour = context.Render<ManageKeyConcepts>();
		Assert.Contains("<h3>Designs</h3>", tour.Markup);

		tour.Find("button.btn-primary").Click();
		Assert.Contains("<h3>Systems</h3>", tour.Markup);

		tour.Find("button.btn-outline-secondary").Click();
		Assert.Contains("<h3>Designs</h3>", tour.Markup);

		// After stepping forward, a second tour is rendered. One click on it lands on Systems
		// again, so the first tour's position does not carry over to the new one.
		tour.Find("button.btn-primary").Click();
		tour = context.Render<ManageKeyConcepts>();
		tour.Find("button.btn-primary").Click();
		Assert.Contains("<h3>Systems</h3>", tour.Markup);
	}

	[Fact]
	public void ShowIntroduction_SkipRecordsThatTheIntroductionWasSeen()
	{
		using var context = TestEnvironment.CreateContext();
		var configuration = context.Services.GetRequiredService<AppConfigurationManager>();
		configuration.Initialise();

		var introduction = context.Render<ShowIntroduction>();
		introduction.FindAll("button").Single(b => b.TextContent == "Skip").Click();

		// The skip completes asynchronously, so the test waits for the navigation to /home before
		// reading the configuration.
		introduction.WaitForAssertion(() => Assert.EndsWith("/home", context.Services.GetRequiredService<NavigationManager>().Uri));
		Assert.True(configuration.HasSeenIntroduction());
		// The file sits under TestEnvironment.Root, where XDG_CONFIG_HOME points. This proves the
		// flag was written to disk, and the match depends on the exact JSON spacing written.
		Assert.Contains("\"HasSeenIntroduction\": true", File.ReadAllText(Path.Combine(TestEnvironment.Root, "config", "CalneDor", "appconfiguration.json")));
	}
}
