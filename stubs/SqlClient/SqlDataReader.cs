// Stands in for SQL Server's client (System.Data.SqlClient) over SQLite: a reader over the result sets
// a command produced (read in full when it ran), with values of the .NET types the T-SQL types imply.
using System.Collections;
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlDataReader : DbDataReader
    {
        private readonly List<ResultSet> _sets;
        private int _set, _row = -1;
        private bool _closed;

        internal SqlDataReader(List<ResultSet> sets) => _sets = sets;

        private ResultSet Set => _set < _sets.Count ? _sets[_set] : ResultSet.Empty;
        private object[] Row => _row >= 0 && _row < Set.Rows.Count ? Set.Rows[_row] : throw new InvalidOperationException("Invalid attempt to read when no data is present.");

        public override int FieldCount => Set.Names.Length;
        public override bool HasRows => Set.Rows.Count > 0;
        public override bool IsClosed => _closed;
        /// <summary>
        /// Always -1 here; SqlClient reports the rows changed by the batch's INSERT, UPDATE and
        /// DELETE statements.
        /// </summary>
        public override int RecordsAffected => -1;
        public override int Depth => 0;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read() => (_row = Math.Min(_row + 1, Set.Rows.Count)) < Set.Rows.Count;

        public override bool NextResult()
        {
            _row = -1;
            return ++_set < _sets.Count;
        }

        /// <summary>
        /// Close only sets the flag: Read, NextResult and the getters still work afterwards,
        /// whereas SqlClient throws InvalidOperationException on a closed reader.
        /// </summary>
        public override void Close() => _closed = true;

        public override string GetName(int ordinal) => Set.Names[ordinal];

        public override int GetOrdinal(string name)
        {
            var index = Array.IndexOf(Set.Names, name);
            if (index < 0) index = Array.FindIndex(Set.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return index >= 0 ? index : throw new IndexOutOfRangeException(name);
        }

        /// <summary>
        /// From the first non-null value (object if none), not from column metadata as in
        /// SqlClient.
        /// </summary>
        public override Type GetFieldType(int ordinal) => Set.Rows.Select(r => r[ordinal]).FirstOrDefault(v => v is not DBNull)?.GetType() ?? typeof(object);
        public override string GetDataTypeName(int ordinal) => Set.Types[ordinal] ?? GetFieldType(ordinal).Name;
        public override object GetValue(int ordinal) => Row[ordinal];
        public override bool IsDBNull(int ordinal) => Row[ordinal] is DBNull;
        public override bool GetBoolean(int ordinal) => (bool)Row[ordinal];
        public override byte GetByte(int ordinal) => (byte)Row[ordinal];
        public override short GetInt16(int ordinal) => (short)Row[ordinal];
        public override int GetInt32(int ordinal) => (int)Row[ordinal];
        public override long GetInt64(int ordinal) => (long)Row[ordinal];
        public override decimal GetDecimal(int ordinal) => (decimal)Row[ordinal];
        public override double GetDouble(int ordinal) => (double)Row[ordinal];
        public override float GetFloat(int ordinal) => (float)Row[ordinal];
        public override string GetString(int ordinal) => (string)Row[ordinal];
        /// <summary>
        /// SqlClient's GetChar throws NotSupportedException; this returns the string's first
        /// character.
        /// </summary>
        public override char GetChar(int ordinal) => GetString(ordinal)[0];
        public override DateTime GetDateTime(int ordinal) => (DateTime)Row[ordinal];
        public override Guid GetGuid(int ordinal) => (Guid)Row[ordinal];
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);

        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            Array.Copy(Row, values, count);
            return count;
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) =>
            Copy((byte[])Row[ordinal], dataOffset, buffer, bufferOffset, length);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) =>
            Copy(GetString(ordinal).ToCharArray(), dataOffset, buffer, bufferOffset, length);

        private static long Copy<T>(T[] data, long offset, T[] buffer, int bufferOffset, int length)
        {
            if (buffer == null) return data.Length;
            var count = (int)Math.Max(0, Math.Min(length, data.Length - offset));
            Array.Copy(data, offset, buffer, bufferOffset, count);
            return count;
        }
    }

    internal sealed class ResultSet
    {
        internal static readonly ResultSet Empty = new() { Names = Array.Empty<string>(), Types = Array.Empty<string>() };
        internal string[] Names, Types;
        internal readonly List<object[]> Rows = new();
    }
}
