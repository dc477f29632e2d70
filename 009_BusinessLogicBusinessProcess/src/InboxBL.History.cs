/*
 * Helpers for the process inbox: one builds an instance's ancestor list from the database, two
 * read values from XML attribute nodes, and one turns a day number and a time value into a
 * time-of-day string. The ancestor walk runs its stored procedure on the caller's connection and
 * transaction. The description lookup depends on the instance's LanguageId.
 */
using BusinessEntities.BusinessProcess;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using Dapper;
using System;
using System.Data;
using System.Xml;


namespace BusinessLogic.BusinessProcess
{
    /// <summary>
    /// Business Object methods for Treat Items in Process Inbox
    /// </summary>
    public partial class InboxBL : BaseBL, IInboxBL
    {
        /// <summary>
        /// Builds a delimited list of ancestor instance ids, oldest first, by recursing on each
        /// row's PngInsId before appending that id. Example: 5 has parent 3, 3 has parent 1, and 1
        /// has none. The call for 1 gives an empty string, the call for 3 gives "1", and the call
        /// for 5 gives "1,3". A row whose PngInsId equals the instance itself is not recursed into,
        /// which stops a self-loop.
        /// </summary>
        private string InstanceHistoryPngInsIdGet(IDbConnection pCnn, IDbTransaction pTran, int piInsId, string pszDelimeter = ",")
        {
            string szPngInsIdToReturn = string.Empty;

            if (piInsId > 0)
            {
                var SQLParamsFIGO_ByInsId = new { InsId = piInsId };
                var loInstanceParentHistory = pCnn.Query("BPI_EN_InstanceFromBprInstancesGetOneByInsId", SQLParamsFIGO_ByInsId, commandType: CommandType.StoredProcedure, transaction: pTran);

                foreach (var loPng in loInstanceParentHistory)
                {
                    if (loPng.PngInsId != null && Convert.ToInt32(loPng.PngInsId) != piInsId)
                    {
                        string szParentHistory = this.InstanceHistoryPngInsIdGet(pCnn, pTran, loPng.PngInsId, pszDelimeter);
                        if (szParentHistory != string.Empty)
                            szPngInsIdToReturn += szParentHistory + pszDelimeter;
                    }

                    // Wrapping both sides in delimiters makes the match whole-token, so id 3 is
                    // not taken as already present in "13,".
                    if (loPng.PngInsId != null && (pszDelimeter + szPngInsIdToReturn).IndexOf(pszDelimeter + loPng.PngInsId + pszDelimeter) == -1)
                    {
                        szPngInsIdToReturn += loPng.PngInsId + pszDelimeter;
                    }
                }
                if (szPngInsIdToReturn.Length > 1)
                {
                    szPngInsIdToReturn = szPngInsIdToReturn.Substring(0, szPngInsIdToReturn.Length - 1);
                }
            }

            return szPngInsIdToReturn;
        }
        /// <summary>
        /// Gets the type of the data.
        /// </summary>
        /// <param name="oNodeAttrib">The o node attrib.</param>
        /// <returns></returns>
        private int GetDataType(XmlNode oNodeAttrib)
        {
            int iAttribDataType = 0;
            XmlNode oAttribDataType = oNodeAttrib.SelectSingleNode("AtrDataType");
            if (oAttribDataType != null)
            {
                iAttribDataType = Convert.ToInt32(oAttribDataType.InnerText);
            }
            return iAttribDataType;
        }
        /// <summary>
        /// Desglosa la Descripción en función del lenguage
        /// </summary>
        /// <param name="oNodeAttrib"></param>
        /// <returns></returns>
        private string GetDescription(XmlNode oNodeAttrib)
        {
            string szDescription = string.Empty;
            // Finds the LanguageId element that matches the current language, then reads the
            // Description sibling in the same Language element; if either is missing, the result
            // is an empty string.
            XmlNode oDescriptionLanguageId = oNodeAttrib.SelectSingleNode("Description/Languages/Language/LanguageId[text() = '" + this.LanguageId + "']");

            if (oDescriptionLanguageId != null)
            {
                XmlNode oDescriptionNode = oDescriptionLanguageId.ParentNode.SelectSingleNode("Description");
                if (oDescriptionNode != null)
                {
                    szDescription = oDescriptionNode.InnerText;
                }
            }

            return szDescription;
        }
        /// <summary>
        /// Poner el dato en Tiempo.  Date, Long + 13
        /// </summary>
        /// <param name="pDataValue"></param>
        /// <param name="pTimeValue"></param>
        /// <returns></returns>
        private string TimeLongToDateTime(int pDataValue, long pTimeValue)
        {
            // Dividing the time value by ten to the power of its digit count turns it into a
            // fraction (5 gives 0.5, 75 gives 0.75), which is added to the day number. Only the
            // time of day is returned, so 0.5 yields 12:00:00.
            if (pTimeValue.ToString() == string.Empty)
                return DateTime.Now.ToString();
            else
                return DateTime.FromOADate((double)(pTimeValue / (decimal)Math.Pow(10, pTimeValue.ToString().Length) + pDataValue)).TimeOfDay.ToString();
        }
    }
}
