using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;


namespace BusinessLogic.UsrManager.Translators
{
    public static class UoTranslator
    {
        #region "TraslateToListUos"
        /// <summary>
        /// funcion que crea una listar de unidades operativas a partir de una tabla
        /// </summary>
        /// <param name="pDtUos">tabla de unidades operativas</param>
        /// <returns>lista de unidades operativas</returns>
        public static List<BusinessEntities.UsrManager.UserOrgUo.UnidOperBE> TraslateToListUos(DataTable pDtUos)
        {
            List<BusinessEntities.UsrManager.UserOrgUo.UnidOperBE> oListUos = new List<BusinessEntities.UsrManager.UserOrgUo.UnidOperBE>();
            // Requires the UoId and UoDescription columns. A missing one throws ArgumentException,
            // and DBNull values become empty strings.
            foreach (DataRow drUo in pDtUos.Rows)
            {
                BusinessEntities.UsrManager.UserOrgUo.UnidOperBE oUoBE = new BusinessEntities.UsrManager.UserOrgUo.UnidOperBE();
                oUoBE.UoId = drUo["UoId"].ToString();
                oUoBE.UoDescription = drUo["UoDescription"].ToString();
                oListUos.Add(oUoBE);
            }
            return oListUos;
        }




        /// <summary>
        /// funcion que crea una listar de unidades operativas a partir de una tabla
        /// esta ultima contiene a UnidOperBE y OrgBE
        /// </summary>
        /// <param name="pDtUos">tabla de unidades operativas y oraganizaciones</param>
        /// <returns>UnidOperOrgBE</returns>
        public static List<BusinessEntities.UsrManager.UserOrgUo.UnidOperOrgBE> TraslateToListUoOrgs(DataTable pDtUos)
        {
            // Same mapping as TraslateToListUos, plus the optional organization description when
            // the table supplies it.
            List<BusinessEntities.UsrManager.UserOrgUo.UnidOperOrgBE> oListUos = new List<BusinessEntities.UsrManager.UserOrgUo.UnidOperOrgBE>();
            foreach (DataRow drUo in pDtUos.Rows)
            {
                BusinessEntities.UsrManager.UserOrgUo.UnidOperOrgBE oUoBE = new BusinessEntities.UsrManager.UserOrgUo.UnidOperOrgBE();
                oUoBE.UoId = drUo["UoId"].ToString();
                oUoBE.UoDescription = drUo["UoDescription"].ToString();
                // OrgUoDescription is optional. When the table lacks the column, the property
                // keeps its default. When the column exists, DBNull maps to string.Empty.
                if (drUo.Table.Columns.Contains("OrgUoDescription"))
                {
                    oUoBE.OrgUoDescription = drUo.IsNull("OrgUoDescription") ? string.Empty : drUo["OrgUoDescription"].ToString();
                }
                oListUos.Add(oUoBE);
            }
            return oListUos;
        }

        #endregion "TraslateToListUos"
    }
}
