// Stand-in for the schema discovery library of the Repository Factory guidance package
// (Microsoft.Practices.RepositoryFactory.SchemaDiscovery), which no package registry serves.
// It holds only what 080 EsquemaBC/DeployBC and 083 SingleService call: the tables and views of a
// SQL Server database with their columns, read from INFORMATION_SCHEMA over System.Data.SqlClient.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;

namespace Microsoft.Practices.RepositoryFactory.SchemaDiscovery
{
    public class DbSchemaDiscoverer
    {
        private readonly string connectionString;

        public DbSchemaDiscoverer(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public List<Table> DiscoverTables()
        {
            List<Table> tables = new List<Table>();
            foreach (string name in ReadNames("BASE TABLE"))
                tables.Add(FillColumns(new Table { Name = name }));
            return tables;
        }

        public List<View> DiscoverViews()
        {
            List<View> views = new List<View>();
            foreach (string name in ReadNames("VIEW"))
                views.Add((View)FillColumns(new View { Name = name }));
            return views;
        }

        private List<string> ReadNames(string tableType)
        {
            List<string> names = new List<string>();
            using (SqlConnection cnn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(
                "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = @TableType ORDER BY TABLE_NAME", cnn))
            {
                cmd.Parameters.AddWithValue("@TableType", tableType);
                cnn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                        names.Add(reader.GetString(0));
            }
            return names;
        }

        private Table FillColumns(Table table)
        {
            const string sql =
                "SELECT c.COLUMN_NAME, c.DATA_TYPE, c.IS_NULLABLE, " +
                "COLUMNPROPERTY(OBJECT_ID(c.TABLE_SCHEMA + '.' + c.TABLE_NAME), c.COLUMN_NAME, 'IsIdentity') AS IS_IDENTITY, " +
                "(SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc " +
                " JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_NAME = tc.CONSTRAINT_NAME AND k.TABLE_NAME = tc.TABLE_NAME " +
                " WHERE tc.CONSTRAINT_TYPE = 'PRIMARY KEY' AND tc.TABLE_NAME = c.TABLE_NAME AND k.COLUMN_NAME = c.COLUMN_NAME) AS IS_PK " +
                "FROM INFORMATION_SCHEMA.COLUMNS c WHERE c.TABLE_NAME = @TableName ORDER BY c.ORDINAL_POSITION";
            using (SqlConnection cnn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, cnn))
            {
                cmd.Parameters.AddWithValue("@TableName", table.Name);
                cnn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                        table.Columns.Add(new Column
                        {
                            Name = reader.GetString(0),
                            DbDataType = new DbDataType(reader.GetString(1)),
                            IsNullable = reader.GetString(2) == "YES",
                            IsIdentity = !reader.IsDBNull(3) && Convert.ToInt32(reader.GetValue(3)) == 1,
                            IsPrimaryKey = Convert.ToInt32(reader.GetValue(4)) > 0
                        });
            }
            return table;
        }
    }
}

namespace Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base
{
    public class Table
    {
        public Table()
        {
            Columns = new List<Column>();
        }

        public string Name { get; set; }
        public List<Column> Columns { get; private set; }
    }

    public class View : Table
    {
    }

    public class Column
    {
        public string Name { get; set; }
        public DbDataType DbDataType { get; set; }
        public bool IsNullable { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsPrimaryKey { get; set; }
    }

    /// <summary>The provider's type of a column, from its SQL Server type name.</summary>
    public class DbDataType
    {
        public DbDataType(string sqlTypeName)
        {
            DatabaseType type;
            if (sqlTypeName == "numeric")
                type = DatabaseType.Decimal;
            else if (sqlTypeName == "rowversion")
                type = DatabaseType.Timestamp;
            else if (!Enum.TryParse(sqlTypeName, true, out type))
                type = DatabaseType.Unknown;
            ProviderType = type;
        }

        public DatabaseType ProviderType { get; private set; }
    }

    public enum DatabaseType
    {
        Unknown,
        BigInt, Binary, Bit, Char, DateTime, Decimal, Float, Image, Int, Money, NChar, NText, Number,
        NVarChar, Real, SmallDateTime, SmallInt, SmallMoney, Text, Timestamp, TinyInt, UniqueIdentifier,
        VarBinary, VarChar, Xml
    }
}
