/*
 * Turns a DataTable of organizations into a list of OrgBE objects, copying the OrgId and
 * OrgDescription columns of each row in table order; the table must carry both columns.
 */
using System.Collections.Generic;
using System.Data;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;


namespace BusinessLogic.UsrManager.Translators
{
    public static class OrgTranslator
    {
        #region "TraslateToListOrgs"
        /// <summary>
        /// funcion que crea una lista de organizacion a partir de una tabla de datos(campo Id, campo Desc)
        /// </summary>
        /// <param name="pDtOrgs">Tabal de organizaciones</param>
        /// <returns>lista de organizaciones</returns>
        public static List<BusinessEntities.UsrManager.UserOrgUo.OrgBE> TraslateToListOrgs(DataTable pDtOrgs)
        {
            List<BusinessEntities.UsrManager.UserOrgUo.OrgBE> oListOrgs = null;
            BusinessEntities.UsrManager.UserOrgUo.OrgBE oOrgBE = null;
            try
            {
                oListOrgs = new List<BusinessEntities.UsrManager.UserOrgUo.OrgBE>();
                // An empty table yields an empty list; a null table throws before any row is read.
                foreach (DataRow drOrg in pDtOrgs.Rows)
                {
                    oOrgBE = new BusinessEntities.UsrManager.UserOrgUo.OrgBE();
                    // ToString on a DBNull cell gives an empty string, so null database values
                    // become "" rather than null; a missing column makes the indexer throw
                    // ArgumentException.
                    oOrgBE.OrgId = drOrg["OrgId"].ToString();
                    oOrgBE.OrgDescription = drOrg["OrgDescription"].ToString();
                    oListOrgs.Add(oOrgBE);
                }
                return oListOrgs;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The return value is already captured when finally runs, so clearing the locals
                // here does not affect the list handed to the caller.
                oListOrgs = null;
                oOrgBE = null;
            }
        }
        #endregion "TraslateToListOrgs"
    }
}
