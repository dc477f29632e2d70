/*
 * Builds a list of generic ItemBE entries from a profile table, taking ItemId from the ProfId
 * column and ItemDescription from ProfDescription, one entry per row in table order.
 */
using System.Collections.Generic;
using System.Data;

using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;

namespace BusinessLogic.UsrManager.Translators
{
    public static class ProfTranslator
    {
        #region "TraslateToListProfs"
        /// <summary>
        /// funcion que crea una lista de perfiles a partir de una tabla de datos
        /// </summary>
        /// <param name="pDtOrgs">Tabal de perfiles</param>
        /// <returns>lista de perfiles</returns>
        public static List<BusinessEntities.UsrManager.ProfAddProp.ItemBE> TraslateToListProfs(DataTable pDtOrgs)
        {
            List<BusinessEntities.UsrManager.ProfAddProp.ItemBE> oListOrgs = null;
            BusinessEntities.UsrManager.ProfAddProp.ItemBE oOrgBE = null;
            try
            {
                oListOrgs = new List<BusinessEntities.UsrManager.ProfAddProp.ItemBE>();
                foreach (DataRow drOrg in pDtOrgs.Rows)
                {
                    oOrgBE = new BusinessEntities.UsrManager.ProfAddProp.ItemBE();
                    // DBNull values become empty strings through ToString; if either column is
                    // absent the row indexer throws ArgumentException, which propagates through
                    // the rethrowing catch.
                    oOrgBE.ItemId = drOrg["ProfId"].ToString();
                    oOrgBE.ItemDescription = drOrg["ProfDescription"].ToString();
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
                // Nulling the locals after the return value is evaluated leaves the returned list
                // intact.
                oListOrgs = null;
                oOrgBE = null;
            }
        }
        #endregion "TraslateToListProfs"
    }
}
