// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite: commands and their parameters.
// Stored procedures and text batches are T-SQL, run by TSql.
using System.Collections;
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : DbCommand
    {
        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new SqlConnection Connection { get; set; }
        public new SqlParameterCollection Parameters { get; } = new();
        protected override DbConnection DbConnection { get => Connection; set => Connection = (SqlConnection)value; }
        protected override DbParameterCollection DbParameterCollection => Parameters;
        protected override DbTransaction DbTransaction { get; set; }

        private TSql Run()
        {
            var run = new TSql((Connection ?? throw new InvalidOperationException("Connection property has not been initialized.")).Session);
            run.Execute(this);
            return run;
        }

        public override int ExecuteNonQuery() => Run().Affected;

        public override object ExecuteScalar()
        {
            var sets = Run().Sets;
            return sets.Count > 0 && sets[0].Rows.Count > 0 ? sets[0].Rows[0][0] : null;
        }

        /// <summary>
        /// Every result set is built in full before the reader is returned. SqlClient streams rows
        /// from the server as they are read.
        /// </summary>
        public new SqlDataReader ExecuteReader() => new(Run().Sets);

        /// <summary>
        /// The command runs to completion on the calling thread and an already finished task is
        /// returned. SqlClient reads asynchronously.
        /// </summary>
        public new async Task<SqlDataReader> ExecuteReaderAsync() => ExecuteReader();

        /// <summary>
        /// The CommandBehavior is ignored, so CloseConnection, for example, does not close the
        /// connection when the reader closes, as SqlClient does.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader();

        protected override DbParameter CreateDbParameter() => new SqlParameter();

        public override void Prepare() { }

        public override void Cancel() { }
    }

    public sealed class SqlParameter : DbParameter
    {
        private SqlDbType? _sqlDbType;

        public SqlParameter() { }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size = 0)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
            Size = size;
        }

        public override string ParameterName { get; set; } = "";
        public override object Value { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        /// <summary>
        /// DbType is stored apart from SqlDbType, so setting one does not change the other. In
        /// SqlClient's SqlParameter the two are kept in step.
        /// </summary>
        public override DbType DbType { get; set; }
        public override int Size { get; set; }
        public override bool IsNullable { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public string TypeName { get; set; } = "";

        public SqlDbType SqlDbType
        {
            // Only the listed types are inferred. Any other value, such as float, TimeSpan or
            // DateTimeOffset, reads as NVarChar, where SqlClient infers Real, Time or
            // DateTimeOffset.
            get => _sqlDbType ?? (Value is Enum ? Enum.GetUnderlyingType(Value.GetType()) : Value?.GetType()) switch
            {
                var t when t == typeof(DataTable) => SqlDbType.Structured,
                var t when t == typeof(int) => SqlDbType.Int,
                var t when t == typeof(short) => SqlDbType.SmallInt,
                var t when t == typeof(byte) => SqlDbType.TinyInt,
                var t when t == typeof(long) => SqlDbType.BigInt,
                var t when t == typeof(bool) => SqlDbType.Bit,
                var t when t == typeof(DateTime) => SqlDbType.DateTime,
                var t when t == typeof(Guid) => SqlDbType.UniqueIdentifier,
                var t when t == typeof(byte[]) => SqlDbType.VarBinary,
                var t when t == typeof(decimal) => SqlDbType.Decimal,
                var t when t == typeof(double) => SqlDbType.Float,
                _ => SqlDbType.NVarChar
            };
            set => _sqlDbType = value;
        }

        public override void ResetDbType() => _sqlDbType = null;
    }

    public sealed class SqlParameterCollection : DbParameterCollection
    {
        private readonly List<SqlParameter> _items = new();

        public SqlParameter Add(SqlParameter value)
        {
            _items.Add(value);
            return value;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType) => Add(new SqlParameter(parameterName, sqlDbType));

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size) => Add(new SqlParameter(parameterName, sqlDbType, size));

        public SqlParameter AddWithValue(string parameterName, object value) => Add(new SqlParameter(parameterName, value));

        public new SqlParameter this[int index] { get => _items[index]; set => _items[index] = value; }
        public new SqlParameter this[string parameterName] { get => _items[Find(parameterName)]; set => _items[Find(parameterName)] = value; }
        public override int Count => _items.Count;
        public override object SyncRoot => _items;

        public override int Add(object value)
        {
            _items.Add((SqlParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values) => _items.AddRange(values.Cast<SqlParameter>());
        public override void Clear() => _items.Clear();
        public override bool Contains(object value) => _items.Contains(value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _items.GetEnumerator();
        public override int IndexOf(object value) => _items.IndexOf((SqlParameter)value);
        public override int IndexOf(string parameterName) => _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => _items.Insert(index, (SqlParameter)value);
        public override void Remove(object value) => _items.Remove((SqlParameter)value);
        public override void RemoveAt(int index) => _items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => _items.RemoveAt(Find(parameterName));
        protected override DbParameter GetParameter(int index) => _items[index];
        protected override DbParameter GetParameter(string parameterName) => this[parameterName];
        protected override void SetParameter(int index, DbParameter value) => _items[index] = (SqlParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => _items[Find(parameterName)] = (SqlParameter)value;

        private int Find(string parameterName)
        {
            var index = IndexOf(parameterName);
            return index >= 0 ? index : throw new IndexOutOfRangeException($"An SqlParameter with ParameterName '{parameterName}' is not contained by this SqlParameterCollection.");
        }
    }
}
