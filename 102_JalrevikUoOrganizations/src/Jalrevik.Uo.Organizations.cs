using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JALREVIK.BPMSuite.Common.Entities;
using System.Data;
using OrganizationOperationalUnit = JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;

namespace Jalrevik.UoOrganizations
{
    public class Engine
    {
        /// <summary>
        /// Organizaciones con las que se debe agregar a la unidad operativa
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgsAssigned"></param>
        public void OrgsAddToUo(string pUoId, string[] pOrgsAssigned, string[] pOrgsUnAssigned)
        {
            // Each plain id is wrapped in an OrgUoDescription built from that id alone, and its
            // relation description is resolved by the overload.
            List<OrgUoDescription> vListOrgUoDescription = new List<OrgUoDescription>();

            foreach (string prop in pOrgsAssigned)
            {
                vListOrgUoDescription.Add(new OrgUoDescription(prop));
            }
            
            // The work is delegated to the overload below, which treats a blank relation
            // description as the unit id.
            this.OrgsAddToUo(pUoId, vListOrgUoDescription, pOrgsUnAssigned);

            vListOrgUoDescription = null;
        }

        /// <summary>
        /// Organizaciones con las que se debe agregar a la unidad operativa
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgsAssigned"></param>
        /// <param name="pOrgsUnAssigned"></param>
        public void OrgsAddToUo(string pUoId, List<OrgUoDescription> pOrgsAssigned, string[] pOrgsUnAssigned)
        {
            DataService vAccessData;
            DataTable vDtOrgAssigned;

            bool vFlagAdd;
            bool vIsNeedUpdate = false;

            // Flag para saber si una organización es nueva o ya se encuentra asignada
            vFlagAdd = true;

            try
            {
                vAccessData = new DataService();
                vDtOrgAssigned = new DataTable();

                // All rows of the unit are loaded, active and inactive, so that earlier links can
                // be reactivated instead of duplicated.
                vDtOrgAssigned.Load(vAccessData.USER_UO_OrgGetAllByUo(pUoId));

                // Crea las organizaciones que no estan siendo asignadas
                foreach (OrgUoDescription prop in pOrgsAssigned)
                {
                    // Asume q el registro es nuevo y debe ser agregado
                    vFlagAdd = true;

                    // An OrgUoRelationDescription that is blank after trimming falls back to the
                    // unit id, so every stored link carries a description. The value must not be
                    // null, because Trim is called on it.
                    if (prop.OrgUoRelationDescription.Trim() == string.Empty)
                    {
                        prop.OrgUoRelationDescription = pUoId;
                    }

                    // Every existing row of the unit is compared by trimmed OrgId. A match in any
                    // of the three checks below clears vFlagAdd, so an organization already linked
                    // to this unit, active or not, never gets a second row.
                    foreach (DataRow vRow in vDtOrgAssigned.Rows)
                    {
                        // ¡YA ESTA INGRESADO Y ESTA ACTIVO!
                        if (vRow["OrgId"].ToString().Trim() == prop.OrgID.Trim() && (bool) vRow["Activo"])
                        {
                            vFlagAdd = false;
                        }

                        // Si esta inactivo y coincide el uo en la consulta le activa
                        if (vRow["OrgId"].ToString().Trim() == prop.OrgID.Trim() && !(bool) vRow["Activo"])
                        {
                            vRow["Activo"] = true;
                            vFlagAdd = false;
                            vIsNeedUpdate = true;
                        }

                        // En caso de que la descripción ha cambiado
                        if (vRow["OrgId"].ToString().Trim() == prop.OrgID.Trim() &&
                            vRow["OrgUoDescription"].ToString().Trim() != prop.OrgUoRelationDescription.Trim())
                        {
                            vRow["OrgUoDescription"] = prop.OrgUoRelationDescription.Trim();
                            vFlagAdd = false;
                            vIsNeedUpdate = true;
                        }
                    }

                    // A row is only added when no existing row of this unit has the same trimmed
                    // OrgId.
                    if (vFlagAdd)
                    {
                        // A new row takes its columns from the table's own schema, so the result
                        // set loaded above must include the OrgId, UoId, OrgUoDescription and
                        // Activo columns.
                        DataRow vRowTemp = vDtOrgAssigned.NewRow();

                        vRowTemp["OrgId"] = prop.OrgID.Trim();
                        vRowTemp["UoId"] = pUoId;
                        vRowTemp["OrgUoDescription"] = prop.OrgUoRelationDescription.Trim();
                        vRowTemp["Activo"] = true;

                        vDtOrgAssigned.Rows.Add(vRowTemp);

                        vIsNeedUpdate = true;
                    }
                }

                // Actualiza el estado de asignado que quizas se haya cambiado en la aplicación
                foreach (string prop in pOrgsUnAssigned)
                {
                    foreach (DataRow vRow in vDtOrgAssigned.Rows)
                    {
                        // YA ESTA INGRESADO
                        if (vRow["OrgId"].ToString().Trim() == prop.Trim() && (bool) vRow["Activo"])
                        {
                            vRow["Activo"] = false;
                            vIsNeedUpdate = true;
                        }
                    }
                }

                // Si es necesario debe realizar la actualización de la base de datos
                if (vIsNeedUpdate)
                {
                    vAccessData.USER_UO_OrgUpdateByUo(vDtOrgAssigned);
                }
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                vAccessData = null;
                vDtOrgAssigned = null;
            }
        }

