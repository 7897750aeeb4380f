// Stands in for CSLA .NET's editable business objects (Csla.BusinessBase<T>, Csla.Core.BusinessBase,
// Csla.Core.IParent, Csla.Core.ICheckRules, Csla.Core.BusyChangedEventArgs, the field manager).
using System.Linq.Expressions;
using Csla.Core;
using Csla.Serialization;
using Csla.Core.FieldManager;
using Csla.Rules;

namespace Csla.Core
{
	public interface IParent
	{
		IParent Parent { get; }
	}

	public interface ICheckRules
	{
		void SuppressRuleChecking();
		void ResumeRuleChecking();
		void CheckRules();
		Task CheckRulesAsync();
		BrokenRulesCollection GetBrokenRules();
	}

	public class BusyChangedEventArgs : EventArgs
	{
		public BusyChangedEventArgs(bool busy) => Busy = busy;

		public bool Busy { get; }
	}

	/// <summary>An editable object or list held by another.</summary>
	internal interface IEditableChild : IParent
	{
		void SetParent(IParent parent);
		bool IsDirty { get; }
		bool IsValid { get; }
		bool IsBusy { get; }
		/// <summary>Takes a copy of the state and returns what puts it back.</summary>
		Restore Snapshot();
		/// <summary>Deletes, inserts or updates through the child data-portal methods.</summary>
		Task UpdateAsync(object[] parameters);
		void MarkGraphOld();
		IEnumerable<BusinessBase> Graph();
	}

	public abstract class BusinessBase : ManagedObjectBase, IEditableChild, ICheckRules
	{
		private bool _isSelfDirty;
		private int _bypass;
		private int _suppress;
		private int _busy;
		private readonly Stack<Restore> _edits = new();

		protected BusinessBase()
		{
			BusinessRules = new BusinessRules(this);
			FieldManager = new FieldDataManager(this);
		}

		protected BusinessRules BusinessRules { get; }
		protected FieldDataManager FieldManager { get; }

		public IParent Parent { get; private set; }
		public bool IsNew { get; private set; }
		public bool IsDeleted { get; private set; }
		public bool IsSelfDirty => _isSelfDirty;
		public bool IsDirty => _isSelfDirty || Children().Any(c => c.IsDirty);
		public bool IsSelfValid => BusinessRules.Broken.Count == 0;
		public bool IsValid => IsSelfValid && Children().All(c => c.IsValid);
		public bool IsBusy => _busy > 0 || Children().Any(c => c.IsBusy);
		/// <summary>
		/// Unlike CSLA's IsSavable, this ignores whether the user is authorized to create, edit or
		/// delete the object.
		/// </summary>
		public bool IsSavable => IsDirty && IsValid && !IsBusy;
		public BrokenRulesCollection BrokenRulesCollection => GetBrokenRules();

		public event EventHandler<BusyChangedEventArgs> BusyChanged;

		public BrokenRulesCollection GetBrokenRules()
		{
			var result = new BrokenRulesCollection();
			result.AddRange(BusinessRules.Broken.Select(b => b.Broken));
			return result;
		}

		protected IDisposable BypassPropertyChecks
		{
			get
			{
				_bypass++;
				return new Release(() => _bypass--);
			}
		}

		protected internal virtual void AddBusinessRules()
		{
		}

		protected virtual void DataPortal_Create()
		{
		}

		protected internal void MarkNew()
		{
			IsNew = true;
			IsDeleted = false;
			_isSelfDirty = true;
		}

		internal void MarkOld()
		{
			IsNew = false;
			_isSelfDirty = false;
		}

		internal void MarkDeleted()
		{
			IsDeleted = true;
			_isSelfDirty = true;
		}

		/// <summary>
		/// This stub raises no PropertyChanged notification and checks no write authorization, both
		/// of which CSLA's SetProperty does.
		/// </summary>
		protected void SetProperty<P>(PropertyInfo<P> property, P value)
		{
			if (_bypass > 0)
			{
				Store(property, value);
				return;
			}
			if (Equals(ReadValue(property), value))
				return;
			Store(property, value);
			_isSelfDirty = true;
			if (_suppress == 0)
				BusinessRules.PropertyChanged(property);
		}

		internal override void Store(IPropertyInfo property, object value)
		{
			if (value is IEditableChild child)
				child.SetParent(this);
			base.Store(property, value);
		}

