/*
 * Drives the data structure editable object through saves against the in-memory CoreStore, using
 * the store's write log to check which inserts, updates and deletes reach the repositories, and in
 * what order. One test inserts and then updates a root object. Another saves fields, fieldsets and
 * members through the parent and then deletes a field. The third undoes nested child edits with
 * BeginEdit and CancelEdit on a fieldset.
 */
using CalneDor.Core.Design;
using CalneDor.Core.Design.DataAccess;
using Xunit;

namespace CalneDor.Tests.Core;

public class BusinessObjectTests
{
	[Fact]
	public async Task Save_InsertsANewObject_ThenUpdatesIt()
	{
		var store = new CoreStore().Use();
		// The argument 7 is the design version id, which the store row still carries after both
		// saves.
		var edit = await DataStructureEdit.NewDataStructureAsync(7);
		edit.DataStructureName = "Customer";

		// SaveAsync returns the saved object, so edit is reassigned and the later assertions read
		// its state.
		edit = await edit.SaveAsync();
		Assert.False(edit.IsNew);
		Assert.False(edit.IsDirty);
		// The store hands out ids from 101 upward, so matching its single row shows the new id
		// came back from the insert.
		Assert.Equal(store.DataStructures.Single().DataStructureId, edit.DataStructureId);

		edit.DataStructureName = "Client";
		// IsSelfDirty covers only the root's own properties, not its child lists.
		Assert.True(edit.IsSelfDirty);
		await edit.SaveAsync();

		Assert.Equal(["insert data structure Customer", "update data structure Client"], store.Log);
		Assert.Equal(7, store.DataStructures.Single().DesignVersionId);
		Assert.False(edit.IsDirty);
	}

	[Fact]
	public async Task Save_SavesChildListsThroughTheParent()
	{
		var store = new CoreStore().Use();
		var edit = await DataStructureEdit.NewDataStructureAsync(7);
		edit.DataStructureName = "Order";
		var orderId = edit.Fields.AddNew();
		orderId.FieldName = "OrderId";
		var total = edit.Fields.AddNew();
		total.FieldName = "Total";
		var key = edit.Fieldsets.AddNew();
		key.FieldsetName = "Key";
		var member = key.FieldsetMembers.AddNew();
		// The member points at the field's id from before the save; the store log below shows it
		// written with the saved field's id.
		member.FieldId = orderId.FieldId;

		edit = await edit.SaveAsync();

		// Fields are saved before fieldsets, so that the member's field id is mapped to the saved field's.
		var savedOrderId = store.Fields.Single(f => f.FieldName == "OrderId");
		Assert.Equal(["insert data structure Order", "insert field OrderId", "insert field Total", "insert fieldset Key",
			$"insert member of field {savedOrderId.FieldId}"], store.Log);
		Assert.All(store.Fields, f => Assert.Equal(edit.DataStructureId, f.DataStructureId));
		Assert.Equal(key.FieldsetId, store.Members.Single().FieldsetId);
		Assert.False(edit.IsDirty);

		// Clearing the log leaves only the writes made by the second save.
		store.Log.Clear();
		// Removing a field from the parent's list marks the parent dirty, so the following save
		// deletes it.
		edit.Fields.Remove(orderId);
		Assert.True(edit.IsDirty);
		await edit.SaveAsync();

		// The field and the member that named it are deleted; nothing unchanged is written.
		Assert.Equal([$"delete field {savedOrderId.FieldId}", $"delete member {member.FieldsetMemberId}"], store.Log);
		Assert.Equal("Total", Assert.Single(store.Fields).FieldName);
		// The member that named the removed field is gone from the store as well as the field.
		Assert.Empty(store.Members);
	}

	[Fact]
	public async Task CancelEdit_RestoresAChildList()
	{
		var store = new CoreStore().Use();
		var now = DateTime.Now;
		// Rows are seeded straight into the store's lists, which writes nothing to the log, so any
		// later log entry would come from the save.
		store.DataStructures.Add(new DataStructureDTO { DataStructureId = 1, DesignVersionId = 7, DataStructureName = "Order", CreatedAt = now, CreatedBy = "a", UpdatedAt = now, UpdatedBy = "a" });
		store.Fields.Add(new FieldDTO { FieldId = 2, DataStructureId = 1, FieldName = "OrderId", DataTypeId = 1, Sequence = 1, CreatedAt = now, CreatedBy = "a", UpdatedAt = now, UpdatedBy = "a" });
		store.Fields.Add(new FieldDTO { FieldId = 3, DataStructureId = 1, FieldName = "Total", DataTypeId = 1, Sequence = 2, CreatedAt = now, CreatedBy = "a", UpdatedAt = now, UpdatedBy = "a" });
		store.Fieldsets.Add(new FieldsetDTO { FieldsetId = 4, DataStructureId = 1, FieldsetName = "Key", Sequence = 1, CreatedAt = now, CreatedBy = "a", UpdatedAt = now, UpdatedBy = "a" });
		store.Members.Add(new FieldsetMemberDTO { FieldsetMemberId = 5, FieldsetId = 4, FieldId = 2, FieldName = "OrderId", Sequence = 1, CreatedAt = now, CreatedBy = "a", UpdatedAt = now, UpdatedBy = "a" });
		var edit = await DataStructureEdit.GetDataStructureAsync(1);
		Assert.False(edit.IsDirty);
		var fieldset = edit.Fieldsets.Single();
		var existing = fieldset.FieldsetMembers.Single();

		// The fieldset's edit level covers its name and its member list, so the changes made below
		// are all undone together.
		fieldset.BeginEdit();
		fieldset.FieldsetName = "Changed";
		fieldset.FieldsetMembers.AddNew().FieldId = 3;
		// The member's own inner edit is applied, which folds its change into the fieldset's edit
		// level rather than committing it.
		existing.BeginEdit();
		existing.FieldId = 3;
		existing.ApplyEdit();
		// Setting FieldId to 3 makes the member's FieldName follow, becoming "Total" from the
		// seeded field with id 3.
		Assert.Equal("Total", existing.FieldName);
		fieldset.FieldsetMembers.Remove(existing);
		Assert.True(edit.IsDirty);
		fieldset.CancelEdit();

		Assert.Equal("Key", fieldset.FieldsetName);
		// Assert.Same shows the removed member comes back as the same instance, with the added
		// member discarded.
		Assert.Same(existing, Assert.Single(fieldset.FieldsetMembers));
		Assert.Equal(2, existing.FieldId);
		Assert.Equal("OrderId", existing.FieldName);
		Assert.False(edit.IsDirty);
		await edit.SaveAsync();
		// After the cancel nothing is dirty, so saving writes nothing to the store.
		Assert.Empty(store.Log);
	}
}