        /// <summary>
        /// Consulta las organizaciones que se encuentran asignadas a una Unidad Operativa
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public string[] OrgGetAllByUo(string pUoId)
        {
            List<string> vList;
            DataService vAccessData;

            try
            {
                DataTable vDtOrgs = new DataTable();
                vAccessData = new DataService();
                vList = new List<string>();

                // The query only returns active links. Ids come back exactly as stored, without
                // trimming.
                vDtOrgs.Load(vAccessData.USER_UO_OrgIdActiveGetAllByUo(pUoId));
                foreach (DataRow vProp in vDtOrgs.Rows)
                {
                    vList.Add(vProp["OrgId"].ToString());
                }
                
                return vList.ToArray();
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                vList = null;
                vAccessData = null;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional y que estan 
        /// activas específicamente el ultimo estado
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public DataTable OrgAssignedGetAllByUo(string pUoId)
        {
            DataService oAccessData;
            try
            {
                DataTable oDtOrgAssigned = new DataTable();

                oAccessData = new DataService();
                oDtOrgAssigned.Load(oAccessData.USER_UO_OrgAssignedGetAllByUo(pUoId));


                return oDtOrgAssigned;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional y que estan 
        /// activas específicamente el ultimo estado
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public DataTable OrgAssignedGetAllByUoByUser(string pUoId,string pUsrId)
        {
            DataService oAccessData;
            try
            {
                DataTable oDtOrgAssigned = new DataTable();

                oAccessData = new DataService();
                oDtOrgAssigned.Load(oAccessData.USER_UO_OrgAssignedGetAllByUoByUser(pUoId,pUsrId));

                return oDtOrgAssigned;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
            }
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional y que estan 
        /// activas específicamente el ultimo estado, contar todas las Organizaciones
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public int OrgAssignedGetAllCountByUo(string pUoId)
        {
            try
            {
                // The count reloads the whole table and takes its row count, so it costs as much
                // as the listing. On failure the inner call has already queued a log entry before
                // this one.
                return OrgAssignedGetAllByUo(pUoId).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional y que estan 
        /// activas específicamente el ultimo establecimiento, contar todas las Organizaciones
        /// que tiene el usuario asignado
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public int OrgAssignedGetAllCountByUoByUser(string pUoId,string pUsrId)
        {
            try
            {
                // This is the same row-count approach as above, restricted to the user.
                return OrgAssignedGetAllByUoByUser(pUoId,pUsrId).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public DataTable OrgAssignedGetAllByUoWhere(string pUoId, string pOrgId)
        {
            // An empty description means that only the OrgId filter is applied.
            return this.OrgAssignedGetAllByUoWhere(pUoId, pOrgId, string.Empty);
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// que estan asignadas a un usuario
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public DataTable OrgAssignedGetAllByUoWhereByUser(string pUoId, string pOrgId,string pUsrId)
        {
            return this.OrgAssignedGetAllByUoWhereByUser(pUoId, pOrgId, string.Empty,pUsrId);
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public DataTable OrgAssignedGetAllByUoWhere(string pUoId, string pOrgId, string pOrgDescription)
        {
            DataService oAccessData;
            // These column names are qualified with the table name because the WHERE fragment is
            // spliced into a query that names UsrOrgDefinition.
            const string cOrgIdFieldName = "[UsrOrgDefinition].[OrgId]";
            const string cOrgDescriptionFieldName = "[UsrOrgDefinition].[OrgDescription]";

            StringBuilder oWhere = new StringBuilder();

            // An empty filter value adds no condition. When both values are empty the fragment is
            // an empty string and the query is left unfiltered.
            if (pOrgId != string.Empty)
            {
                // The value is placed inside a LIKE '%...%' literal, so it matches anywhere in the
                // field. Quotes are doubled by EscapeSqlLiteral, for example O'Neil becomes LIKE
                // '%O''Neil%'. The % and _ characters in the value are not escaped and still act
                // as wildcards.
                oWhere.Append(" " + cOrgIdFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                // AND is only inserted when an OrgId condition already exists, which prevents a
                // leading AND in the fragment.
                if (oWhere.ToString() != string.Empty)
                {
                    oWhere.Append(" AND ");
                }
                oWhere.Append(" " + cOrgDescriptionFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                DataTable oDtOrgFound = new DataTable();
                oAccessData = new DataService();
                // The fragment is passed as raw SQL text, so every user value in it must go
                // through EscapeSqlLiteral.
                oDtOrgFound.Load(oAccessData.USER_UO_OrgAssignedGetAllByUoWhere(pUoId, oWhere.ToString()));

                return oDtOrgFound;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
                oWhere = null;
                // A full collection is forced on every call, success or failure.
                GC.Collect();
            }
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public DataTable OrgAssignedGetAllByUoWhereByUser(string pUoId, string pOrgId, string pOrgDescription, string pUsrId)
        {
            DataService oAccessData;
            const string cOrgIdFieldName = "[UsrOrgDefinition].[OrgId]";
            const string cOrgDescriptionFieldName = "[UsrOrgDefinition].[OrgDescription]";

            StringBuilder oWhere = new StringBuilder();

            if (pOrgId != string.Empty)
            {
                oWhere.Append(" " + cOrgIdFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                if (oWhere.ToString() != string.Empty)
                {
                    oWhere.Append(" AND ");
                }
                oWhere.Append(" " + cOrgDescriptionFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                DataTable oDtOrgFound = new DataTable();
                oAccessData = new DataService();
                oDtOrgFound.Load(oAccessData.USER_UO_OrgAssignedGetAllByUoWhereByUser(pUoId, oWhere.ToString(),pUsrId));

                return oDtOrgFound;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
                oWhere = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas 
        /// específicamente el ultimo estado, contar todas las Organizaciones
        /// por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public int OrgAssignedGetAllCountByUoWhere(string pUoId, string pOrgId)
        {
            try
            {
                return this.OrgAssignedGetAllCountByUoWhere(pUoId, pOrgId, string.Empty);
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas 
        /// específicamente el ultimo estado, contar todas las Organizaciones
        /// que tiene asignado un usuario filtradas por una organización
        /// por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public int OrgAssignedGetAllCountByUoWhereByUser(string pUoId, string pOrgId,string pUsrId)
        {
            try
            {
                return this.OrgAssignedGetAllCountByUoWhereByUser(pUoId, pOrgId, string.Empty, pUsrId);
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }
        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas 
        /// específicamente el ultimo estado, contar todas las Organizaciones
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public int OrgAssignedGetAllCountByUoWhere(string pUoId, string pOrgId, string pOrgDescription)
        {
            try
            {
                return this.OrgAssignedGetAllByUoWhere(pUoId, pOrgId, pOrgDescription).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas 
        /// específicamente el ultimo estado, contar todas las Organizaciones
        /// que tiene asignado el usuario
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public int OrgAssignedGetAllCountByUoWhereByUser(string pUoId, string pOrgId, string pOrgDescription,string pUsrId)
        {
            try
            {
                return this.OrgAssignedGetAllByUoWhereByUser(pUoId, pOrgId, pOrgDescription, pUsrId).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que NO estan asignadas a la Unidad Organizacional
        /// activas específicamente el ultimo estado
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public DataTable OrgUnAssignedGetAllByUo(string pUoId)
        {
            DataService oAccessData;
            try
            {
                DataTable oDtOrgUnAssigned = new DataTable();

                oAccessData = new DataService();
                oDtOrgUnAssigned.Load(oAccessData.USER_UO_OrgUnAssignedGetAllByUo(pUoId));


                return oDtOrgUnAssigned;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
            }
        }
        /// <summary>
        /// Consultar Organizaciones que NO estan asignadas a la Unidad Organizacional 
        /// que tiene el perfil asignado
        /// activas específicamente el ultimo estado
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public DataTable OrgUnAssignedGetAllByUoByUser(string pUoId,string pUsrId)
        {
            DataService oAccessData;
            try
            {
                DataTable oDtOrgUnAssigned = new DataTable();

                oAccessData = new DataService();
                oDtOrgUnAssigned.Load(oAccessData.USER_UO_OrgUnAssignedGetAllByUoByUser(pUoId,pUsrId));


                return oDtOrgUnAssigned;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional
        /// activas específicamente el ultimo estado, contar todas las Organizaciones
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public int OrgUnAssignedGetAllCountByUo(string pUoId)
        {
            try
            {
                return OrgUnAssignedGetAllByUo(pUoId).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional
        /// activas específicamente el ultimo estado, contar todas las Organizaciones
        /// que tiene la perfil asignado
        /// </summary>
        /// <param name="pUoId"></param>
        /// <returns></returns>
        public int OrgUnAssignedGetAllCountByUoByUser(string pUoId,string pUsrId)
        {
            try
            {
                return OrgUnAssignedGetAllByUoByUser(pUoId, pUsrId).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public DataTable OrgUnAssignedGetAllByUo(string pUoId, string pOrgId)
        {
            // Despite the overload name, this filters by OrgId through the Where variant.
            return this.OrgUnAssignedGetAllByUoWhere(pUoId, pOrgId, string.Empty);
        }


        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public DataTable OrgUnAssignedGetAllByUoWhereByUser(string pUoId, string pOrgId, string pUsrId)
        {
            return this.OrgUnAssignedGetAllByUoWhereByUser(pUoId, pOrgId, string.Empty, pUsrId);
        }


        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public DataTable OrgUnAssignedGetAllByUoWhere(string pUoId, string pOrgId, string pOrgDescription)
        {
            DataService oAccessData;
            // Unlike the assigned queries, these column names are unqualified. They must match the
            // columns as named in the unassigned query that receives this fragment.
            const string cOrgIdFieldName = "[OrgId]";
            const string cOrgDescriptionFieldName = "[OrgDescription]";

            StringBuilder oWhere = new StringBuilder();

            if (pOrgId != string.Empty)
            {
                oWhere.Append(" " + cOrgIdFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                if (oWhere.ToString() != string.Empty)
                {
                    oWhere.Append(" AND ");
                }
                oWhere.Append(" " + cOrgDescriptionFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                DataTable oDtOrgFound = new DataTable();
                oAccessData = new DataService();
                oDtOrgFound.Load(oAccessData.USER_UO_OrgUnAssignedGetAllByUoWhere(pUoId, oWhere.ToString()));

                return oDtOrgFound;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
                oWhere = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public DataTable OrgUnAssignedGetAllByUoWhereByUser(string pUoId, string pOrgId, string pOrgDescription, string pUsrId)
        {
            DataService oAccessData;
            const string cOrgIdFieldName = "[UsrOrgDefinition].[OrgId]";
            const string cOrgDescriptionFieldName = "[UsrOrgDefinition].[OrgDescription]";

            StringBuilder oWhere = new StringBuilder();

            if (pOrgId != string.Empty)
            {
                oWhere.Append(" " + cOrgIdFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                if (oWhere.ToString() != string.Empty)
                {
                    oWhere.Append(" AND ");
                }
                oWhere.Append(" " + cOrgDescriptionFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                DataTable oDtOrgFound = new DataTable();
                oAccessData = new DataService();
                oDtOrgFound.Load(oAccessData.USER_UO_OrgUnAssignedGetAllByUoWhereByUser(pUoId, oWhere.ToString(), pUsrId));

                return oDtOrgFound;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
                oWhere = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas 
        /// específicamente el ultimo estado, contar todas las Organizaciones
        /// por una organización
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public int OrgUnAssignedGetAllCountByUoWhere(string pUoId, string pOrgId)
        {
            try
            {
                return this.OrgUnAssignedGetAllCountByUoWhere(pUoId, pOrgId, string.Empty);
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas 
        /// específicamente el ultimo estado, contar todas las Organizaciones
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public int OrgUnAssignedGetAllCountByUoWhere(string pUoId, string pOrgId, string pOrgDescription)
        {
            try
            {
                return this.OrgUnAssignedGetAllByUoWhere(pUoId, pOrgId, pOrgDescription).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Consultar Organizaciones que estan asignadas a la Unidad Organizacional filtradas 
        /// específicamente el ultimo estado, contar todas las Organizaciones
        /// </summary>
        /// <param name="pUoId"></param>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public int OrgUnAssignedGetAllCountByUoWhere(string pUoId, string pOrgId, string pOrgDescription,string pUsrId)
        {
            try
            {
                // This four-argument overload counts the user-restricted unassigned list.
                return this.OrgUnAssignedGetAllByUoWhereByUser(pUoId, pOrgId, pOrgDescription, pUsrId).Rows.Count;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Consultar las unidades operativas que estan asignadas a una organización activas específicamente el ultimo estado
        /// </summary>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public DataTable UoAssignedGetAllByOrg(string pOrgId)
        {
            DataService oAccessData;
            try
            {
                DataTable oDtOrgAssigned = new DataTable();

                oAccessData = new DataService();
                oDtOrgAssigned.Load(oAccessData.USER_ORG_UoAssignedGetAllByOrg(pOrgId));

                return oDtOrgAssigned;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                oAccessData = null;
            }
        }


        /// <summary>
        /// Se extraen todas las Organizaciones con sus respectivas Unidades Operativas
        /// </summary>
        /// <returns></returns>
        public OrganizationOperationalUnit.OrganizationOperationalUnits OrgUoGetAll()
        {
            DataTable vDtOrgUo;
            OrganizationOperationalUnit.OrganizationOperationalUnits oOrganizationsOperationalUnits;
            OrganizationOperationalUnit.OrganizationOperationalUnit oOrganizationOperationalUnit;

            OrganizationOperationalUnit.OperationalUnits oOperationalUnits;
            OrganizationOperationalUnit.OperationalUnitsCollection oOperationalUnitsCollection;
            
            try
            {
                DataService vDs = new DataService();
                oOrganizationsOperationalUnits = new OrganizationOperationalUnit.OrganizationOperationalUnits();
                // The grouping below assumes the rows come back ordered by OrgId. An organization
                // whose rows are not adjacent would appear as several entries.
                vDtOrgUo = vDs.USR_OR_OrgUoGetAll();

                oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();

                string vOrgIdTemp = string.Empty;
                string vOrgDescriptionTemp = string.Empty;
                // Rows are grouped by runs of equal OrgId. For example, the rows A/u1, A/u2 and
                // B/u3 give A with [u1, u2] and B with [u3]. An empty table returns an empty
                // collection.
                for (int i = 0; i < vDtOrgUo.Rows.Count; i++)
                {
                    //guarda la Organizacion en la colección
                    if (vDtOrgUo.Rows[i]["OrgId"].ToString() != vOrgIdTemp && i != 0)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                    //guarda la unidad operativa asociada
                    oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                    oOperationalUnits.UoId = vDtOrgUo.Rows[i]["UoId"].ToString();
                    oOperationalUnits.UoDescription = vDtOrgUo.Rows[i]["UoDescription"].ToString();
                    // The current row's organization is remembered so the next row can detect a
                    // change. The description is taken from the last row of the group.
                    vOrgIdTemp = vDtOrgUo.Rows[i]["OrgId"].ToString();
                    vOrgDescriptionTemp = vDtOrgUo.Rows[i]["OrgDescription"].ToString();
                    oOperationalUnitsCollection.Add(oOperationalUnits);
                    //guarda la última organización

                    if (vDtOrgUo.Rows.Count - i == 1)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                }
                return oOrganizationsOperationalUnits;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                vDtOrgUo = null;
                oOrganizationsOperationalUnits = null;
                oOrganizationOperationalUnit = null;
                oOperationalUnits = null;
                oOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Se extraen todas las Organizaciones con sus respectivas Unidades Operativas
        /// que le fueron asignadas a un usuario
        /// </summary>
        /// <returns></returns>
        public OrganizationOperationalUnit.OrganizationOperationalUnits OrgUoGetAllByUser(string pUsrId)
        {
            DataTable vDtOrgUo;
            OrganizationOperationalUnit.OrganizationOperationalUnits oOrganizationsOperationalUnits;
            OrganizationOperationalUnit.OrganizationOperationalUnit oOrganizationOperationalUnit;

            OrganizationOperationalUnit.OperationalUnits oOperationalUnits;
            OrganizationOperationalUnit.OperationalUnitsCollection oOperationalUnitsCollection;

            try
            {
                DataService vDs = new DataService();
                oOrganizationsOperationalUnits = new OrganizationOperationalUnit.OrganizationOperationalUnits();
                // This has the same contiguous-OrgId grouping as OrgUoGetAll, applied to the
                // user's rows.
                vDtOrgUo = vDs.USR_OR_OrgUoGetAllByUser(pUsrId);

                oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();

                string vOrgIdTemp = string.Empty;
                string vOrgDescriptionTemp = string.Empty;
                for (int i = 0; i < vDtOrgUo.Rows.Count; i++)
                {
                    //guarda la Organizacion en la colección
                    if (vDtOrgUo.Rows[i]["OrgId"].ToString() != vOrgIdTemp && i != 0)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                    //guarda la unidad operativa asociada
                    oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                    oOperationalUnits.UoId = vDtOrgUo.Rows[i]["UoId"].ToString();
                    oOperationalUnits.UoDescription = vDtOrgUo.Rows[i]["UoDescription"].ToString();
                    vOrgIdTemp = vDtOrgUo.Rows[i]["OrgId"].ToString();
                    vOrgDescriptionTemp = vDtOrgUo.Rows[i]["OrgDescription"].ToString();
                    oOperationalUnitsCollection.Add(oOperationalUnits);
                    //guarda la última organización

                    if (vDtOrgUo.Rows.Count - i == 1)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                }
                return oOrganizationsOperationalUnits;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                vDtOrgUo = null;
                oOrganizationsOperationalUnits = null;
                oOrganizationOperationalUnit = null;
                oOperationalUnits = null;
                oOperationalUnitsCollection = null;
            }
        }
        /// <summary>
        /// Se extraen todas las organizaciones con sus respectivas unidades operarivas filtradas 
        /// por palabras claves
        /// </summary>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public OrganizationOperationalUnit.OrganizationOperationalUnits OrgUoGetAllByWhere(string pOrgId, string pOrgDescription)
        {
            DataTable vDtOrgUo;
            OrganizationOperationalUnit.OrganizationOperationalUnits oOrganizationsOperationalUnits;
            OrganizationOperationalUnit.OrganizationOperationalUnit oOrganizationOperationalUnit;

            OrganizationOperationalUnit.OperationalUnits oOperationalUnits;
            OrganizationOperationalUnit.OperationalUnitsCollection oOperationalUnitsCollection;

            StringBuilder oWhere = new StringBuilder();
            string cOrgIdFieldName = "[UsrOrgDefinition].[OrgId]";
            string cOrgDescriptionFieldName = "[UsrOrgDefinition].[OrgDescription]";
            string vOrgIdTemp, vOrgDescriptionTemp;

            // The filter is built the same way as in the listing methods, with escaped LIKE
            // '%...%' conditions joined by AND.
            if (pOrgId != string.Empty)
            {
                oWhere.Append(" " + cOrgIdFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                if (oWhere.ToString() != string.Empty)
                {
                    oWhere.Append(" AND ");
                }
                oWhere.Append(" " + cOrgDescriptionFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                DataService vDs = new DataService();
                oOrganizationsOperationalUnits = new OrganizationOperationalUnit.OrganizationOperationalUnits();
                vDtOrgUo = vDs.USR_OR_OrgUoGetAll();

                oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();

                // The grouping below works on this filtered table, and it replaces the one loaded
                // earlier.
                vDtOrgUo = vDs.USR_OR_OrgUoGetAllByWhere(oWhere.ToString());

                vOrgIdTemp = string.Empty;
                vOrgDescriptionTemp = string.Empty;
                for (int i = 0; i < vDtOrgUo.Rows.Count; i++)
                {
                    //guarda la Organizacion en la colección
                    if (vDtOrgUo.Rows[i]["OrgId"].ToString() != vOrgIdTemp && i != 0)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                    //guarda la unidad operativa asociada
                    oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                    oOperationalUnits.UoId = vDtOrgUo.Rows[i]["UoId"].ToString();
                    oOperationalUnits.UoDescription = vDtOrgUo.Rows[i]["UoDescription"].ToString();
                    vOrgIdTemp = vDtOrgUo.Rows[i]["OrgId"].ToString();
                    vOrgDescriptionTemp = vDtOrgUo.Rows[i]["OrgDescription"].ToString();
                    oOperationalUnitsCollection.Add(oOperationalUnits);
                    //guarda la última organización

                    if (vDtOrgUo.Rows.Count - i == 1)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                }
                return oOrganizationsOperationalUnits;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                vDtOrgUo = null;
                oOrganizationsOperationalUnits = null;
                oOrganizationOperationalUnit = null;
                oOperationalUnits = null;
                oOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Se extraen todas las organizaciones con sus respectivas unidades operarivas filtradas 
        /// por palabras claves las Organizaciones, que tiene asignadas las UO 
        /// </summary>
        /// <param name="pOrgId"></param>
        /// <param name="pOrgDescription"></param>
        /// <returns></returns>
        public OrganizationOperationalUnit.OrganizationOperationalUnits OrgUoGetAllByWhereByUser(string pOrgId, string pOrgDescription,string pUsrId)
        {
            DataTable vDtOrgUo;
            OrganizationOperationalUnit.OrganizationOperationalUnits oOrganizationsOperationalUnits;
            OrganizationOperationalUnit.OrganizationOperationalUnit oOrganizationOperationalUnit;

            OrganizationOperationalUnit.OperationalUnits oOperationalUnits;
            OrganizationOperationalUnit.OperationalUnitsCollection oOperationalUnitsCollection;

            StringBuilder oWhere = new StringBuilder();
            string cOrgIdFieldName = "[UsrOrgDefinition].[OrgId]";
            string cOrgDescriptionFieldName = "[UsrOrgDefinition].[OrgDescription]";
            string vOrgIdTemp, vOrgDescriptionTemp;

            if (pOrgId != string.Empty)
            {
                oWhere.Append(" " + cOrgIdFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                if (oWhere.ToString() != string.Empty)
                {
                    oWhere.Append(" AND ");
                }
                oWhere.Append(" " + cOrgDescriptionFieldName + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                DataService vDs = new DataService();
                oOrganizationsOperationalUnits = new OrganizationOperationalUnit.OrganizationOperationalUnits();
                oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();

                // This grouping likewise relies on rows arriving ordered by OrgId.
                vDtOrgUo = vDs.USR_OR_OrgUoGetAllByWhereByUser(oWhere.ToString(),pUsrId);

                vOrgIdTemp = string.Empty;
                vOrgDescriptionTemp = string.Empty;
                for (int i = 0; i < vDtOrgUo.Rows.Count; i++)
                {
                    //guarda la Organizacion en la colección
                    if (vDtOrgUo.Rows[i]["OrgId"].ToString() != vOrgIdTemp && i != 0)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                    //guarda la unidad operativa asociada
                    oOperationalUnits = new OrganizationOperationalUnit.OperationalUnits();
                    oOperationalUnits.UoId = vDtOrgUo.Rows[i]["UoId"].ToString();
                    oOperationalUnits.UoDescription = vDtOrgUo.Rows[i]["UoDescription"].ToString();
                    vOrgIdTemp = vDtOrgUo.Rows[i]["OrgId"].ToString();
                    vOrgDescriptionTemp = vDtOrgUo.Rows[i]["OrgDescription"].ToString();
                    oOperationalUnitsCollection.Add(oOperationalUnits);
                    //guarda la última organización

                    if (vDtOrgUo.Rows.Count - i == 1)
                    {
                        oOrganizationOperationalUnit = new OrganizationOperationalUnit.OrganizationOperationalUnit();
                        oOrganizationOperationalUnit.OrgId = vOrgIdTemp;
                        oOrganizationOperationalUnit.OrgDescription = vOrgDescriptionTemp;
                        oOrganizationOperationalUnit.OperationalUnitsCollection = oOperationalUnitsCollection;
                        oOrganizationsOperationalUnits.Add(oOrganizationOperationalUnit);
                        //instancio la colección de nuevo
                        oOperationalUnitsCollection = new OrganizationOperationalUnit.OperationalUnitsCollection();
                    }
                }

                return oOrganizationsOperationalUnits;
            }
            catch (Exception vEx)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(vEx, "UserManager"));
                throw;
            }
            finally
            {
                vDtOrgUo = null;
                oOrganizationsOperationalUnits = null;
                oOrganizationOperationalUnit = null;
                oOperationalUnits = null;
                oOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Consulta booleana para saber si tiene usuarios asociados el perfil que pasa por parametro
        /// </summary>
        /// <param name="pOrgId"> Organizacion</param>
        /// <param name="pUoId">Unidad Operativa</param>
        /// <returns>Retornar TRUE si existe el usuario asociado al perfil y FALSE si esta libre</returns>
        public bool GetStateUsersIsAssignedByUoOrg(string pOrgId, string pUoId)
        {
            try
            {
                DataTable oDtUsersAssignedByRole = new DataTable();
                DataService oAccessData = new DataService();

                // The pair counts as in use as soon as the query returns any row. Zero rows means
                // no user holds it.
                oDtUsersAssignedByRole.Load(oAccessData.USR_UT_ValidateUsersAssignedByUoOrg(pOrgId, pUoId));


                if (oDtUsersAssignedByRole.Rows.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one does not queue a log entry. It throws a new
                // Exception whose message embeds the original exception's text, so callers lose
                // the original exception type.
                throw new Exception(
                    "Error: problem when try to consult the state of a Profile is assigned.\n\rDetail: " + ex);
            }
        }

        /// <summary>
        /// Duplica las comillas simples para usar el valor dentro de un literal SQL
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string EscapeSqlLiteral(string pValue)
        {
            // Only single quotes are doubled, which keeps the value inside a quoted SQL literal. A
            // null value is returned as null.
            return pValue == null ? null : pValue.Replace("'", "''");
        }
    }
}
