// Stand-in for SqlCeParameter and SqlCeParameterCollection of SQL Server Compact 4.0
// (System.Data.SqlServerCe), which no registry serves. A parameter named with or without '@' binds to
// @name in the command text.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter : DbParameter
    {
        private DbType? _dbType;
        private string _parameterName = "";
        private string _sourceColumn = "";

        public SqlCeParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public SqlCeParameter(string parameterName, object value)
            : this()
        {
            ParameterName = parameterName;
            Value = value;
        }

        /// <summary>The type set, or else the one the value's type implies.</summary>
        public override DbType DbType
        {
            get { return _dbType ?? TypeOf(Value); }
            set { _dbType = value; }
        }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value ?? ""; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return _sourceColumn; }
            set { _sourceColumn = value ?? ""; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            _dbType = null;
        }

        /// <summary>The name without its prefix, as used to compare names.</summary>
        internal static string BareName(string name)
        {
            // Only one leading '@', ':' or '$' is dropped, so "@id", ":id", "$id" and "id" all
            // compare equal, while "@@id" keeps one '@'.
            return name.Length > 0 && (name[0] == '@' || name[0] == ':' || name[0] == '$') ? name.Substring(1) : name;
        }

        /// <summary>
        /// The same parameter for SQLite, named @name. Its type is handed on only when it was set;
        /// otherwise SQLite binds by the value's own type (Guid and DateTime as text).
        /// </summary>
        internal SqliteParameter ToSqlite()
        {
            SqliteParameter parameter = new SqliteParameter();
            // An empty name stays empty; any other name becomes '@' plus its bare name, so ":id"
            // binds as "@id".
            parameter.ParameterName = _parameterName.Length == 0 ? "" : "@" + BareName(_parameterName);
            if (_dbType.HasValue)
            {
                // An explicit DateTime2 is handed on as DateTime, and other explicit types pass
                // unchanged. An unset type is not copied at all, so the inferred type from the
                // DbType getter plays no part in binding.
                parameter.DbType = _dbType.Value == DbType.DateTime2 ? DbType.DateTime : _dbType.Value;
            }
            parameter.Value = Value ?? DBNull.Value;
            if (Value is TimeSpan)
            {
                // SQLite has no time type: a TimeSpan is kept as its ticks.
                parameter.DbType = DbType.Int64;
                parameter.Value = ((TimeSpan)Value).Ticks;
            }
            return parameter;
        }

        private static DbType TypeOf(object value)
        {
            // A parameter with no value and no type set therefore reports DbType.String.
            if (value == null || value is DBNull)
            {
                return DbType.String;
            }
            if (value is Guid)
            {
                return DbType.Guid;
            }
            if (value is byte[])
            {
                return DbType.Binary;
            }
            if (value is DateTimeOffset)
            {
                return DbType.DateTimeOffset;
            }
            if (value is TimeSpan)
            {
                return DbType.Time;
            }
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.SByte: return DbType.SByte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.UInt16: return DbType.UInt16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.UInt32: return DbType.UInt32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.UInt64: return DbType.UInt64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.String:
                case TypeCode.Char: return DbType.String;
                default: return DbType.Object;
            }
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();

        internal SqlCeParameterCollection()
        {
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)_items).SyncRoot; }
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public SqlCeParameter Add(SqlCeParameter value)
        {
            _items.Add(Own(value));
            return value;
        }

        public override int Add(object value)
        {
            _items.Add(Own(value));
            return _items.Count - 1;
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            SqlCeParameter parameter = value as SqlCeParameter;
            return parameter == null ? -1 : _items.IndexOf(parameter);
        }

        /// <summary>Finds a name with or without its '@', ignoring case.</summary>
        public override int IndexOf(string parameterName)
        {
            // The search is linear and returns the first match, so if two parameters' names differ
            // only by case or prefix, the later one is never found by name.
            string bare = SqlCeParameter.BareName(parameterName ?? "");
            for (int i = 0; i < _items.Count; i++)
            {
                if (string.Equals(SqlCeParameter.BareName(_items[i].ParameterName), bare, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, Own(value));
        }

        public override void Remove(object value)
        {
            if (!_items.Remove(Own(value)))
            {
                throw new ArgumentException("The parameter is not in this collection.");
            }
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            _items.RemoveAt(Find(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _items[Find(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = Own(value);
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _items[Find(parameterName)] = Own(value);
        }

        private int Find(string parameterName)
        {
            // Find is what throws IndexOutOfRangeException for an unknown name in the name
            // indexer, RemoveAt(string) and SetParameter(string); Contains(string) goes to IndexOf
            // directly and gives false instead.
            int index = IndexOf(parameterName);
            if (index < 0)
            {
                throw new IndexOutOfRangeException(string.Format("A parameter named '{0}' is not in this collection.", parameterName));
            }
            return index;
        }

        private static SqlCeParameter Own(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            SqlCeParameter parameter = value as SqlCeParameter;
            if (parameter == null)
            {
                throw new InvalidCastException("Only SqlCeParameter objects can be added.");
            }
            return parameter;
        }
    }
}
