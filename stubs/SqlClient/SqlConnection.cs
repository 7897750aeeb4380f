// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite: the connection, its connection
// string and its errors. Data Source + Initial Catalog name a SQLite file <folder>/<server>/<catalog>.db,
// the folder being env CALNEDOR_SQL_DATA (default: CalneDor/SqlData in the local application-data folder).
// Catalog master (or none) is an empty in-memory database that accepts CREATE DATABASE.
// SERVERPROPERTY('ProductMajorVersion') answers 16 (SQL Server 2022).
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Transactions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private string _connectionString = "";
        private Session _session;

        public SqlConnection() { }

        public SqlConnection(string connectionString) => ConnectionString = connectionString;

        public override string ConnectionString { get => _connectionString; set => _connectionString = value ?? ""; }
        public override string Database => new SqlConnectionStringBuilder(_connectionString).InitialCatalog;
        public override string DataSource => new SqlConnectionStringBuilder(_connectionString).DataSource;
        public override string ServerVersion => Session.MajorVersion + ".00.1000";
        public override ConnectionState State => _session == null ? ConnectionState.Closed : ConnectionState.Open;

        internal Session Session => _session ?? throw new InvalidOperationException("The connection is not open.");

        public override void Open()
        {
            if (_session != null) throw new InvalidOperationException("The connection was not closed.");
            _session = Session.Open(_connectionString);
        }

        public override void Close()
        {
            _session?.Release();
            _session = null;
        }

        public new SqlCommand CreateCommand() => new SqlCommand { Connection = this };

        protected override DbCommand CreateDbCommand() => CreateCommand();

        /// <summary>
        /// Switching database throws SqlException here. SqlClient's ChangeDatabase moves the open
        /// connection to the named database.
        /// </summary>
        public override void ChangeDatabase(string databaseName) => throw SqlException.Unsupported("ChangeDatabase");

        /// <summary>
        /// Local transactions are refused with SqlException, so only an ambient TransactionScope
        /// gives a transaction here. SqlClient's BeginTransaction starts one on the connection.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw SqlException.Unsupported("BeginTransaction (use TransactionScope)");

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlConnectionStringBuilder() { }

        public SqlConnectionStringBuilder(string connectionString) => ConnectionString = connectionString;

        /// <summary>
        /// Synonyms are only looked through when reading. A string that uses Server keeps that key,
        /// and setting DataSource then adds Data Source beside it. Unknown keywords are kept rather
        /// than rejected. The real builder stores each synonym under its one canonical keyword and
        /// throws on keywords it does not support.
        /// </summary>
        public string DataSource { get => Get("Data Source", "Server", "Address", "Addr"); set => this["Data Source"] = value; }
        public string InitialCatalog { get => Get("Initial Catalog", "Database"); set => this["Initial Catalog"] = value; }
        public bool IntegratedSecurity { get => Get("Integrated Security", "Trusted_Connection").ToLowerInvariant() is "true" or "sspi" or "yes"; set => this["Integrated Security"] = value; }
        public string UserID { get => Get("User ID", "UID", "User"); set => this["User ID"] = value; }
        public string Password { get => Get("Password", "PWD"); set => this["Password"] = value; }
        public bool MultipleActiveResultSets { get => Get("MultipleActiveResultSets").ToLowerInvariant() is "true" or "yes"; set => this["MultipleActiveResultSets"] = value; }

        private string Get(params string[] keys)
        {
            foreach (var key in keys)
                if (TryGetValue(key, out var value)) return Convert.ToString(value) ?? "";
            return "";
        }
    }

    public sealed class SqlException : DbException
    {
        internal SqlException(int number, string message, Exception inner = null) : base(message, inner) => Number = number;

        public int Number { get; }

        // Errors a T-SQL CATCH block does not see: compile-time ones, and what the stand-in cannot run.
        internal bool Catchable => Number is not (0 or 102 or 105 or 137 or 195 or 207 or 208 or 2812);

        internal static SqlException Unsupported(string what) => new(0, "not supported by the stand-in: " + what);

        internal static SqlException From(SqliteException e) => new(e.SqliteExtendedErrorCode switch
        {
            1555 or 2067 => 2627,
            787 or 275 => 547,
            1299 => 515,
            5 or 6 or 517 => 1205,
            _ when e.Message.Contains("no such table") => 208,
            _ when e.Message.Contains("no such column") => 207,
            _ when e.Message.Contains("no such function") => 195,
            _ when e.Message.Contains("syntax error") => 102,
            _ when e.Message.Contains("already exists") => 2714,
            _ => 50000
        }, e.Message, e);
    }

    // One SQLite connection; connections opened in the same ambient transaction to the same file share it.
    internal sealed class Session : ISinglePhaseNotification
    {
        internal const string MajorVersion = "16";
        private static readonly Dictionary<string, Session> Enlisted = new();
        internal SqliteConnection Db;
        internal SqliteTransaction Tx;
        internal string Server, Catalog;
        private string _key;
        private int _users;

        internal static string PathOf(string server, string catalog)
        {
            var root = Environment.GetEnvironmentVariable("CALNEDOR_SQL_DATA");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CalneDor", "SqlData");
            return Path.Combine(root, Clean(server == "" ? "local" : server), Clean(catalog) + ".db");
        }

        private static string Clean(string name) => Regex.Replace(name.ToLowerInvariant(), "[^a-z0-9_-]", "_");

        private static SqliteConnection Connect(string path, SqliteOpenMode mode)
        {
            var db = new SqliteConnection(new SqliteConnectionStringBuilder
            {
                DataSource = path, Mode = mode, ForeignKeys = true, Pooling = false, DefaultTimeout = 30
            }.ToString());
            db.Open();
            using var cmd = db.CreateCommand();
            cmd.CommandText = "CREATE TABLE IF NOT EXISTS __Objects (Kind TEXT NOT NULL, Name TEXT NOT NULL COLLATE NOCASE, Definition TEXT, PRIMARY KEY (Kind, Name))";
            cmd.ExecuteNonQuery();
            return db;
        }

        internal static void Create(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var db = Connect(path, SqliteOpenMode.ReadWriteCreate);
            using var cmd = db.CreateCommand();
            cmd.CommandText = "PRAGMA journal_mode=WAL";
            cmd.ExecuteNonQuery();
        }

        internal static Session Open(string connectionString)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            var catalog = builder.InitialCatalog;
            var master = catalog == "" || catalog.Equals("master", StringComparison.OrdinalIgnoreCase);
            var path = master ? ":memory:" : PathOf(builder.DataSource, catalog);
            if (!master && !File.Exists(path))
                throw new SqlException(4060, $"Cannot open database \"{catalog}\" requested by the login. The login failed.");
            var transaction = Transaction.Current;
            // Connections opened in one ambient transaction to the same file share one SQLite
            // connection and transaction. In SqlClient each opened connection is its own server
            // connection enlisted in the transaction.
            var key = master || transaction == null ? null : transaction.TransactionInformation.LocalIdentifier + "|" + path;
            lock (Enlisted)
                if (key != null && Enlisted.TryGetValue(key, out var shared))
                {
                    shared._users++;
                    return shared;
                }
            // Outside the lock: BEGIN IMMEDIATE waits while another transaction writes to the file.
            var session = new Session { Server = builder.DataSource, Catalog = master ? "master" : catalog, _users = 1 };
            try
            {
                session.Db = Connect(path, master ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite);
                if (key == null) return session;
                // The whole file is held by this transaction from its start. SQL Server would let
                // transactions that touch different data run side by side.
                session.Tx = session.Db.BeginTransaction(deferred: false);
            }
            catch (SqliteException e)
            {
                session.Db?.Dispose();
                throw SqlException.From(e);
            }
            session._key = key;
            lock (Enlisted) Enlisted[key] = session;
            transaction.EnlistVolatile(session, EnlistmentOptions.None);
            return session;
        }

        internal void Release()
        {
            lock (Enlisted)
                if (--_users == 0 && Tx == null) Db.Dispose();
        }

        private void End(bool commit)
        {
            if (Tx == null) return;
            lock (Enlisted) Enlisted.Remove(_key);
            try
            {
                if (commit) Tx.Commit(); else Tx.Rollback();
            }
            finally
            {
                lock (Enlisted)
                {
                    Tx.Dispose();
                    Tx = null;
                    if (_users == 0) Db.Dispose();
                }
            }
        }

        public void SinglePhaseCommit(SinglePhaseEnlistment enlistment)
        {
            try
            {
                End(true);
                enlistment.Committed();
            }
            catch (Exception e)
            {
                enlistment.Aborted(e);
            }
        }

        public void Prepare(PreparingEnlistment enlistment) => enlistment.Prepared();

        public void Commit(Enlistment enlistment)
        {
            End(true);
            enlistment.Done();
        }

        public void Rollback(Enlistment enlistment)
        {
            End(false);
            enlistment.Done();
        }

        public void InDoubt(Enlistment enlistment) => Rollback(enlistment);
    }
}
