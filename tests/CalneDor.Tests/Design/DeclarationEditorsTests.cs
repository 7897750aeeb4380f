/*
 * Drives the design-declaration editor pages through bUnit. In the theory, each editor is rendered
 * for a freshly opened design, its text entry is saved, and the page is rendered again to read the
 * saved value back. A separate test checks that the requirements editor refuses an empty entry.
 * OpenNewDesignAsync is shared with other test classes; it creates a design and copies its ids and
 * name into DesignState.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Design;

public class DeclarationEditorsTests
{
	/// <summary>
	/// Each row gives the editor component, the id of its text input, and the route it moves to
	/// after saving, which is the next page in the declaration sequence.
	/// </summary>
	[Theory]
	[InlineData(typeof(EditRequirements), "UserStories", "/design/datastructures")]
	[InlineData(typeof(EditAuthentication), "AuthenticationDetails", "/design/authorisation")]
	[InlineData(typeof(EditAuthorisation), "AuthorisationDetails", "/design/risks")]
	[InlineData(typeof(EditSecurityCategorisation), "SecurityCategorisationDetails", "/design/retention")]
	[InlineData(typeof(EditDataRetentionPolicy), "DataRetentionPolicyDetails", "/design/process")]
	public async Task Editor_SavesItsEntryAndShowsItAgain(Type editor, string inputId, string nextRoute)
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "declarations");
		await OpenNewDesignAsync(context.Services, "Payroll");
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		var page = Render(context, editor);
		page.Enter(inputId, "Entry for " + inputId);
		page.FindAll("input[type=submit]").Last().Click();
		page.SubmitForm();
		// Saving completes asynchronously, so the navigation is awaited with WaitForAssertion
		// rather than asserted at once.
		page.WaitForAssertion(() => Assert.EndsWith(nextRoute, navigation.Uri));

		// A second render loads the entry again, so the value found shows it was stored and not
		// only held by the first component.
		page = Render(context, editor);
		page.WaitForAssertion(() => Assert.Equal("Entry for " + inputId, page.Find($"#{inputId}").GetAttribute("value")));
	}

	[Fact]
	public async Task Requirements_AnEmptyEntryIsRefused()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "requirementrules");
		await OpenNewDesignAsync(context.Services, "Payroll");
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		var page = context.Render<EditRequirements>();
		page.Enter("UserStories", "");
		page.SubmitForm();

		// A refused entry keeps the URI off the design routes and leaves at least one non-empty
		// message in any of the markup forms the validators produce.
		Assert.DoesNotContain("/design/", navigation.Uri);
		Assert.NotEmpty(page.FindAll(".validation-message, .form-validation-messages li, .form-validation-messages div").Select(e => e.TextContent.Trim()).Where(t => t.Length > 0));
	}

	/// <summary>
	/// Fills the DesignState taken from the service provider with the new design's ids and name, as
	/// opening a design through the pages would. Call it before rendering a page that works on the
	/// current version.
	/// </summary>
	internal static async Task OpenNewDesignAsync(IServiceProvider services, string designName)
	{
		var design = await DesignFactory.CreateAsync(designName);
		var state = services.GetRequiredService<DesignState>();
		state.DesignId = design.DesignId;
		state.DesignVersionId = design.LatestDesignVersionId;
		state.DesignName = design.DesignName;
		state.DisplayVersion = "1.0";
	}

	/// <summary>
	/// Renders a component chosen at runtime by its type and returns the first IComponent in the
	/// tree, so the theory can treat every editor alike.
	/// </summary>
	private static IRenderedComponent<IComponent> Render(BunitContext context, Type component) =>
		(IRenderedComponent<IComponent>)context.Render(builder => { builder.OpenComponent(0, component); builder.CloseComponent(); }).FindComponents<IComponent>().First();
}
