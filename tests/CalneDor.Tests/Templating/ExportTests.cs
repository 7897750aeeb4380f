/*
 * Exports two artefact templates and one artefact set template to a zip through the export wizard.
 * A second export of one template is checked to hold a single template file. The first zip is then
 * registered as a new template source. Registration runs on the same datastore as the built-in
 * source, so each exported code exists twice. The two copies must match in text, properties,
 * editors, validation rules, enabled flag and helper count.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Templating;
using CalneDor.Blazor.WebUI.Components.Templating.Export;
using CalneDor.CodeGen.Templating.TextRetrieval;
using CalneDor.Core.Templating;
using Xunit;

namespace CalneDor.Tests.Templating;

public class ExportTests
{
	[Fact]
	public async Task ManageExport_WritesChosenTemplatesToAZip_ThatRegistersTheSameTemplatesAsASource()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "export");
		RegistrationTests.Register(context);
		var file = Path.Combine(TestEnvironment.Root, "exported.zip");

		var page = context.Render<ManageExport>();
		page.ClickButton("Next");
		// The first Next leaves the opening step. Artefact templates are ticked on the next step,
		// and the set template on the one after.
		Check(page, "Empty solution");
		Check(page, "Repository Implementation Using EF Core");
		page.ClickButton("Next");
		Check(page, "CSLA Editable Root, Readonly Root List and Readonly Child");
		page.ClickButton("Next");
		page.Enter("ExportFilePath", file);
		page.SubmitForm();
		page.WaitForText("Export completed successfully");
		var second = context.Render<ManageExport>();
		second.ClickButton("Next");
		Check(second, "Empty solution");
		second.ClickButton("Next");
		// Passes the set-template step without ticking anything, so this export holds one artefact
		// template and nothing else.
		second.ClickButton("Next");
		second.Enter("ExportFilePath", file + ".2");
		second.SubmitForm();
		second.WaitForText("Export completed successfully");
		using (var zip = System.IO.Compression.ZipFile.OpenRead(file + ".2"))
		{
			// With a single template chosen, exactly one entry is expected to carry the
			// .Template.V1.json suffix.
			Assert.Single(zip.Entries, e => e.FullName.EndsWith(".Template.V1.json"));
		}

		var sources = context.Render<ManageCodeGenTemplateSources>();
		sources.ClickButton("Add");
		sources.Enter("CodeGenTemplateSourceCode", "EXPORTED");
		sources.Enter("SourceName", "Exported templates");
		sources.Enter("SourcePathAndFileName", file);
		sources.SubmitForm();
		sources.WaitForText("Exported templates");
		// Registering again reads the new source, and the absence of Failures shows the exported
		// zip could be read.
		Assert.DoesNotContain("Failures", RegistrationTests.Register(context).Markup);

		var exported = (await CodeGenTemplateSourceList.GetCodeGenTemplateSourceListAsync()).Single(s => s.CodeGenTemplateSourceCode == "EXPORTED");
		var templates = await ArtefactTemplateList.GetArtefactTemplateListAsync();
		string[] codes = ["BI-SCRIB-CSHARP-NET6-REPOSITORY_EFCORE", "BI-SCRIB-SLN-EMPTY"];
		// Order sorts the codes so the check does not depend on list order; the array is written
		// already sorted.
		Assert.Equal(codes, templates.Where(t => t.CodeGenTemplateSourceCode == "EXPORTED").Select(t => t.ArtefactTemplateCode).Order());
		Assert.Equal("BI-SCRIB-CSHARP-CSLA-v6_0-ER_RORL_ROC",
			Assert.Single((await ArtefactSetTemplateList.GetArtefactSetTemplateListAsync()).Where(t => t.CodeGenTemplateSourceId == exported.CodeGenTemplateSourceId)).ArtefactSetTemplateCode);
		// Each reads back as the built-in one: body, properties with their editors and rules, helpers.
		var texts = new TemplateTextRetrieverFactory();
		foreach (var code in codes)
		{
			// Each code is registered once from the built-in source and once from EXPORTED, so
			// ids[0] and ids[1] are the two copies, in either order.
			var ids = templates.Where(t => t.ArtefactTemplateCode == code).Select(t => t.ArtefactTemplateId).ToList();
			Assert.Equal(await (await texts.GetTemplateTextRetrieverAsync(ids[0])).RetrieveTemplateTextAsync(),
				await (await texts.GetTemplateTextRetrieverAsync(ids[1])).RetrieveTemplateTextAsync());
			Assert.Equal(await DescribeAsync(ids[0]), await DescribeAsync(ids[1]));
		}
	}

	/// <summary>
	/// Flattens each property's name, editor type and validation rules into one string, then
	/// appends the enabled flag and helper count. Two templates can then be compared with a single
	/// equality, and a mismatch shows up in the message.
	/// </summary>
	private static async Task<string> DescribeAsync(int artefactTemplateId)
	{
		var template = await ArtefactTemplateEdit.GetArtefactTemplateAsync(artefactTemplateId);
		return string.Join("; ", template.ArtefactTemplateProperties.Select(p => $"{p.PropertyName} {p.ArtefactPropertyEditorType} {p.ValidationRulesXML}")
			.Append($"{template.IsEnabled} {template.ArtefactTemplateHelpers.Count}"));
	}

	/// <summary>
	/// Waits for the name in the tree, then ticks that node's checkbox by raising change. Single
	/// fails if the name is on no node or on more than one.
	/// </summary>
	private static void Check(IRenderedComponent<ManageExport> page, string templateName)
	{
		page.WaitForText(templateName);
		page.FindAll("div.tree-node-content").Single(n => n.QuerySelector(".node-text")!.TextContent == templateName)
			.QuerySelector("input[type=checkbox]")!.Change(true);
	}
}
