// Stands in for CSLA .NET's local data portal (Csla.DataPortal, Csla.ApplicationContext and the
// data-portal attributes): it calls the attributed methods of the objects themselves, in-process.
using System.Reflection;
using System.Security.Principal;
using System.Transactions;
using Csla.Core;
using Csla.Rules;
using Csla.Security;
using Csla.Threading;
using Microsoft.Extensions.DependencyInjection;

namespace Csla
{
	[AttributeUsage(AttributeTargets.Method)] public sealed class CreateAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class FetchAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class InsertAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class UpdateAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class DeleteAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ExecuteAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class CreateChildAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class FetchChildAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class InsertChildAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class UpdateChildAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class DeleteSelfChildAttribute : Attribute { }
	/// <summary>Every call runs in-process, so this changes nothing.</summary>
	[AttributeUsage(AttributeTargets.Method)] public sealed class RunLocalAttribute : Attribute { }
	/// <summary>The parameter is resolved from the program's services.</summary>
	[AttributeUsage(AttributeTargets.Parameter)] public sealed class InjectAttribute : Attribute { }

	public enum TransactionalTypes
	{
		TransactionScope
	}

	public enum TransactionIsolationLevel
	{
		ReadCommitted = IsolationLevel.ReadCommitted
	}

	/// <summary>The method runs inside a TransactionScope, completed when it succeeds.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class TransactionalAttribute : Attribute
	{
		public TransactionalAttribute(TransactionalTypes transactionType, TransactionIsolationLevel isolationLevel,
			TransactionScopeAsyncFlowOption asyncFlowOption)
		{
			IsolationLevel = isolationLevel;
			AsyncFlowOption = asyncFlowOption;
		}

		public TransactionIsolationLevel IsolationLevel { get; }
		public TransactionScopeAsyncFlowOption AsyncFlowOption { get; }
	}

	public static class ApplicationContext
	{
		/// <summary>The signed-in user, whose roles object authorization checks.</summary>
		public static IPrincipal User { get; set; }

		/// <summary>The program's services, handed over once at start (Csla.Configuration.UseCsla).</summary>
		internal static IServiceProvider Services { get; set; }
	}

	public static class DataPortal
	{
		private static readonly AsyncLocal<IServiceProvider> _scope = new();
		private static readonly AsyncLocal<bool> _running = new();

		/// <summary>Whether a data-portal method is running in this flow.</summary>
		internal static bool IsRunning => _running.Value;

		/// <summary>Calls made from here on, in this flow, are root calls (an async rule may outlive the call that started it).</summary>
		internal static void Leave()
		{
			_scope.Value = null;
			_running.Value = false;
		}

		public static async Task<T> CreateAsync<T>(params object[] criteria)
		{
			Authorize(typeof(T), AuthorizationActions.CreateObject);
			var target = New<T>();
			(target as Core.BusinessBase)?.MarkNew();
			await InvokeAsync(target, typeof(CreateAttribute), criteria, criteria.Length > 0, false);
			return target;
		}

		public static async Task<T> FetchAsync<T>(params object[] criteria)
		{
			Authorize(typeof(T), AuthorizationActions.GetObject);
			var target = New<T>();
			(target as Core.BusinessBase)?.MarkOld();
			await InvokeAsync(target, typeof(FetchAttribute), criteria, true, false);
			return target;
		}

		public static async Task DeleteAsync<T>(params object[] criteria)
		{
			Authorize(typeof(T), AuthorizationActions.DeleteObject);
			await InvokeAsync(New<T>(), typeof(DeleteAttribute), criteria, true, false);
		}

		public static async Task<T> ExecuteAsync<T>(T command)
		{
			Authorize(typeof(T), AuthorizationActions.EditObject);
			await InvokeAsync(command, typeof(ExecuteAttribute), [], true, false);
			return command;
		}

		public static T Create<T>(params object[] criteria) => SyncTask.Run(() => CreateAsync<T>(criteria));

		public static T Fetch<T>(params object[] criteria) => SyncTask.Run(() => FetchAsync<T>(criteria));

		public static T Execute<T>(T command) => SyncTask.Run(() => ExecuteAsync(command));

		/// <summary>Creates a child; without arguments, one with no [CreateChild] method is just constructed.</summary>
		public static async Task<T> CreateChildAsync<T>(params object[] parameters)
		{
			var child = New<T>();
			(child as Core.BusinessBase)?.MarkNew();
			await InvokeAsync(child, typeof(CreateChildAttribute), parameters, parameters.Length > 0, false);
			return child;
		}

