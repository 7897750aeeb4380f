// Stands in for CSLA .NET's read-only objects and lists, commands and criteria
// (Csla.ReadOnlyBase<T>, Csla.ReadOnlyListBase<T, C>, Csla.CommandBase<T>, Csla.CriteriaBase<T>).
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Csla.Core;

namespace Csla
{
	public abstract class ReadOnlyBase<T> : ManagedObjectBase where T : ReadOnlyBase<T>
	{
		protected static PropertyInfo<P> RegisterProperty<P>(string name) => PropertyRegistry.Register<P>(typeof(T), name);

		protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> property) =>
			PropertyRegistry.Register<P>(typeof(T), PropertyRegistry.NameOf(property));
	}

	public abstract class CommandBase<T> : ManagedObjectBase where T : CommandBase<T>
	{
		protected static PropertyInfo<P> RegisterProperty<P>(string name) => PropertyRegistry.Register<P>(typeof(T), name);

		protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> property) =>
			PropertyRegistry.Register<P>(typeof(T), PropertyRegistry.NameOf(property));
	}

	public abstract class CriteriaBase<T> : ManagedObjectBase where T : CriteriaBase<T>
	{
		protected static PropertyInfo<P> RegisterProperty<P>(string name) => PropertyRegistry.Register<P>(typeof(T), name);

		protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, object>> property) =>
			PropertyRegistry.Register<P>(typeof(T), PropertyRegistry.NameOf(property));
	}

	/// <summary>A list that takes items only while its owner has set IsReadOnly to false.</summary>
	public abstract class ReadOnlyListBase<T, C> : Collection<C> where T : ReadOnlyListBase<T, C>
	{
		public bool IsReadOnly { get; protected set; } = true;
		public bool RaiseListChangedEvents { get; set; } = true;

		/// <summary>
		/// Only inserts and removals are blocked here, so Clear and replacing an item by index
		/// still work while IsReadOnly is true. CSLA's read-only lists throw NotSupportedException
		/// for those too.
		/// </summary>
		protected override void InsertItem(int index, C item)
		{
			if (IsReadOnly)
				throw new NotSupportedException("The list is read-only");
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			if (IsReadOnly)
				throw new NotSupportedException("The list is read-only");
			base.RemoveItem(index);
		}
	}
}
