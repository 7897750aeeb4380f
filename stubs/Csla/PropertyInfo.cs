// Stands in for CSLA .NET's property registration and field storage
// (Csla.PropertyInfo<T>, Csla.Core.IPropertyInfo).
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Csla.Core;

namespace Csla
{
	public class PropertyInfo<T> : IPropertyInfo
	{
		internal PropertyInfo(string name, int index)
		{
			Name = name;
			Index = index;
		}

		public string Name { get; }
		public Type Type => typeof(T);
		public int Index { get; }
		public object DefaultValue => typeof(T) == typeof(string) ? "" : default(T);
	}
}

namespace Csla.Core
{
	public interface IPropertyInfo
	{
		string Name { get; }
		Type Type { get; }
		/// <summary>Registration order.</summary>
		int Index { get; }
		/// <summary>What an unset property reads as ("" for strings).</summary>
		object DefaultValue { get; }
	}

	internal static class PropertyRegistry
	{
		private static int _next;
		private static readonly ConcurrentDictionary<Type, List<IPropertyInfo>> _byType = new();

		internal static PropertyInfo<P> Register<P>(Type owner, string name)
		{
			var property = new PropertyInfo<P>(name, Interlocked.Increment(ref _next));
			var list = _byType.GetOrAdd(owner, _ => new List<IPropertyInfo>());
			lock (list)
				list.Add(property);
			return property;
		}

		internal static string NameOf<T>(Expression<Func<T, object>> expression)
		{
			var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
			return ((MemberExpression)body).Member.Name;
		}

		/// <summary>The properties registered by a type and its bases.</summary>
		internal static List<IPropertyInfo> For(Type type)
		{
			var result = new List<IPropertyInfo>();
			for (var t = type; t != null; t = t.BaseType)
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				if (_byType.TryGetValue(t, out var list))
					lock (list)
						result.AddRange(list);
			}
			return result;
		}
	}

	/// <summary>Holds the values of registered properties.</summary>
	public abstract class ManagedObjectBase
	{
		internal readonly Dictionary<IPropertyInfo, object> Fields = new();

		internal object ReadValue(IPropertyInfo property) =>
			Fields.TryGetValue(property, out var value) && value != null ? value : property.DefaultValue;

		internal virtual void Store(IPropertyInfo property, object value) => Fields[property] = value;

		internal void StoreConverted(IPropertyInfo property, object value)
		{
			var type = Nullable.GetUnderlyingType(property.Type) ?? property.Type;
			if (value != null && !type.IsInstanceOfType(value))
				value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
			Store(property, value);
		}

		protected P ReadProperty<P>(PropertyInfo<P> property) => (P)ReadValue(property);

		/// <summary>
		/// GetProperty here is the same plain read as ReadProperty. CSLA's GetProperty first checks
		/// read authorization for the property and returns the default value when the user may not
		/// read it.
		/// </summary>
		protected P GetProperty<P>(PropertyInfo<P> property) => (P)ReadValue(property);

		protected void LoadProperty<P>(PropertyInfo<P> property, P value) => Store(property, value);

		protected void LoadProperty(IPropertyInfo property, object value) => StoreConverted(property, value);
	}
}
