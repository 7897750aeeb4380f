/*
 * Drives the Generator page in bUnit against an upgraded test datastore. A template is picked in
 * the page's select by its id and Generate is clicked; the test then inspects the rendered output
 * lines and error elements. One test expects T-SQL output for the sample data structure. The
 * theory points a template at a zip source whose entry has a syntax error or is absent, and
 * expects an error with no output lines.
 */
using System.IO.Compression;
using Bunit;
using CalneDor.Blazor.WebUI.Components.Templating;
using CalneDor.Core.Templating;
using CalneDor.Tests.Templating;
using Xunit;

namespace CalneDor.Tests.Generation;

public class GeneratorTests
{
	[Fact]
	public async Task Generate_ShowsTheChosenTemplatesOutputForTheSampleDataStructure()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "generator");
		RegistrationTests.Register(context);
		var template = (await ArtefactTemplateList.GetArtefactTemplateListAsync()).First(t => t.ArtefactTemplateCode == "BI-SCRIB-TSQL-TABLE-CREATE");

		var page = context.Render<Generator>();
		// The select's option value is the template id as text, so Change picks the template found
		// by its code above.
		page.WaitForElement("select").Change(template.ArtefactTemplateId.ToString());
		page.ClickButton("Generate");

		// Waiting for this text first makes the immediate checks below run against the finished
		// output rather than a partial render.
		page.WaitForText("CREATE TABLE [dbo].[Person]");
		Assert.Contains(page.FindAll(".generatedLine"), l => l.TextContent.Contains("[FirstName] VARCHAR(60)"));
		Assert.Empty(page.FindAll(".error"));
	}

	[Theory]
	[InlineData("{{ for field in Artefact.DataStructure.AllFields }}", "Compilation Errors!")]
	[InlineData(null, "not found")]
	public async Task Generate_ReportsATemplateThatCannotBeRead(string? text, string message)
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "generatorfailure");
		RegistrationTests.Register(context);
		// A template whose text is an entry of a zip source: with a syntax error, or missing.
		var file = Path.Combine(TestEnvironment.Root, Guid.NewGuid().ToString("N") + ".zip");
		// The archive is disposed at the end of this block, before the source is saved, so it is
		// completely written when generation reads it.
		using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
		{
			if (text != null)
			{
				using var writer = new StreamWriter(zip.CreateEntry("Class.txt").Open());
				writer.Write(text);
			}
		}
		var source = await CodeGenTemplateSourceEdit.NewCodeGenTemplateSourceEditAsync();
		source.CodeGenTemplateSourceCode = "TEAM";
		source.SourceName = "Team";
		source.SourcePathAndFileName = file;
		source = await source.SaveAsync();
		var template = await ArtefactTemplateEdit.GetArtefactTemplateAsync(
			(await ArtefactTemplateList.GetArtefactTemplateListAsync()).First(t => t.ArtefactTemplateCode == "BI-SCRIB-CSHARP-EMPTYCLASS").ArtefactTemplateId);
		template.CodeGenTemplateSourceId = source.CodeGenTemplateSourceId;
		// The path names the zip entry and must match the entry name written above.
		template.GenerationTemplatePath = "Class.txt";
		template = await template.SaveAsync();

		var page = context.Render<Generator>();
		page.WaitForElement("select").Change(template.ArtefactTemplateId.ToString());
		page.ClickButton("Generate");

		// The error must contain the case's message, and no generated lines may appear alongside
		// it.
		page.WaitForAssertion(() => Assert.Contains(message, page.Find(".error").TextContent));
		Assert.Empty(page.FindAll(".generatedLine"));
	}
}
