using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// Makes the commands of the SqlClient providers: the stored procedure of the name, and for the
	/// Find_Dynamic names a text query on the procedure's table with the filter's text and paging.
	/// </summary>
	public static class StoredProcedureProvider
	{
		/// <summary>
		/// The command of the procedure. The embedded text queries that useStoredProcedure=false
		/// would select were not shipped, so the procedure is called either way.
		/// </summary>
		public static DbCommand GetCommandWrapper(Database database, string commandName, bool useStoredProcedure)
		{
			return database.GetStoredProcCommand(commandName);
		}

		/// <summary>
		/// SELECT of the table named by "dbo.USP_&lt;Table&gt;_Find_Dynamic" with the filter of
		/// <paramref name="parameters"/> (its values are added by the caller), ordered by
		/// <paramref name="orderBy"/>, page <paramref name="start"/> of <paramref name="pageLength"/> rows;
		/// a second result set holds the number of matching rows.
		/// </summary>
		public static DbCommand GetCommandWrapper(Database database, string commandName, Type columnEnum, SqlFilterParameterCollection parameters, string orderBy, int start, int pageLength)
		{
			string table = TableOf(commandName);
			string where = parameters == null || string.IsNullOrEmpty(parameters.FilterExpression)
				? string.Empty : " WHERE " + parameters.FilterExpression;
			StringBuilder sql = new StringBuilder("SELECT * FROM ").Append(table).Append(where);
			bool paged = start > 0 || pageLength < int.MaxValue;
			if (!string.IsNullOrEmpty(orderBy) || paged)
				sql.Append(" ORDER BY ").Append(string.IsNullOrEmpty(orderBy) ? KeyColumn(columnEnum) : orderBy);
			if (paged)
				sql.Append(" OFFSET ").Append((long)start * pageLength).Append(" ROWS FETCH NEXT ").Append(pageLength).Append(" ROWS ONLY");
			sql.Append("; SELECT COUNT(*) FROM ").Append(table).Append(where);
			return database.GetSqlStringCommand(sql.ToString());
		}

		/// <summary> "dbo.USP_BPE_InsState_Find_Dynamic" gives "BPE_InsState". </summary>
		internal static string TableOf(string commandName)
		{
			string name = commandName;
			int dot = name.LastIndexOf('.');
			if (dot >= 0)
				name = name.Substring(dot + 1);
			if (name.StartsWith("USP_", StringComparison.OrdinalIgnoreCase))
				name = name.Substring(4);
			int suffix = name.LastIndexOf("_Find_Dynamic", StringComparison.OrdinalIgnoreCase);
			if (suffix > 0)
				name = name.Substring(0, suffix);
			return name;
		}

		/// <summary> The first primary-key column of the column enum, else its first column. </summary>
		private static string KeyColumn(Type columnEnum)
		{
			string first = null;
			foreach (Enum value in Enum.GetValues(columnEnum))
			{
				ColumnEnumAttribute a = EntityHelper.GetAttribute<ColumnEnumAttribute>(value);
				string name = a != null ? a.Name : value.ToString();
				if (first == null)
					first = name;
				if (a != null && a.IsPrimaryKey)
					return name;
			}
			return first;
		}
	}
}
