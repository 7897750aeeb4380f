/*
 * Runs the Process page's Generate Code action over a design built in code. A CSLA class library
 * set is added at the top, and a second set beneath it is tied to an Employee data structure. The
 * test checks the reported counts and the files written to a folder under the test root. It then
 * renames a field, generates again, and checks that the output follows the change and every
 * artefact in the tree has a recent generation time.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.Core.Design;
using CalneDor.Tests.Design;
using CalneDor.Tests.Templating;
using CalneDor.UIOrchestration.Design;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Generation;

public class ProcessTests
{
	[Fact]
	public async Task GenerateCode_WritesTheArtefactsOfACslaSetWithTheFieldsOfTheirDataStructure()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "process");
		RegistrationTests.Register(context);
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		var state = context.Services.GetRequiredService<DesignState>();
		var employee = await GenerationFactory.CreateEmployeeAsync(state.DesignVersionId);
		var folder = Path.Combine(TestEnvironment.Root, "generated");
		// The library set is added with 0 for both parent and data structure. Assert.Single below
		// then expects exactly one top-level node, and that node is the parent of the second set.
		await GenerationFactory.AddArtefactSetAsync(state.DesignVersionId, "CSLA Class Library", 0, 0,
			new Dictionary<string, string> { ["OutputFolder"] = folder, ["Namespace"] = "Payroll.Objects" });
		var library = Assert.Single(await ArtefactTree.GetArtefactTreeAsync(state.DesignVersionId));
		// The second set sits under the library node and is tied to Employee, with no property
		// values of its own.
		await GenerationFactory.AddArtefactSetAsync(state.DesignVersionId, "CSLA Editable Root, Readonly Root List and Readonly Child", library.ArtefactId, employee.DataStructureId,
			new Dictionary<string, string>());

		var page = context.Render<Process>();
		page.ClickButton("Generate Code");
		page.WaitForText("Generation attempt finished");

		// All five generations must succeed. The files below are read from the folder given as the
		// library's OutputFolder.
		Assert.Contains("Generation attempt finished. 5 successful generations, 0 failures", page.Markup);
		Assert.Contains("Successfully generated artefact 'Employee'", page.Markup);
		var root = File.ReadAllText(Path.Combine(folder, "Employee.cs"));
		Assert.Contains("namespace Payroll.Objects", root);
		Assert.Contains("public string Surname", root);
		Assert.Contains("StartDate", File.ReadAllText(Path.Combine(folder, "EmployeeInfo.cs")));
		Assert.True(File.Exists(Path.Combine(folder, "Objects.csproj")));
		// A second run reports its own outcomes and writes the data structure as it now is.
		employee = await DataStructureEdit.GetDataStructureAsync(employee.DataStructureId);
		employee.Fields.Single(f => f.FieldName == "Surname").FieldName = "FamilyName";
		await employee.SaveAsync();
		// The render count is taken before the second click because the markup still shows the
		// first run's finished message; waiting on that text alone would pass at once.
		var renders = page.RenderCount;
		page.ClickButton("Generate Code");
		page.WaitForState(() => page.RenderCount > renders && page.Markup.Contains("Generation attempt finished"));
		Assert.Contains("Generation attempt finished. 5 successful generations, 0 failures", page.Markup);
		Assert.Contains("public string FamilyName", File.ReadAllText(Path.Combine(folder, "Employee.cs")));
		foreach (var node in GenerationFactory.Flatten(await ArtefactTree.GetArtefactTreeAsync(state.DesignVersionId)))
		{
			// Every node in the tree, the library included, must show a generation time within the
			// last five minutes, which covers both runs.
			Assert.True((await ArtefactEdit.GetArtefactAsync(node.ArtefactId)).LastGeneratedAt > DateTime.Now.AddMinutes(-5));
		}
	}
}
