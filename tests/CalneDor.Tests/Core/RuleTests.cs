/*
 * Exercises the business rules of Core objects after a CoreStore is made current with Use(). It
 * covers the data-annotation rules on a data structure's name, and a rule on a fieldset member
 * whose field id must match a field of the same root. It also covers an asynchronous rule that
 * fills in a language configuration's code and name.
 */
using CalneDor.Core.Design;
using CalneDor.Core.Languages;
using Csla;
using Xunit;

namespace CalneDor.Tests.Core;

public class RuleTests
{
	[Fact]
	public async Task DataAnnotations_RejectAMissingALongAndAWronglyWrittenName()
	{
		new CoreStore().Use();
		var edit = await DataStructureEdit.NewDataStructureAsync(7);
		edit.DataStructureName = "Customer";
		Assert.True(edit.IsValid);

		// The three values break the annotations one at a time: empty is missing, 129 characters
		// are too long, and the hyphen is a wrongly written name. Each value leaves exactly one
		// broken rule, on DataStructureName.
		foreach (var bad in new[] { "", new string('a', 129), "Customer-Order" })
		{
			edit.DataStructureName = bad;
			var broken = Assert.Single(edit.BrokenRulesCollection);
			Assert.Equal(nameof(DataStructureEdit.DataStructureName), broken.Property);
			Assert.False(edit.IsValid);
		}

		edit.DataStructureName = "Customer_Order";
		Assert.True(edit.IsValid);
	}

	[Fact]
	public async Task ProjectRule_RejectsAMemberOfAnUnknownField_AndMakesTheRootInvalid()
	{
		new CoreStore().Use();
		var edit = await DataStructureEdit.NewDataStructureAsync(7);
		edit.DataStructureName = "Order";
		var field = edit.Fields.AddNew();
		field.FieldName = "OrderId";
		var fieldset = edit.Fieldsets.AddNew();
		fieldset.FieldsetName = "Key";
		var member = fieldset.FieldsetMembers.AddNew();

		// No field has id 99. The member breaks its own rule while the root stays self-valid but
		// not valid, and saving an invalid root throws.
		member.FieldId = 99;
		Assert.Equal("The selected field is not recognised", Assert.Single(member.BrokenRulesCollection).Description);
		Assert.True(edit.IsSelfValid);
		Assert.False(edit.IsValid);
		await Assert.ThrowsAsync<InvalidOperationException>(() => edit.SaveAsync());

		// Pointing the member at the real field clears the rule and also fills FieldName from that
		// field.
		member.FieldId = field.FieldId;
		Assert.Equal("OrderId", member.FieldName);
		Assert.True(edit.IsValid);
	}

	[Fact]
	public async Task AsyncRule_SetsItsOutputsWhenDone_AndReportsBusy()
	{
		var store = new CoreStore().Use();
		// The cache is cleared first so the fetch count checked at the end starts from nothing.
		await LanguageList.ClearCacheAsync();
		var configuration = await DataPortal.CreateChildAsync<LanguageConfigurationEdit>();
		var busy = new List<bool>();
		var done = new TaskCompletionSource();
		// Busy changes are recorded in order, and the first non-busy event releases the completion
		// source, so the rule's end can be awaited without polling.
		configuration.BusyChanged += (_, e) =>
		{
			busy.Add(e.Busy);
			if (!e.Busy)
				done.SetResult();
		};

		configuration.LanguageId = 1;
		Assert.True(configuration.IsBusy);
		// Setting LanguageId starts the rule at once, so IsBusy is already true here. The
		// ten-second limit stops a rule that never finishes from hanging the run.
		await done.Task.WaitAsync(TimeSpan.FromSeconds(10));

		Assert.Equal([true, false], busy);
		Assert.False(configuration.IsBusy);
		Assert.Equal("CS", configuration.LanguageCode);
		Assert.Equal("C#", configuration.LanguageName);
		Assert.Equal(1, store.LanguageFetches);
	}
}
