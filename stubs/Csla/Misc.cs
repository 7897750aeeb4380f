// Stands in for the smaller CSLA .NET types the project names: Csla.Core.SmartDate, Csla.Core.MobileList<T>,
// Csla.Security.SecurityException, the service hand-over (Csla.Configuration), Csla.Threading and the undo copy (Csla.Serialization).
using Microsoft.Extensions.DependencyInjection;

namespace Csla.Core
{
	/// <summary>A date where DateTime.MinValue stands for "no date", shown as "".</summary>
	public readonly struct SmartDate
	{
		public SmartDate(DateTime date) => Date = date;

		public DateTime Date { get; }
		public bool IsEmpty => Date == DateTime.MinValue;

		public override string ToString() => IsEmpty ? "" : Date.ToString();
	}

	public class MobileList<T> : List<T>
	{
		public MobileList()
		{
		}

		public MobileList(IEnumerable<T> items) : base(items)
		{
		}
	}
}

namespace Csla.Security
{
	/// <summary>Thrown when the user may not do a data-portal operation on a type.</summary>
	public class SecurityException : Exception
	{
		public SecurityException(string message) : base(message)
		{
		}
	}
}

namespace Csla.Configuration
{
	public static class CslaServiceProviderExtensions
	{
		/// <summary>Hands the program's services to the data portal, for [Inject] parameters.</summary>
		public static IServiceProvider UseCsla(this IServiceProvider services)
		{
			ApplicationContext.Services = services;
			return services;
		}
	}
}

namespace Csla.Threading
{
	/// <summary>
	/// Runs asynchronous work to completion for a synchronous caller. Under a synchronization context
	/// (Blazor's) the work runs on the thread pool, so that its continuations cannot wait for the blocked thread.
	/// </summary>
	public static class SyncTask
	{
		public static T Run<T>(Func<Task<T>> work) =>
			SynchronizationContext.Current == null ? work().GetAwaiter().GetResult() : Task.Run(work).GetAwaiter().GetResult();

		public static void Run(Func<Task> work) =>
			Run(async () =>
			{
				await work();
				return true;
			});
	}
}

namespace Csla.Serialization
{
	/// <summary>Puts back the copy of an object's state taken for n-level undo (BeginEdit).</summary>
	public delegate void Restore();
}
