/*
 * Renders every routable component in the Blazor assembly except App against one datastore that
 * has been upgraded, has registered templates and has a design open, in that order. Each page's
 * exception is collected instead of stopping the test, so one run reports every page that fails.
 */
using System.Reflection;
using Bunit;
using CalneDor.Tests.Design;
using CalneDor.Tests.Templating;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace CalneDor.Tests.Shell;

public class EveryPageTests
{
	[Fact]
	public async Task EveryRoutedPage_OpensWithoutAnException()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "everypage");
		RegistrationTests.Register(context);
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		var pages = typeof(CalneDor.Blazor.Startup).Assembly.GetTypes()
			.Where(t => t.GetCustomAttributes<RouteAttribute>().Any() && t.Name != "App")
			.ToList();

		var failures = new List<string>();
		foreach (var page in pages)
		{
			try
			{
				var rendered = context.Render(builder => { builder.OpenComponent(0, page); builder.CloseComponent(); });
				// Rendering can finish asynchronously, so this waits up to ten seconds for any
				// markup. The condition is true at once for Initialise, so that page never needs
				// to produce markup.
				rendered.WaitForState(() => rendered.Markup.Length > 0 || page.Name == "Initialise", TimeSpan.FromSeconds(10));
			}
			catch (Exception e)
			{
				failures.Add($"{page.Name}: {e.GetBaseException().Message}");
			}
		}

		// Guards against the reflection query finding too few pages, which would let the
		// empty-failures check pass with nothing tested.
		Assert.True(pages.Count > 30);
		Assert.Empty(failures);
	}
}
