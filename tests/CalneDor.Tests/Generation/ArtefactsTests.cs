/*
 * Builds an artefact tree through the AddArtefactSet and ManageArtefacts pages with bUnit. It adds
 * a class library at the root and the CSLA objects for the Employee data structure inside it. It
 * then adds a folder, into which the editable root is moved while its namespace is changed. The
 * stored tree is read back through ArtefactTree and ArtefactEdit to check parents and properties.
 * Deleting an artefact is checked on the page and in storage.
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

public class ArtefactsTests
{
	[Fact]
	public async Task AddArtefactSets_ThenEditMoveAndDeleteAnArtefact()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "artefacts");
		RegistrationTests.Register(context);
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		var state = context.Services.GetRequiredService<DesignState>();
		// The Employee structure must exist before the CSLA object set is added, since that set
		// asks for a data structure.
		await GenerationFactory.CreateEmployeeAsync(state.DesignVersionId);

		// A class library with no parent, then the CSLA objects of the data structure in it.
		var page = context.Render<AddArtefactSet>();
		page.SelectNode("CSLA Class Library");
		page.ClickButton("Next");
		// Choosing Root as the parent puts the library at the top of the tree.
		page.WaitForElement("#ParentRoot").Change("Root");
		page.SubmitForm();
		page.Enter("ArtefactName", "Payroll.Objects");
		page.EnterFor("Output Folder:", Path.Combine(TestEnvironment.Root, "payroll"));
		page.SubmitForm();
		page.WaitForText("Artefacts Added");

		page = context.Render<AddArtefactSet>();
		page.SelectNode("CSLA Editable Root, Readonly Root List and Readonly Child");
		page.ClickButton("Next");
		page.SelectNode("Payroll.Objects");
		// The select is filled with the value of its first option, which can only be Employee, the
		// version's one structure.
		page.Enter("DataStructureId", page.WaitForElement("#DataStructureId option").GetAttribute("value")!);
		page.SubmitForm();
		// The set shows the Confirm the parameters step three times, and each must be submitted in
		// turn before Artefacts Added appears.
		for (var i = 0; i < 3; i++)
		{
			page.WaitForText("Confirm the parameters");
			page.SubmitForm();
		}
		page.WaitForText("Artefacts Added");

		// A folder in the library, to which the editable root moves.
		var list = context.Render<ManageArtefacts>();
		list.SelectNode("Payroll.Objects");
		list.ClickButton("Add");
		list.SelectNode("Empty folder");
		list.ClickButton("Next");
		list.Enter("ArtefactName", "Business");
		list.SubmitForm();
		list.WaitForText("Business");

		list.SelectNode("Employee");
		list.ClickButton("Edit");
		list.EnterFor("Namespace:", "Payroll.Business");
		// Change opens a tree picker for the new parent. Its submit returns to the Edit Artefact
		// form, whose own submit saves both the namespace and the move.
		list.ClickButton("Change ...");
		list.SelectNode("Business");
		list.SubmitForm();
		list.WaitForText("Edit Artefact");
		list.SubmitForm();
		list.WaitForText("Edit Artefacts");

		// The tree is flattened so artefacts can be found by name at any depth.
		var nodes = GenerationFactory.Flatten(await ArtefactTree.GetArtefactTreeAsync(state.DesignVersionId)).ToList();
		var business = await ArtefactEdit.GetArtefactAsync(nodes.Single(n => n.ArtefactName == "Business").ArtefactId);
		// Business must sit under the library and Employee under Business, which shows the move
		// re-parented the editable root.
		Assert.Equal(nodes.Single(n => n.ArtefactName == "Payroll.Objects").ArtefactId, business.ParentArtefactId);
		var employee = await ArtefactEdit.GetArtefactAsync(nodes.Single(n => n.ArtefactName == "Employee").ArtefactId);
		Assert.Equal(business.ArtefactId, employee.ParentArtefactId);
		Assert.Equal("Payroll.Business", employee.ArtefactProperties.Single(p => p.ArtefactPropertyName == "Namespace").ArtefactPropertyValue);
		// EmployeeList must exist before the delete, so its later absence comes from the delete.
		Assert.Contains(nodes, n => n.ArtefactName == "EmployeeList");

		list.SelectNode("EmployeeList");
		list.ClickButton("Delete");
		list.WaitForAssertion(() => Assert.DoesNotContain("EmployeeList", list.Markup));
		// Nothing is selected once the artefact is gone.
		Assert.All(list.FindAll("button").Where(b => b.TextContent is "Edit" or "Delete"), b => Assert.True(b.HasAttribute("disabled")));
		// The artefact is also gone from the stored tree, not only from the rendered list.
		Assert.DoesNotContain(GenerationFactory.Flatten(await ArtefactTree.GetArtefactTreeAsync(state.DesignVersionId)), n => n.ArtefactName == "EmployeeList");
	}
}
