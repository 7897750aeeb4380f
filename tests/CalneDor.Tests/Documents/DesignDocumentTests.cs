/*
 * Fills a new design version with a requirement, two supporting references and one data structure.
 * It then has the Process page create a Word document and opens the named file with the Open XML
 * SDK. The checks cover the title text, the requirement, the references table, the data
 * structure's field table, and the heading and table-heading styles.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.Core;
using CalneDor.Core.Design;
using CalneDor.Tests.Design;
using CalneDor.UIOrchestration.Design;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Documents;

public class DesignDocumentTests
{
	[Fact]
	public async Task Process_CreateDocument_WritesTheDesignsEntries()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "document");
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		var versionId = context.Services.GetRequiredService<DesignState>().DesignVersionId;
		var requirement = await RequirementEdit.GetRequirementEditAsync(versionId);
		requirement.RequirementsDetails = "Pay staff monthly.";
		await requirement.SaveAndMergeAsync();
		foreach (var (description, link) in new[] { ("Payroll regulations", "https://example.org/payroll"), ("Pension rules", "https://example.org/pensions") })
		{
			var reference = await SupportingReferenceEdit.NewSupportingReferenceEditAsync(versionId);
			reference.SupportingReferenceDescription = description;
			reference.SupportingReferenceLink = link;
			await reference.SaveAndMergeAsync();
		}
		var dataStructure = await DataStructureEdit.NewDataStructureAsync(versionId);
		dataStructure.DataStructureName = "Employee";
		var field = dataStructure.Fields.AddNew();
		field.FieldName = "Surname";
		field.DataType = DataTypes.UnicodeString;
		field.DataLength = 100;
		field.IsRequired = true;
		await dataStructure.SaveAndMergeAsync();

		var page = context.Render<Process>();
		page.ClickButton("Create Document");
		page.WaitForText("Successfully created document at ");
		// The page reports the path after a fixed prefix, so slicing the trimmed text from the
		// prefix's length leaves only the file path.
		var path = page.Find(".generatedLine").TextContent.Trim()["Successfully created document at ".Length..];

		// The file is opened read-only, because it is only inspected.
		using var document = WordprocessingDocument.Open(path, false);
		var body = document.MainDocumentPart!.Document.Body!;
		var text = body.InnerText;
		Assert.Contains("Payroll 1.0", text);
		Assert.Contains("Pay staff monthly.", text);
		var tables = body.Elements<Table>().ToList();
		// The first body table holds the references. Skip(1) drops the header row, and each
		// remaining row becomes an array of cell texts, in the order the references were saved.
		var references = tables[0].Elements<TableRow>().Skip(1).Select(r => r.Elements<TableCell>().Select(c => c.InnerText).ToArray()).ToList();
		Assert.Equal([["Payroll regulations", "https://example.org/payroll"], ["Pension rules", "https://example.org/pensions"]], references);
		// The field table is the one whose text contains Surname, and it must have exactly one
		// data row after its header.
		var fields = tables.Single(t => t.InnerText.Contains("Surname")).Elements<TableRow>().Skip(1).Single().Elements<TableCell>().Select(c => c.InnerText).ToArray();
		// The row shows the field name, the DataTypes member name, the length and IsRequired
		// written as Yes.
		Assert.Equal(["Surname", "UnicodeString", "100", "Yes"], fields);
		// Collects the distinct style ids set on body paragraphs, and at least one must be
		// Heading2.
		var headingStyles = body.Elements<Paragraph>().Select(p => p.ParagraphProperties?.ParagraphStyleId?.Val?.Value).Where(s => s != null).Distinct();
		Assert.Contains("Heading2", headingStyles);
		// The TableHeading style must be defined exactly once in the style part, not merely
		// referenced.
		Assert.NotNull(document.MainDocumentPart.StyleDefinitionsPart!.Styles!.Elements<Style>().SingleOrDefault(s => s.StyleId == "TableHeading"));
	}
}
