/*
 * Adds a zip template source through the sources page and checks that a path to a missing file is
 * refused with a message. It then renames the source and reads it back, confirming it is stored as
 * a zip source with its folder and file name held apart.
 */
using System.IO.Compression;
using Bunit;
using CalneDor.Blazor.WebUI.Components.Templating;
using CalneDor.Core.Templating;
using Xunit;

namespace CalneDor.Tests.Templating;

public class TemplateSourcesTests
{
	[Fact]
	public async Task ManageCodeGenTemplateSources_AddsAZipSourceAndEditsIt()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "templatesources");
		var file = Path.Combine(TestEnvironment.Root, "sources.zip");
		// Creates an empty but valid zip so the path check passes.
		ZipFile.Open(file, ZipArchiveMode.Create).Dispose();

		var page = context.Render<ManageCodeGenTemplateSources>();
		page.ClickButton("Add");
		page.Enter("CodeGenTemplateSourceCode", "TEAM");
		page.Enter("SourceName", "Team templates");
		page.Enter("SourcePathAndFileName", file + ".missing");
		page.SubmitForm();
		Assert.Contains("does not exist", page.MessagesFor("SourcePathAndFileNameMessages"));
		page.Enter("SourcePathAndFileName", file);
		page.SubmitForm();
		page.WaitForText("Team templates");

		page.ClickButton("Edit");
		page.Enter("SourceName", "Shared templates");
		page.SubmitForm();
		page.WaitForText("Shared templates");

		var team = (await CodeGenTemplateSourceList.GetCodeGenTemplateSourceListAsync()).Single(s => s.CodeGenTemplateSourceCode == "TEAM");
		Assert.Equal(CodeGenTemplateSourceTypes.ZipFile, team.CodeGenTemplateSourceType);
		// The path entered is split into its folder, here the test root, and the file name.
		Assert.Equal(TestEnvironment.Root, team.SourcePath);
		Assert.Equal("sources.zip", team.SourceSubPath);
	}
}