		public static async Task<T> FetchChildAsync<T>(params object[] parameters)
		{
			var child = New<T>();
			(child as Core.BusinessBase)?.MarkOld();
			await InvokeAsync(child, typeof(FetchChildAttribute), parameters, true, false);
			return child;
		}

		public static T CreateChild<T>(params object[] parameters) => SyncTask.Run(() => CreateChildAsync<T>(parameters));

		public static T FetchChild<T>(params object[] parameters) => SyncTask.Run(() => FetchChildAsync<T>(parameters));

		/// <summary>Deletes, inserts or updates a child object or the items of a child list.</summary>
		public static void UpdateChild(object child, params object[] parameters) =>
			SyncTask.Run(() => ((IEditableChild)child).UpdateAsync(parameters));

		/// <summary>Saves a root object: insert when new, else update; then the whole graph is old and clean.</summary>
		internal static async Task UpdateAsync(Core.BusinessBase target)
		{
			Authorize(target.GetType(), target.IsNew ? AuthorizationActions.CreateObject : AuthorizationActions.EditObject);
			var operation = target.IsNew ? typeof(InsertAttribute) : typeof(UpdateAttribute);
			await InvokeAsync(target, operation, [], true, false);
			((IEditableChild)target).MarkGraphOld();
		}

		private static void Authorize(Type type, AuthorizationActions action)
		{
			if (!BusinessRules.HasPermission(action, type))
				throw new SecurityException($"User not authorized to {action} {type.Name}");
		}

		private static T New<T>() => (T)Activator.CreateInstance(typeof(T), true);

		/// <summary>
		/// Calls the target's method marked with the operation's attribute whose parameters, less the [Inject]
		/// ones, take the arguments; with <paramref name="anyArity"/>, one taking none of them will do.
		/// A root call gets a service scope of its own, which the calls made inside it share.
		/// </summary>
		internal static async Task InvokeAsync(object target, Type operation, object[] arguments, bool required, bool anyArity)
		{
			var method = Find(target.GetType(), operation, arguments, anyArity);
			if (method == null)
			{
				if (required)
					throw new MissingMethodException($"{target.GetType().Name} has no [{operation.Name}] method taking these arguments");
				return;
			}

			AsyncServiceScope? ownScope = null;
			if (_scope.Value == null && ApplicationContext.Services != null)
			{
				ownScope = ApplicationContext.Services.CreateAsyncScope();
				_scope.Value = ownScope.Value.ServiceProvider;
			}
			_running.Value = true;
			try
			{
				var next = 0;
				var values = method.GetParameters()
					.Select(p => p.IsDefined(typeof(InjectAttribute))
						? Services().GetRequiredService(p.ParameterType)
						: next < arguments.Length ? arguments[next++] : null)
					.ToArray();
				var transactional = method.GetCustomAttribute<TransactionalAttribute>();
				using var transaction = transactional == null
					? null
					: new TransactionScope(TransactionScopeOption.Required,
						new TransactionOptions { IsolationLevel = (IsolationLevel)transactional.IsolationLevel },
						transactional.AsyncFlowOption);
				if (method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null) is Task task)
					await task;
				transaction?.Complete();
			}
			finally
			{
				if (ownScope != null)
					await ownScope.Value.DisposeAsync();
			}
		}

		private static IServiceProvider Services() =>
			_scope.Value ?? throw new InvalidOperationException("The program's services have not been handed over (UseCsla)");

		private static MethodInfo Find(Type type, Type operation, object[] arguments, bool anyArity)
		{
			MethodInfo withoutArguments = null;
			for (var t = type; t != null; t = t.BaseType)
				foreach (var method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!method.IsDefined(operation, false))
						continue;
					var parameters = method.GetParameters().Where(p => !p.IsDefined(typeof(InjectAttribute))).ToList();
					if (parameters.Count == 0)
						withoutArguments ??= method;
					if (parameters.Count == arguments.Length && parameters.Zip(arguments).All(p => p.Second == null
						    ? !p.First.ParameterType.IsValueType || Nullable.GetUnderlyingType(p.First.ParameterType) != null
						    : p.First.ParameterType.IsInstanceOfType(p.Second)))
						return method;
				}
			return anyArity ? withoutArguments : null;
		}
	}
}
