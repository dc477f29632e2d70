using System.Collections.Generic;

namespace Elrevio.Framework.DataBase.DataEntities
{
    /// <summary>A user table of a SQL Server database, as read by <see cref="Metadata"/>.</summary>
    public class Table
    {
        public Table(string pszName)
        {
            Name = pszName;
            Columns = new List<Column>();
        }

        public string Name { get; private set; }

        /// <summary>Empty until <see cref="Metadata.Table_FillColumns"/> has run for the table.</summary>
        public List<Column> Columns { get; private set; }
    }

    /// <summary>A column of a <see cref="Table"/>.</summary>
    public class Column
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public bool IsNullable { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsPrimaryKey { get; set; }
    }
}
