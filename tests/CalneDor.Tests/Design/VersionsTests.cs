/*
 * Tests the design-version pages with bUnit. Cloning runs twice from one source version holding a
 * requirement, a supporting reference, a class-library artefact set and an Employee data
 * structure. The first clone is a new major version of the same design, the second a new design,
 * and each copy is checked for its own version id and the carried contents. The status test reads
 * the allowed progressions from the business objects, checks that the page offers exactly those,
 * and checks that the version moves to the chosen one.
 */
using Bunit;
using CalneDor.Blazor.WebUI.Components.Design;
using CalneDor.Core.Design;
using CalneDor.Tests.Generation;
using CalneDor.Tests.Templating;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalneDor.Tests.Design;

public class VersionsTests
{
	[Fact]
	public async Task CloneDesign_AsANewVersionOrANewDesign_CarriesTheVersionsContents()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "clone");
		RegistrationTests.Register(context);
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		var state = context.Services.GetRequiredService<DesignState>();
		// The source id is kept because cloning points DesignState at the new version.
		var source = state.DesignVersionId;
		var requirement = await RequirementEdit.GetRequirementEditAsync(source);
		requirement.RequirementsDetails = "Pay staff monthly.";
		await requirement.SaveAndMergeAsync();
		var reference = await SupportingReferenceEdit.NewSupportingReferenceEditAsync(source);
		reference.SupportingReferenceDescription = "Payroll regulations";
		reference.SupportingReferenceLink = "https://example.org/payroll";
		await reference.SaveAndMergeAsync();
		// The flattened artefact names of this set are compared with the copy's at the end.
		await GenerationFactory.AddArtefactSetAsync(source, "CSLA Class Library", 0, 0, new Dictionary<string, string>());
		await GenerationFactory.CreateEmployeeAsync(source);
		var navigation = context.Services.GetRequiredService<NavigationManager>();

		// The system id is read from the stored design so both clones search the same system.
		var systemId = (await DesignEdit.GetDesignEditAsync(state.DesignId)).SystemId.ToString();
		var page = context.Render<CloneDesignVersion>();
		page.Enter("SystemId", systemId);
		page.SubmitForm();
		// Select is clicked once for the design and again for its version, after the version list
		// appears.
		page.ClickButton("Select");
		page.WaitForText("Select Design Version");
		page.ClickButton("Select");
		// A DesignVersion clone with a Major increment is expected to turn version 1.0 into 2.0,
		// as asserted below.
		page.Enter("CloneType", CloneDesignVersionViewModel.CloneTypes.DesignVersion.ToString());
		page.Enter("VersionIncrementType", VersionIncrementTypes.Major.ToString());
		page.Enter("CreationReason", "Annual changes");
		page.SubmitForm();

		page.WaitForAssertion(() => Assert.EndsWith("/design/requirements", navigation.Uri));
		Assert.NotEqual(source, state.DesignVersionId);
		var clone = await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(state.DesignVersionId);
		// Worked through, a Major increment takes 1.0 to 2.0 with the minor part at 0, and the
		// reason entered is stored with the new version.
		Assert.Equal((2, 0, "Annual changes"), (clone.MajorVersion, clone.MinorVersion, clone.CreationReason));
		Assert.Equal("Pay staff monthly.", (await RequirementEdit.GetRequirementEditAsync(state.DesignVersionId)).RequirementsDetails);
		Assert.Equal("Payroll regulations", Assert.Single(await SupportingReferenceList.GetSupportingReferenceListAsync(state.DesignVersionId)).SupportingReferenceDescription);
		// The source still has its one reference, so cloning copied the reference rather than
		// moved it.
		Assert.Single(await SupportingReferenceList.GetSupportingReferenceListAsync(source));

		// A new design, copied from the source version.
		page = context.Render<CloneDesignVersion>();
		page.Enter("SystemId", systemId);
		page.SubmitForm();
		page.ClickButton("Select");
		page.WaitForText("Select Design Version");
		page.ClickButton("Select");
		// A Design clone asks for a target system and a new name instead of an increment, and the
		// copy starts at 1.0.
		page.Enter("CloneType", CloneDesignVersionViewModel.CloneTypes.Design.ToString());
		page.Enter("SystemId", systemId);
		page.Enter("DesignName", "Payroll Copy");
		page.SubmitForm();
		page.WaitForAssertion(() => Assert.Equal("Payroll Copy v1.0", state.DesignAndVersionName));
		// OpenDesign must list the copy under the same system as the source.
		var open = context.Render<OpenDesign>();
		open.Enter("SystemId", systemId);
		open.SubmitForm();
		open.WaitForText("Payroll Copy");
		var copy = await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(state.DesignVersionId);
		Assert.Equal((1, 0, "Payroll Copy"), (copy.MajorVersion, copy.MinorVersion, copy.DesignName));
		Assert.Equal("Pay staff monthly.", (await RequirementEdit.GetRequirementEditAsync(state.DesignVersionId)).RequirementsDetails);
		Assert.Single(await SupportingReferenceList.GetSupportingReferenceListAsync(state.DesignVersionId));
		// Only the Employee structure was added to the source, so the copy must hold exactly that
		// one.
		Assert.Equal("Employee", Assert.Single(await DataStructureList.GetDataStructureListAsync(state.DesignVersionId)).DataStructureName);
		// Both trees are flattened and compared by name in sequence, so the copy must keep the
		// same artefacts in the same order.
		Assert.Equal(GenerationFactory.Flatten(await ArtefactTree.GetArtefactTreeAsync(source)).Select(a => a.ArtefactName),
			GenerationFactory.Flatten(await ArtefactTree.GetArtefactTreeAsync(state.DesignVersionId)).Select(a => a.ArtefactName));
	}

	[Fact]
	public async Task ChangeDesignVersionStatus_OffersOnlyAllowedProgressionsAndMovesTheVersion()
	{
		using var context = TestEnvironment.CreateContext();
		await TestDatastore.CreateUpgradedAsync(context.Services, "status");
		await DeclarationEditorsTests.OpenNewDesignAsync(context.Services, "Payroll");
		var state = context.Services.GetRequiredService<DesignState>();
		var current = await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(state.DesignVersionId);
		// The allowed next statuses come from the progression list for the current status, and
		// every other status counts as disallowed.
		var allowed = (await DesignVersionStatusProgressList.GetDesignVersionStatusProgressListAsync(current.DesignVersionStatusId))
			.Select(p => p.NextDesignVersionStatusId.ToString()).ToList();
		var disallowed = (await DesignVersionStatusList.GetDesignVersionStatusListAsync())
			.Select(s => s.DesignVersionStatusId.ToString()).Except(allowed).ToList();

		var page = context.Render<ChangeDesignVersionStatus>();
		var offered = page.WaitForElements("option").Select(o => o.GetAttribute("value")).ToList();
		// Both lists are sorted so the comparison ignores the order in which options are rendered.
		Assert.Equal(allowed.OrderBy(v => v), offered.OrderBy(v => v));
		// At least one status must be disallowed, or the DoesNotContain check below would prove
		// nothing.
		Assert.NotEmpty(disallowed);
		Assert.DoesNotContain(offered, disallowed.Contains);

		page.Enter("NewDesignVersionStatusId", allowed[0]);
		page.SubmitForm();
		page.WaitForAssertion(() => Assert.EndsWith("/design/process", context.Services.GetRequiredService<NavigationManager>().Uri));
		// The saved version's status must now be the one picked.
		Assert.Equal(allowed[0], (await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(state.DesignVersionId)).DesignVersionStatusId.ToString());
	}
}
