// Stands in for CSLA .NET's editable child lists (Csla.BusinessListBase<T, C>).
using System.Collections.ObjectModel;
using Csla.Core;
using Csla.Serialization;

namespace Csla
{
	public abstract class BusinessListBase<T, C> : Collection<C>, IEditableChild
		where T : BusinessListBase<T, C>
		where C : Core.BusinessBase
	{
		private readonly List<C> _deleted = new();

		public IParent Parent { get; private set; }
		/// <summary>
		/// Setting this changes nothing here, since Collection&lt;C&gt; raises no change events; in
		/// CSLA it turns the list's change notifications off.
		/// </summary>
		public bool RaiseListChangedEvents { get; set; } = true;
		public bool IsDirty => _deleted.Count > 0 || Items.Any(i => i.IsDirty);
		public bool IsValid => Items.All(i => i.IsValid);
		public bool IsBusy => Items.Any(i => i.IsBusy);

		public C AddNew() => AddNewCore();

		/// <summary>Creates a child through its [CreateChild] method and adds it.</summary>
		protected virtual C AddNewCore()
		{
			var child = DataPortal.CreateChild<C>();
			Add(child);
			return child;
		}

		protected override void InsertItem(int index, C item)
		{
			((IEditableChild)item).SetParent(this);
			base.InsertItem(index, item);
		}

		/// <summary>A removed child that is not new is kept, to be deleted when saved.</summary>
		protected override void RemoveItem(int index)
		{
			var item = Items[index];
			base.RemoveItem(index);
			if (item.IsNew)
				return;
			item.MarkDeleted();
			_deleted.Add(item);
		}

		void IEditableChild.SetParent(IParent parent) => Parent = parent;

		Restore IEditableChild.Snapshot()
		{
			var items = Items.ToList();
			var deleted = _deleted.ToList();
			var states = items.Concat(deleted).Select(i => ((IEditableChild)i).Snapshot()).ToList();
			return () =>
			{
				Items.Clear();
				items.ForEach(Items.Add);
				_deleted.Clear();
				_deleted.AddRange(deleted);
				states.ForEach(restore => restore());
			};
		}

		async Task IEditableChild.UpdateAsync(object[] parameters)
		{
			foreach (IEditableChild item in _deleted.ToList())
				await item.UpdateAsync(parameters);
			_deleted.Clear();
			foreach (IEditableChild item in Items.ToList())
				await item.UpdateAsync(parameters);
		}

		void IEditableChild.MarkGraphOld()
		{
			_deleted.Clear();
			foreach (IEditableChild item in Items)
				item.MarkGraphOld();
		}

		IEnumerable<Core.BusinessBase> IEditableChild.Graph() => Items.SelectMany(i => ((IEditableChild)i).Graph());
	}
}