		/// <summary>Child objects and lists, in property-registration order.</summary>
		internal IEnumerable<IEditableChild> Children() =>
			Fields.OrderBy(f => f.Key.Index).Select(f => f.Value).OfType<IEditableChild>().ToList();

		internal void BusyStep(int step)
		{
			_busy += step;
			if (_busy == (step > 0 ? 1 : 0))
			{
				var args = new BusyChangedEventArgs(_busy > 0);
				for (IParent p = this; p != null; p = p.Parent)
					(p as BusinessBase)?.BusyChanged?.Invoke(p, args);
			}
		}

		public void BeginEdit() => _edits.Push(((IEditableChild)this).Snapshot());

		public void CancelEdit() => _edits.Pop()();

		public void ApplyEdit() => _edits.Pop();

		Restore IEditableChild.Snapshot()
		{
			var fields = Fields.ToList();
			var state = (IsNew, IsDeleted, _isSelfDirty);
			var broken = BusinessRules.Broken.ToList();
			var children = Children().Select(c => c.Snapshot()).ToList();
			return () =>
			{
				Fields.Clear();
				foreach (var f in fields)
					Fields.Add(f.Key, f.Value);
				(IsNew, IsDeleted, _isSelfDirty) = state;
				BusinessRules.Broken.Clear();
				BusinessRules.Broken.AddRange(broken);
				children.ForEach(restore => restore());
			};
		}

		void IEditableChild.SetParent(IParent parent) => Parent = parent;

		async Task IEditableChild.UpdateAsync(object[] parameters)
		{
			if (IsDeleted)
			{
				if (!IsNew)
					await DataPortal.InvokeAsync(this, typeof(DeleteSelfChildAttribute), parameters, true, true);
				return;
			}
			if (IsNew)
				await DataPortal.InvokeAsync(this, typeof(InsertChildAttribute), parameters, true, true);
			else if (IsDirty)
				await DataPortal.InvokeAsync(this, typeof(UpdateChildAttribute), parameters, true, true);
			else
				return;
			MarkOld();
		}

		void IEditableChild.MarkGraphOld()
		{
			MarkOld();
			foreach (var child in Children())
				child.MarkGraphOld();
		}

		IEnumerable<BusinessBase> IEditableChild.Graph() => Children().SelectMany(c => c.Graph()).Prepend(this);

		void ICheckRules.SuppressRuleChecking() => _suppress++;

		void ICheckRules.ResumeRuleChecking() => _suppress--;

		void ICheckRules.CheckRules() => BusinessRules.CheckRules();

		Task ICheckRules.CheckRulesAsync() => BusinessRules.CheckRulesAsync();

		private sealed class Release(Action release) : IDisposable
		{
			public void Dispose() => release();
		}
	}
}

namespace Csla.Core.FieldManager
{
	public class FieldDataManager
	{
		private readonly BusinessBase _owner;

		internal FieldDataManager(BusinessBase owner) => _owner = owner;

		/// <summary>Saves the child objects and lists, in property-registration order.</summary>
		public void UpdateChildren(params object[] parameters) =>
			Csla.Threading.SyncTask.Run(async () =>
			{
				foreach (var child in _owner.Children())
					await child.UpdateAsync(parameters);
			});
	}
}

namespace Csla
{
	public abstract class BusinessBase<T> : Core.BusinessBase where T : BusinessBase<T>
	{
		protected static PropertyInfo<P> RegisterProperty<P>(string name) => PropertyRegistry.Register<P>(typeof(T), name);

		protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> property) =>
			PropertyRegistry.Register<P>(typeof(T), PropertyRegistry.NameOf(property));

		public Task<T> SaveAsync() => SaveAsync(false, null, false);

		public async Task SaveAndMergeAsync() => await SaveAsync(false, null, false);

		/// <summary>
		/// CSLA throws Csla.Rules.ValidationException for an invalid object, lets a deleted object
		/// save even when invalid, and by default returns a new copy from the data portal. This
		/// stub instead throws InvalidOperationException for any invalid object and returns the
		/// same instance, so SaveAndMergeAsync has nothing to merge.
		/// </summary>
		protected virtual async Task<T> SaveAsync(bool forceUpdate, object userState, bool isSync)
		{
			if (!IsValid)
				throw new InvalidOperationException("Object is not valid and can not be saved");
			if (IsDirty || forceUpdate)
				await DataPortal.UpdateAsync(this);
			return (T)this;
		}
	}
}
