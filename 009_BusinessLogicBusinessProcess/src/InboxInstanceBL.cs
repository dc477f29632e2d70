/*
 * Answers three questions about a process instance through the injected instance data-access
 * object: where its trace last shows it active, which descendant instance ends its chain of
 * children, and what its description reads once DataRiver("…") placeholders are filled in. Each
 * method makes its own data-access call with the connection string it is given, so no state is
 * shared beyond that object. Rows come back as untyped DataSets and values are read by column name
 * and parsed from their text form, so a missing column or a non-numeric value surfaces as a
 * framework exception rather than a default.
 */
namespace BusinessLogic.BusinessProcess
{
    using System;
    using Elrevio.LorneZa.Helpers.Serialization;
    using System.Data;
    using System.Collections.Generic;

    using BusinessEntities.BusinessProcess;
    using BusinessEntities.BusinessProcess.TreeView;
    using BusinessEntities.BusinessProcess.Function;
    using BusinessEntities.BusinessProcess.Inbox;
    using BusinessLogic.BusinessProcess.Interfaces;
    using ResourceAccess.Common;
    using ResourceAccess.BusinessProcess.Interfaces;

    public class InboxInstanceBL : BusinessLogic.Common.BaseBL, IInboxInstanceBL
    {
        /// <summary>
        /// Data-access object supplied by the constructor; every method here reads through it and
        /// none replaces it.
        /// </summary>
        private IInstance m_InstanceDAC;

        public InboxInstanceBL(IInstance pInstanceDAC )
        {
            this.m_InstanceDAC = pInstanceDAC;
        }

        #region InstanceLastPositionGetByTrace

        /// <summary>
        /// Se obtiene la última posición en la que se encuentra la Instance
        /// </summary>
        /// <param name="pInsId">Identificador de la instance a consultar</param>
        /// <param name="pPngId">OUT, Identificador del proceso</param>
        /// <param name="pVersionId">OUT, Versión</param>
        /// <param name="pSubProId">OUT, Identificador del subproceso</param>
        /// <param name="pActId">OUT, Identificador de la actividad</param>
        public void InstanceLastPositionGetByTrace(long pInsId, out int pPngId, out int pVersionId, out int pSubProId, out int pActId, string pszConnectionString)
        {
            // Zero is the result for every output when the trace has no table, no rows, or no row
            // with SttId equal to 0.
            int iPngId = 0, iVersionId = 0, iSubProId = 0, iActId = 0;
            DataSet dstTraceResult;
            dstTraceResult = this.m_InstanceDAC.InstanceLogActivityGet(pInsId, pszConnectionString);
            if (dstTraceResult.Tables.Count > 0 && dstTraceResult.Tables[0].Rows.Count > 0)
            {
                dstTraceResult.Tables[0].DefaultView.RowFilter = "";
                // The filter narrows the view to SttId 0 rows; position 0 of the view, in the
                // view's order, supplies all four outputs.
                dstTraceResult.Tables[0].DefaultView.RowFilter = "SttId=0";
                if (dstTraceResult.Tables[0].DefaultView != null && dstTraceResult.Tables[0].DefaultView.Count > 0)
                {
                    // Each value is converted through its string form, so a DBNull field gives an
                    // empty string and int.Parse throws.
                    iPngId = int.Parse(dstTraceResult.Tables[0].DefaultView[0]["PngId"].ToString());
                    iVersionId = int.Parse(dstTraceResult.Tables[0].DefaultView[0]["VersionId"].ToString());
                    iSubProId = int.Parse(dstTraceResult.Tables[0].DefaultView[0]["ProId"].ToString());
                    iActId = int.Parse(dstTraceResult.Tables[0].DefaultView[0]["ActId"].ToString());
                }
            }
            // Outputs are assigned only here, so the empty path and the found path leave them set
            // the same way.
            pPngId = iPngId;
            pVersionId = iVersionId;
            pSubProId = iSubProId;
            pActId = iActId;
        }

        #endregion
        #region InstanceGetLastInsId

