// Part of the SQL Server Compact 4.0 stand-in (System.Data.SqlServerCe), which no registry serves.
// SQLite gives each value its own storage type (integers as Int64, expressions untyped, TimeSpan as
// ticks); for the commands that Entity Framework makes, this reader hands each column on as the
// type the command tree asks for, as Compact itself would.
using System.Collections;
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlServerCe
{
    internal sealed class SqlCeDataReader : DbDataReader
    {
        private readonly DbDataReader _inner;
        private readonly Type[] _types;

        public SqlCeDataReader(DbDataReader inner, Type[] types)
        {
            _inner = inner;
            _types = types;
        }

        public override object GetValue(int ordinal)
        {
            object value = _inner.GetValue(ordinal);
            // A column past the end of the types array, or one whose type is null, keeps the value
            // SQLite stores, so an int column comes back as Int64 here, where Compact itself gives
            // Int32.
            Type type = ordinal < _types.Length ? _types[ordinal] : null;
            if (value is DBNull || type == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(Guid))
            {
                // Guids are read from their text form, since the SQLite connection keeps them as
                // text; a value that is not Guid text makes the Guid constructor throw
                // FormatException.
                return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            if (type == typeof(TimeSpan))
            {
                // A TimeSpan is rebuilt from the ticks that SqlCeParameter.ToSqlite writes in its
                // place.
                return TimeSpan.FromTicks(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public override Type GetFieldType(int ordinal)
        {
            return ordinal < _types.Length && _types[ordinal] != null ? _types[ordinal] : _inner.GetFieldType(ordinal);
        }

        public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
        public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }
        public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
        public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }
        public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }
        public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }
        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
        public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }
        public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }
        public override long GetInt64(int ordinal) { return (long)GetValue(ordinal); }
        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
        public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int RecordsAffected { get { return _inner.RecordsAffected; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        public override int Depth { get { return _inner.Depth; } }
        public override bool NextResult() { return _inner.NextResult(); }
        public override bool Read() { return _inner.Read(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override void Close()
        {
            _inner.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
