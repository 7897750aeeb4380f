// Stands in for CSLA .NET's data helpers (Csla.Data.SafeDataReader, Csla.Data.ConnectionManager<C>).
using System.Collections.Concurrent;
using System.Data;
using System.Transactions;

namespace Csla.Data
{
	/// <summary>Reads columns by name; a null reads as the type's default ("" for strings).</summary>
	public class SafeDataReader : IDisposable
	{
		private readonly IDataReader _reader;

		public SafeDataReader(IDataReader reader) => _reader = reader;

		public bool Read() => _reader.Read();

		public string GetString(string name) => Get(name, _reader.GetString) ?? "";
		public int GetInt32(string name) => Get(name, _reader.GetInt32);
		public long GetInt64(string name) => Get(name, _reader.GetInt64);
		public short GetInt16(string name) => Get(name, _reader.GetInt16);
		public byte GetByte(string name) => Get(name, _reader.GetByte);
		public bool GetBoolean(string name) => Get(name, _reader.GetBoolean);
		public DateTime GetDateTime(string name) => Get(name, _reader.GetDateTime);
		public object GetValue(string name) => Get(name, _reader.GetValue);

		public void Dispose() => _reader.Dispose();

		private T Get<T>(string name, Func<int, T> read)
		{
			var ordinal = _reader.GetOrdinal(name);
			return _reader.IsDBNull(ordinal) ? default : read(ordinal);
		}
	}

	/// <summary>
	/// An open connection for a connection string. Inside a transaction, every manager for the same string
	/// shares one connection, closed when the transaction ends; outside one, each has its own.
	/// </summary>
	public class ConnectionManager<C> : IDisposable where C : IDbConnection, new()
	{
		private static readonly ConcurrentDictionary<string, ConnectionManager<C>> _shared = new();
		private readonly bool _isShared;

		private ConnectionManager(string connectionString, bool isShared)
		{
			Connection = new C { ConnectionString = connectionString };
			Connection.Open();
			_isShared = isShared;
		}

		public C Connection { get; }

		public static ConnectionManager<C> GetManager(string connectionString, bool isDatabaseName)
		{
			var transaction = Transaction.Current;
			if (transaction == null)
				return new ConnectionManager<C>(connectionString, false);

			var key = transaction.TransactionInformation.LocalIdentifier + "\n" + connectionString;
			return _shared.GetOrAdd(key, _ =>
			{
				var manager = new ConnectionManager<C>(connectionString, true);
				transaction.TransactionCompleted += (_, _) =>
				{
					_shared.TryRemove(key, out ConnectionManager<C> _);
					manager.Connection.Dispose();
				};
				return manager;
			});
		}

		public void Dispose()
		{
			if (!_isShared)
				Connection.Dispose();
		}
	}
}
