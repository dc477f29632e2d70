/*
 * Reads the base tables of one SQL Server database, and then the columns of a chosen table, from
 * INFORMATION_SCHEMA into Table and Column objects. LoadTables fills Tables in name order with
 * empty column lists, and Table_FillColumns fills one table's Columns on request. Each call opens
 * and closes its own connection from the stored string, so nothing stays open between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Elrevio.Framework.DataBase.DataEntities;

namespace Elrevio.Framework.DataBase
{
    /// <summary>
    /// Reads the user tables of the database a connection string names, and their columns, from
    /// INFORMATION_SCHEMA (080 DeployBC.GenerarBackEnd).
    /// </summary>
    public class Metadata
    {
        private readonly string mszConnectionString;

        public Metadata(string pszConnectionString)
        {
            mszConnectionString = pszConnectionString;
            Tables = new List<Table>();
        }

        public List<Table> Tables { get; private set; }

        public void LoadTables()
        {
            // Clearing first makes a repeated call replace the list rather than append a second
            // copy of every table.
            Tables.Clear();
            using (SqlConnection cnn = new SqlConnection(mszConnectionString))
            using (SqlCommand cmd = new SqlCommand(
                "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME", cnn))
            {
                cnn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        Tables.Add(new Table(reader.GetString(0)));
                }
            }
        }

        public void Table_FillColumns(Table pTable)
        {
            // Clearing makes a second call for the same table refill its columns instead of
            // doubling them.
            pTable.Columns.Clear();
            using (SqlConnection cnn = new SqlConnection(mszConnectionString))
            using (SqlCommand cmd = new SqlCommand(
                "SELECT c.COLUMN_NAME, c.DATA_TYPE, c.IS_NULLABLE, COLUMNPROPERTY(OBJECT_ID(c.TABLE_SCHEMA + '.' + c.TABLE_NAME), c.COLUMN_NAME, 'IsIdentity'), " +
                "(SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_NAME = tc.CONSTRAINT_NAME AND k.TABLE_NAME = tc.TABLE_NAME " +
                "WHERE tc.CONSTRAINT_TYPE = 'PRIMARY KEY' AND tc.TABLE_NAME = c.TABLE_NAME AND k.COLUMN_NAME = c.COLUMN_NAME) " +
                "FROM INFORMATION_SCHEMA.COLUMNS c WHERE c.TABLE_NAME = @TableName ORDER BY c.ORDINAL_POSITION", cnn))
            {
                cmd.Parameters.AddWithValue("@TableName", pTable.Name);
                cnn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // IS_NULLABLE holds the text YES or NO. A NULL from COLUMNPROPERTY counts as
                    // not identity. The subquery counts the primary-key constraints that name the
                    // column, so any count above zero marks a key column; for example, each column
                    // of a two-column key gets 1.
                    while (reader.Read())
                        pTable.Columns.Add(new Column
                        {
                            Name = reader.GetString(0),
                            DataType = reader.GetString(1),
                            IsNullable = reader.GetString(2) == "YES",
                            IsIdentity = !reader.IsDBNull(3) && Convert.ToInt32(reader.GetValue(3)) == 1,
                            IsPrimaryKey = Convert.ToInt32(reader.GetValue(4)) > 0
                        });
                }
            }
        }
    }
}
