/*
 * Fetches an analysis definition by id and returns it as an XML string. The one-argument overload
 * passes an empty connection string, which routes the call through EService.SYAService instead of
 * an explicit connection. The third column of the first returned row is read as bytes and decoded
 * as UTF-16 by Functions.BinaryToString. The text is then parsed before being returned.
 */
namespace RbtAnlEjec
{
    using System;
    using System.Xml;   
    using System.Data;
    using System.Data.SqlClient;
    using Elrevio.LorneZa.Helpers.Data;

    public class DataService
    {
        /// <summary>
        /// ANL_EN_AnlDefinitionGetOne
        /// </summary>
        public string ANL_EN_AnlDefinitionGetOne(int piAnlId)
        {
            string cnnStr = "";
            return ANL_EN_AnlDefinitionGetOne(piAnlId, cnnStr);
        }

        public string ANL_EN_AnlDefinitionGetOne(int piAnlId, string pszCnnStr)
        {
            XmlDocument oXmlReport = new XmlDocument();
            DataSet oDataSet = new DataSet();
            Functions functions = new Functions();

            try
            {
                if (pszCnnStr == "")
                {
                    oDataSet = DataHelper.SPExecuteDataSet(EService.SYAService, "[ANL_EN_AnlDefinitionGetOne]", piAnlId);
                }
                else
                {
                    oDataSet = DataHelper.SPExecuteDataSet(pszCnnStr, "[ANL_EN_AnlDefinitionGetOne]", piAnlId);
                }

                // Parsing here means an empty result set, a non-binary third column or malformed
                // XML throws, and the exception reaches the caller unchanged.
                oXmlReport.LoadXml(functions.BinaryToString((byte[])oDataSet.Tables[0].Rows[0].ItemArray[2], Functions.EncodingType.UNICODE));
            }
            catch (Exception)
            {
                oXmlReport = null;

                oDataSet = null;
                functions = null;

                throw;
            }

            oDataSet = null;
            functions = null;

            return oXmlReport.OuterXml;
        }

    }
}
