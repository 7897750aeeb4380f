/*
 * Runs the template registration page and checks what it stores. With only the built-in source,
 * every list holds its fixed total, and the template trees offered to pages count the same
 * templates. A source file that is not a zip is reported and disabled, while the built-in source
 * stays enabled. Register is shared with other tests that need templates registered before they
 * start.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Initialisation;
using CalneDor.Core.Templating;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Templating;

public class RegistrationTests
{
	/// <summary>
	/// Runs the registration page to its end: the introduction when every source registered, else the failures.
	/// </summary>
	internal static IRenderedComponent<RegisterCodeGenTemplates> Register(BunitContext context)
	{
		var navigation = context.Services.GetRequiredService<NavigationManager>();
		// Navigating here first gives the wait below a starting address that is not the
		// introduction.
		navigation.NavigateTo("/initialisation/RegisterCodeGenTemplates");
		var page = context.Render<RegisterCodeGenTemplates>();
		// Success ends with navigation to the introduction and failure with a Continue button, and
		// either ends the wait. Two minutes allows for registering every built-in template.
		page.WaitForState(() => navigation.Uri.EndsWith("/Initialisation/ShowIntroduction") || page.Markup.Contains("Continue"), TimeSpan.FromMinutes(2));
		return page;
	}

	[Fact]
	public async Task RegisterCodeGenTemplates_RegistersEveryBuiltInTemplate()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "registration");

		var page = Register(context);

		Assert.DoesNotContain("Failures", page.Markup);
		// These totals hold after registering the built-in source alone, so they must change
		// whenever a built-in template, category, set or helper type is added or removed.
		Assert.Equal(142, (await ArtefactTemplateList.GetArtefactTemplateListAsync()).Count);
		Assert.Equal(74, (await ArtefactTemplateCategoryList.GetArtefactTemplateCategoryListAsync()).Count);
		Assert.Equal(27, (await ArtefactSetTemplateList.GetArtefactSetTemplateListAsync()).Count);
		Assert.Equal(32, (await ArtefactSetTemplateCategoryList.GetArtefactSetTemplateCategoryListAsync()).Count);
		Assert.Equal(8, (await ArtefactTemplateHelperTypeList.GetArtefactTemplateHelperTypeListAsync()).Count);
		Assert.True(Assert.Single(await CodeGenTemplateSourceList.GetCodeGenTemplateSourceListAsync()).IsEnabled);
		// The template trees the pages offer hold every one of them.
		Assert.Equal(142, Count(await ArtefactTemplateTree.GetArtefactTemplateTreeAsync(TemplatePurposes.Any), n => n.NodeType, n => n.Children));
		Assert.Equal(27, Count(await ArtefactSetTemplateTree.GetArtefactSetTemplateTreeAsync(), n => n.NodeType, n => n.Children));
	}

	/// <summary>
	/// Recursive: each node adds one if it is a template, plus the count of its children. An empty
	/// child list sums to zero, which ends the recursion.
	/// </summary>
	private static int Count<T>(IEnumerable<T> nodes, Func<T, TemplateTreeNodeTypes> type, Func<T, IEnumerable<T>> children) =>
		nodes.Sum(n => (type(n) == TemplateTreeNodeTypes.Template ? 1 : 0) + Count(children(n), type, children));

	[Fact]
	public async Task RegisterCodeGenTemplates_ShowsAndDisablesASourceThatCannotBeRead()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "registrationfailure");
		var file = Path.Combine(TestEnvironment.Root, "unreadable.zip");
		// Text under a .zip name, so the source saves but cannot be opened as an archive.
		File.WriteAllText(file, "not a zip");
		var source = await CodeGenTemplateSourceEdit.NewCodeGenTemplateSourceEditAsync();
		source.CodeGenTemplateSourceCode = "UNREADABLE";
		source.SourceName = "Unreadable";
		source.SourcePathAndFileName = file;
		await source.SaveAndMergeAsync();

		var page = Register(context);

		Assert.Contains("Some template sources will be disabled", page.Markup);
		Assert.Contains("template source with code 'UNREADABLE'", page.Markup);
		var sources = await CodeGenTemplateSourceList.GetCodeGenTemplateSourceListAsync();
		Assert.False(sources.Single(s => s.CodeGenTemplateSourceCode == "UNREADABLE").IsEnabled);
		Assert.True(sources.Single(s => s.CodeGenTemplateSourceCode == "BUILTIN").IsEnabled);
		// Nothing from the failed source is registered.
		Assert.DoesNotContain(await ArtefactTemplateList.GetArtefactTemplateListAsync(), t => t.CodeGenTemplateSourceCode == "UNREADABLE");
	}
}
