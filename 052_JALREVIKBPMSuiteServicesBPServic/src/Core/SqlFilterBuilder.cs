using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data
{
    /// <summary> Names shared by the SqlClient providers. </summary>
    public static class SqlUtil
    {
        /// <summary> Placeholder of the temporary page-index table in paged text queries. </summary>
        public const string PAGE_INDEX = "#PageIndex";
    }
}

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
    /// <summary> A filter whose values travel as command parameters. </summary>
    public interface IFilterParameterCollection
    {
        SqlFilterParameterCollection GetParameters();
    }

    /// <summary> One filter value: parameter name, database type and value. </summary>
    [Serializable]
    public class SqlFilterParameter
    {
        public SqlFilterParameter(string name, DbType dbType, Type systemType, object value, bool keepAsText)
        {
            Name = name;
            DbType = keepAsText ? DbType.String : dbType;
            SystemType = keepAsText ? typeof(string) : systemType;
            Value = value;
        }

        public string Name { get; private set; }
        public DbType DbType { get; private set; }
        public Type SystemType { get; private set; }
        public object Value { get; private set; }

        /// <summary> The value converted to the column's type (DBNull for null). </summary>
        public object GetValue()
        {
            if (Value == null)
                return DBNull.Value;
            return EntityUtil.ChangeType(Value, SystemType ?? typeof(string));
        }
    }

    /// <summary> The parameters of a filter and the filter text that names them. </summary>
    [Serializable]
    public class SqlFilterParameterCollection : List<SqlFilterParameter>
    {
        public string FilterExpression { get; set; }
    }

    /// <summary>
    /// Builds the WHERE text of a filter on the columns of an entity, values written in the text:
    /// equality, LIKE when the value holds a wildcard (* or %), IS NULL for null; terms joined by
    /// AND (default) or OR.
    /// </summary>
    public class SqlFilterBuilder<EntityColumn> where EntityColumn : struct
    {
        private readonly StringBuilder _sb = new StringBuilder();
        private readonly bool _ignoreCase;
        private readonly bool _useAnd;

        public SqlFilterBuilder() : this(false, true) { }
        public SqlFilterBuilder(bool ignoreCase) : this(ignoreCase, true) { }
        public SqlFilterBuilder(bool ignoreCase, bool useAnd)
        {
            _ignoreCase = ignoreCase;
            _useAnd = useAnd;
        }

        public bool IgnoreCase { get { return _ignoreCase; } }

        /// <summary> " AND " or " OR ". </summary>
        public string Junction { get { return _useAnd ? " AND " : " OR "; } }

        /// <summary> Adds a term on the column for the value. </summary>
        public virtual SqlFilterBuilder<EntityColumn> Append(EntityColumn column, string value)
        {
            string col = ColumnName(column);
            string term;
            if (value == null)
                term = col + " IS NULL";
            else
            {
                bool like = IsLike(value);
                string text = Value(like ? ToLike(value) : value);
                term = _ignoreCase
                    ? string.Format("UPPER({0}) {1} UPPER({2})", col, like ? "LIKE" : "=", text)
                    : string.Format("{0} {1} {2}", col, like ? "LIKE" : "=", text);
            }
            AppendTerm(term);
            return this;
        }

        /// <summary> The filter text. </summary>
        public override string ToString()
        {
            return _sb.ToString();
        }

        protected void AppendTerm(string term)
        {
            if (_sb.Length > 0)
                _sb.Append(Junction);
            _sb.Append(term);
        }

        /// <summary> A string literal, quotes doubled. </summary>
        protected virtual string Value(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        protected static bool IsLike(string value)
        {
            return value.IndexOf('*') >= 0 || value.IndexOf('%') >= 0;
        }

        protected static string ToLike(string value)
        {
            return value.Replace('*', '%');
        }

        /// <summary> The database column of the enum member (its EnumTextValue). </summary>
        protected static string ColumnName(EntityColumn column)
        {
            return EntityHelper.GetEnumTextValue((Enum)(object)column);
        }
    }

    /// <summary>
    /// The same filter with the values as parameters (@Param0, @Param1, ...) converted to the
    /// column's type, for the providers' Find(IFilterParameterCollection).
    /// </summary>
    public class ParameterizedSqlFilterBuilder<EntityColumn> : SqlFilterBuilder<EntityColumn>, IFilterParameterCollection where EntityColumn : struct
    {
        private readonly SqlFilterParameterCollection _parameters = new SqlFilterParameterCollection();

        public ParameterizedSqlFilterBuilder() : base() { }
        public ParameterizedSqlFilterBuilder(bool ignoreCase) : base(ignoreCase) { }
        public ParameterizedSqlFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }

        public override SqlFilterBuilder<EntityColumn> Append(EntityColumn column, string value)
        {
            string col = ColumnName(column);
            if (value == null)
            {
                AppendTerm(col + " IS NULL");
                return this;
            }
            bool like = IsLike(value);
            string name = "@Param" + _parameters.Count;
            ColumnEnumAttribute attr = EntityHelper.GetAttribute<ColumnEnumAttribute>((Enum)(object)column);
            _parameters.Add(new SqlFilterParameter(name,
                attr != null ? attr.DbType : DbType.String, attr != null ? attr.SystemType : typeof(string),
                like ? ToLike(value) : value, like));
            AppendTerm(IgnoreCase
                ? string.Format("UPPER({0}) {1} UPPER({2})", col, like ? "LIKE" : "=", name)
                : string.Format("{0} {1} {2}", col, like ? "LIKE" : "=", name));
            return this;
        }

        /// <summary> The parameters with the filter text. </summary>
        public SqlFilterParameterCollection GetParameters()
        {
            _parameters.FilterExpression = ToString();
            return _parameters;
        }
    }
}
