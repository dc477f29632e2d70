/*
 * Hands out the additional-properties logic through a factory and reads single values from the
 * data access class. Each getter asks the DAC for one item's data set and returns one column of
 * its first row as trimmed text. An empty string stands for "no value".
 */
using System.Data;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.Common;

namespace BusinessLogic.Common.Factories
{
    public static class AddPropsFactory
    {
        public static IAddProps Create()
        {
            return new AddPropsBL();
        }
    }

    /// <summary>
    /// Values of additional properties (121 AddPropsDAC): a profile's or a user's value of an
    /// item, or the item's default.
    /// </summary>
    public class AddPropsBL : BaseBL, IAddProps
    {
        private readonly ResourceAccess.Common.Interfaces.IAddProps m_AddPropsDAC = new AddPropsDAC();

        public string AddPropPrfGetOne(string pPrfId, string pGroupId, string pItemId)
        {
            return Value(m_AddPropsDAC.AddPropPrfGetOne(pPrfId, pGroupId, pItemId), "ItemValue");
        }

        public string AddPropDefGetOne(string pGroupId, string pItemId)
        {
            return Value(m_AddPropsDAC.AddPropDefGetOne(pGroupId, pItemId), "ItemDefault");
        }

        public string AddPropUsrGetOne(string pUsrId, string pGroupId, string pItemId)
        {
            return Value(m_AddPropsDAC.AddPropUsrGetOne(pUsrId, pGroupId, pItemId), "ItemValue");
        }

        private static string Value(DataSet pds, string pszColumn)
        {
            // An empty string comes back when there is no data set, table or row, or when the
            // column is missing. A database null also gives an empty string, so callers cannot
            // tell any of these cases from a stored empty value.
            if (pds == null || pds.Tables.Count == 0 || pds.Tables[0].Rows.Count == 0 || !pds.Tables[0].Columns.Contains(pszColumn))
                return string.Empty;
            object oValue = pds.Tables[0].Rows[0][pszColumn];
            return oValue == System.DBNull.Value ? string.Empty : oValue.ToString().Trim();
        }
    }
}
