/*
 * Defines a DataTable named OrgDetails whose constructor sets four string columns, so each box of
 * the chart is added as one row through AddOrgDetailsRow.
 */
using System;
using System.Data;

namespace OrgChartGenerator
{
    /// <summary>
    /// The org chart's data: one OrgDetails row a box (its id, name, parent id and description).
    /// </summary>
    public class OrgData
    {
        public class OrgDetailsDataTable : DataTable
        {
            public OrgDetailsDataTable() : base("OrgDetails")
            {
                Columns.Add("ID", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("ParentID", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            /// <summary>
            /// Values are stored as given and nothing checks that ParentID names an existing ID.
            /// </summary>
            public DataRow AddOrgDetailsRow(string ID, string Name, string ParentID, string Description)
            {
                DataRow oRow = NewRow();
                oRow["ID"] = ID;
                oRow["Name"] = Name;
                oRow["ParentID"] = ParentID;
                oRow["Description"] = Description;
                // NewRow only builds a row with this table's columns; the row joins the table
                // here.
                Rows.Add(oRow);
                return oRow;
            }
        }
    }
}