        /// <summary>
        /// Se obtiene el identificador de instance Hijo. Recursivo.
        /// Si no tiene Hijo, devuelve el mismo InsId.
        /// </summary>
        /// <param name="pInsId">Identificador de la instance a consultar</param>
        /// <returns>Identificador del InsId Hijo</returns>
        public long InstanceGetLastInsId(long pInsId, string pszConnectionString)
        {
            // Stays 0 when the child query returns nothing, so an instance with no child rows
            // yields 0 rather than its own id.
            long lInsId = 0;
            DataSet dstChilds;
            dstChilds = this.m_InstanceDAC.InstanceGetInstanceChilds(pInsId, pszConnectionString);
            if (dstChilds.Tables.Count > 0 && dstChilds.Tables[0].Rows.Count > 0)
            {
                // Only the first child row is followed. Example: 10 returns child 11, 11 returns
                // child 12, 12 returns a row with InsId 12; recursion stops there and 12 is passed
                // back up the chain.
                lInsId = long.Parse(dstChilds.Tables[0].Rows[0]["InsId"].ToString());
                if (lInsId != pInsId)
                {
                    // Each level is another query and another stack frame, so depth grows with the
                    // length of the chain.
                    lInsId = InstanceGetLastInsId(lInsId, pszConnectionString);
                }
            }
            return lInsId;
        }

        #endregion

        #region InstanceProcessDescription

        /// <summary>
        /// Reemplaza todas las apariciones de la función DataRiver().
        /// </summary>		
        /// <param name="pPngId">Process id</param>
        /// <param name="pVersionId">Version id</param>
        /// <param name="pInsId">Instance id</param>
        /// <param name="pDescription">Texto original que contiene la función</param>
        /// <returns>Descripción con el texto reemplazado</returns>
        public string InstanceProcessDescription(int pPngId
                                                , int pVersionId
                                                , long pInsId
                                                , string pDescription
                                                , List<BusinessProcessAttributeBE> pBPAttrs
                                                , IInstAttributeBL poAttributeBL
                                                , List<InboxAttributeBE> polstInboxAttribute
                                                , string pszConnectionString)
        {
            string strDescrip;
            string strSubStr = string.Empty;
            int iStart;
            int iEnd;
            DataRiverAttributesBE oDR;
            string szAtrId = string.Empty;
            strDescrip = pDescription;

            // Text without DataRiver(" is returned as given, without loading any attribute values.
            if (strDescrip.Contains("DataRiver(\""))
            {
                oDR = new DataRiverAttributesBE();

                // A caller may pass null; the factory then supplies the attribute logic used for
                // the lookup.
                if (poAttributeBL == null)
                {
                    poAttributeBL = Factories.InstAttributeFactory.Create();
                }

                // When this returns null the placeholders are left in the text untouched.
                oDR = poAttributeBL.GetDataRiverByInsIdEx(pPngId, pVersionId, pInsId, false, pBPAttrs, polstInboxAttribute, pszConnectionString);
                if (oDR != null)
                {
                    // Each pass removes every copy of the first remaining placeholder, so the loop
                    // runs until none are left.
                    while (strDescrip.Contains("DataRiver(\""))
                    {
                        iStart = strDescrip.IndexOf("DataRiver(\"");
                        // iEnd locates the closing quote-parenthesis after the opening; the +2 in
                        // the length below keeps those two characters so the whole token is
                        // replaced.
                        iEnd = strDescrip.IndexOf("\")", iStart + 1);
                        strSubStr = strDescrip.Substring(iStart, iEnd - iStart + 2);
                        // Example: DataRiver("Amount") becomes the id Amount once both markers are
                        // removed.
                        szAtrId = strSubStr.Replace("DataRiver(\"", string.Empty);
                        szAtrId = szAtrId.Replace("\")", string.Empty);

                        // Ids are compared with ==, so the match is exact and case-sensitive.
                        DataRiverAttributeBE oDRAtt = oDR.DataRiverAttributes.Find(delegate(DataRiverAttributeBE x) { return x.AtrId == szAtrId; });
                        if (oDRAtt != null)
                        {
                            // Example: Total DataRiver("Amount") due, with Amount valued 150,
                            // becomes Total 150 due.
                            strDescrip = strDescrip.Replace(strSubStr, oDRAtt.AtrValue);
                        }
                        else
                        {
                            // An unknown id is replaced by nothing, which still removes the token
                            // and lets the loop advance.
                            strDescrip = strDescrip.Replace(strSubStr, string.Empty);
                        }
                    }
                }
            }
            return strDescrip;
        }

        #endregion
    }
}
