/*
 * Offers the public organization operations: create, reactivate, update, delete, count, list and
 * filter. It also assigns organization and unit pairs to profiles. Add and update paths fill the
 * OrgId and OrgDescription of the default definition XML from OrganizationsConfig and store the
 * result through DataService. Read paths load each returned reader into a DataTable.
 * AddAdministrativeOrg combines OrgAdd with several other engines inside one TransactionScope.
 * Nearly every method logs failures to the LogManager queue before it rethrows or wraps them;
 * GetStateUosIsAssigned only wraps.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Transactions;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using Jalrevik.UsrSettings;
using LogManager = JALREVIK.BPMSuite.Utils.LogManager.Engine;
using ProfRightsEngine = Jalrevik.ProfRights.Engine;
using ProfUsersEngine = Jalrevik.ProfUsers.Engine;
using UoUsersEngine = Jalrevik.UoUsers.Engine;
using ProfileOrganizationUOsEngine = Jalrevik.ProfUo.Engine;
using UoOrgEngine = Jalrevik.UoOrganizations.Engine;
using ProfInterfaceEngine = Jalrevik.ProfInterface.Engine;

namespace Jalrevik.OrgInterface
{
	
    public class Engine
    {
		
		/// <summary>
		/// Creates an organization, or reactivates it when it exists but is inactive. The state
		/// reader's first column of the first row must parse as a bool, such as "True" or "False".
		/// </summary>
		public void OrgAdd(string pOrgId, string pOrgDescription)
		{
			DataService objData;
			XmlNode objDefaultXML;

			string pOrgDefXML;

			try
			{
				objDefaultXML = new OrganizationsConfig().DefaultDefinitionGet();

				// A CDATA first child has its text replaced so the CDATA section survives.
				// Otherwise InnerText replaces all of the element's content. A missing
				// /Properties/OrgId node makes SelectSingleNode return null, which throws here.
				if ((objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild != null) &&
					(objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild.NodeType == XmlNodeType.CDATA))
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild.InnerText = pOrgId;
				}
				else
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgId").InnerText = pOrgId;
				}

				if ((objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild != null) &&
					(objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild.NodeType == XmlNodeType.CDATA))
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild.InnerText = pOrgDescription;
				}
				else
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgDescription").InnerText = pOrgDescription;
				}

				pOrgDefXML = objDefaultXML.OuterXml;

				objData = new DataService();

				DataTable objDT;
				objDT = new DataTable();

				objDT.Load(objData.USER_ORG_GetState(pOrgId));

					// The update branch runs only when a row exists and is inactive; passing true
					// reactivates it. An unknown id, or one that is already active, goes to
					// USER_ORG_Add. There a duplicate id raises error 2627, which becomes the
					// "already exists" message.
					if ((objDT.Rows.Count > 0)
						&& (!(bool.Parse(objDT.Rows[0].ItemArray.GetValue(0).ToString()))))
					{
						objData.USER_ORG_Update(pOrgId, pOrgDescription, pOrgDefXML, true);
					}
					else
					{
						objData.USER_ORG_Add(pOrgId, pOrgDescription, pOrgDefXML, true);						
					}
				return;       
           }
            catch (Exception e)
            {
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
            finally
            {
				objData = null;
				objDefaultXML = null;
                GC.Collect();
            }
        }

		/// <summary>
		/// Creates or reactivates an organization and gives it an administrator profile named
		/// "Admin" + pOrgId. Each user in pUsersAssigned is placed in unit "1" for the organization
		/// and added to that profile. A null pUsersAssigned makes the foreach throw, which is
		/// logged and rethrown.
		/// </summary>
		public void AddAdministrativeOrg(string pOrgId, string pOrgDescription,
			string[] pUsersAssigned, string pUsrIdLogin)
		{
			UserOrganizationCollection objUsrOrgCol;
			UserOrganizationCollection objUoCol;
			UserOrganization objUsrOrgEntity;
			Organization objOrgEntity;
			XmlNode objDefaultXML;
			ProfRightsEngine objProfRight;
			ProfUsersEngine objProfUser;
			UoUsersEngine objUoUser;
			ProfileOrganizationUOsEngine objProfOrgUo;
			UoOrgEngine objUoOrg;
			ProfInterfaceEngine objProfUsr;
			Profiles objAdminProf;
			DataService objData;
			
			DataTable objDT;

			string pOrgDefXML;
			// The unit id is fixed at "1" for the pair (pOrgId, "1") used in the assignment lists.
			string pUosId = "1";
			string[] pOrgOrigin;
			string[] pOrgDefault;
			List<string[]> pOrgsAssigned;
			List<string[]> pOrgsUnAssigned;

			// The default pair given to objProfUsr.Add is two empty strings. pOrgOrigin, passed to
			// UoOrgAddToProf, holds the real pair.
			pOrgDefault = new string[] { string.Empty, string.Empty };
			pOrgsAssigned = new List<string[]>();
			pOrgsUnAssigned = new List<string[]>();
			pOrgOrigin = new string[] { pOrgId, pUosId };

			pOrgsAssigned.Add(new string[] { pOrgId, pUosId });

			try
			{
				objData = new DataService();

				objAdminProf = new Profiles();
				// The profile is only described here. objProfUsr.Add creates it later, inside the
				// transaction.
				objAdminProf.Add(new JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profile());
				objAdminProf[0].ProfId = "Admin" + pOrgId;
				objAdminProf[0].ProfDescription = objAdminProf[0].ProfId;
				objAdminProf[0].ProfIsPosition = 0;
				objAdminProf[0].ProfParent = string.Empty;

				objUsrOrgCol = new UserOrganizationCollection();
				objUoCol = new UserOrganizationCollection();
				objOrgEntity = new Organization();
				objOrgEntity.OrgId = pOrgId;
				objOrgEntity.OrgDescription = pOrgDescription;

				// Every user entry shares the same Organization instance.
				foreach (string strUsr in pUsersAssigned)
				{
					objUsrOrgEntity = new UserOrganization();
					objUsrOrgEntity.UsrId = strUsr;
					objUsrOrgEntity.OrganizationCollection.Add(objOrgEntity);
					objUsrOrgCol.Add(objUsrOrgEntity);
				}
				
				objProfRight = new ProfRightsEngine();
				objProfUser = new ProfUsersEngine();
				objUoUser = new UoUsersEngine();
				objProfOrgUo = new ProfileOrganizationUOsEngine();
				objUoOrg = new UoOrgEngine();
				objProfUsr = new ProfInterfaceEngine();

				objDT = new DataTable();

				// The state check runs before either TransactionScope opens, so it is not part of
				// the transaction.
				objDT.Load(objData.USER_ORG_GetState(pOrgId));

				if ((objDT.Rows.Count > 0)
					&& (!(bool.Parse(objDT.Rows[0].ItemArray.GetValue(0).ToString()))))
				{

					objDefaultXML = new OrganizationsConfig().DefaultDefinitionGet();

					if ((objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild != null) &&
						(objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild.NodeType == XmlNodeType.CDATA))
					{
						objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild.InnerText = pOrgId;
					}
					else
					{
						objDefaultXML.SelectSingleNode("/Properties/OrgId").InnerText = pOrgId;
					}

					if ((objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild != null) &&
						(objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild.NodeType == XmlNodeType.CDATA))
					{
						objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild.InnerText = pOrgDescription;
					}
					else
					{
						objDefaultXML.SelectSingleNode("/Properties/OrgDescription").InnerText = pOrgDescription;
					}

					pOrgDefXML = objDefaultXML.OuterXml;

					// RequiresNew starts its own transaction even under an ambient one. If any
					// step throws, Complete is never reached and disposing the scope rolls back
					// the enlisted work.
					using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted }))
					{

						// Reactivates the organization with the freshly built definition, then
						// runs the same profile setup as the else branch.
						objData.USER_ORG_Update(pOrgId, pOrgDescription, pOrgDefXML, true);
						objUoOrg.OrgsAddToUo(pUosId, new string[] { pOrgId }, new string[] { });
						objUoUser.UsersAddToUoByOrg(pUosId, objUoCol, objUsrOrgCol);
						objProfUsr.Add(objAdminProf, pOrgsAssigned, pOrgDefault, pUsrIdLogin);
						objProfRight.ProfAdministratorSetRights(objAdminProf[0].ProfId);
						// This branch calls the ProfUo engine, while the else branch calls this
						// class's own UoOrgAddToProf.
						objProfOrgUo.UoOrgAddToProf(objAdminProf[0].ProfId, pOrgsAssigned, pOrgsUnAssigned, pOrgOrigin);
						objProfUser.UsersAddToProfile(objAdminProf[0].ProfId, pUsersAssigned, new string[] { });
						scope.Complete();
					}
				}
				else
				{
					using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted }))
					{
						// OrgAdd checks the state again on its own and runs inside this scope.
						this.OrgAdd(pOrgId, pOrgDescription);
						objUoOrg.OrgsAddToUo(pUosId, new string[] { pOrgId }, new string[] { });
						objUoUser.UsersAddToUoByOrg(pUosId, objUoCol, objUsrOrgCol);
						objProfUsr.Add(objAdminProf, pOrgsAssigned, pOrgDefault, pUsrIdLogin);
						objProfRight.ProfAdministratorSetRights(objAdminProf[0].ProfId);
						// pOrgOrigin {pOrgId, "1"} is the default pair. The new row for that pair
						// therefore gets OrgDefault 1.
						this.UoOrgAddToProf(objAdminProf[0].ProfId, pOrgsAssigned, pOrgsUnAssigned, pOrgOrigin);
						objProfUser.UsersAddToProfile(objAdminProf[0].ProfId, pUsersAssigned, new string[] { });
						scope.Complete();
					}
				}
				
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw;
			}
			finally
			{
				objData = null;
				objUsrOrgCol = null;
				objUoCol = null;
				objUsrOrgEntity = null;
				objOrgEntity = null;
				objProfUser = null;
				objUoUser = null;
				objProfOrgUo = null;
				objUoOrg = null;
				objProfUsr = null;
				objAdminProf = null;
				objDefaultXML = null;
				GC.Collect();
			}
		}
		
		/// <summary>
		/// Always saves with activo true, so updating an inactive organization also reactivates it.
		/// Failures are logged and then wrapped with a connection hint.
		/// </summary>
		public void OrgUpdate(string pOrgId, string pOrgDescription)
        {
			XmlNode objDefaultXML;
			DataService objData;

			string pOrgDefXML;

            try
            {
				objDefaultXML = new OrganizationsConfig().DefaultDefinitionGet();

				if ((objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild != null) &&
					(objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild.NodeType == XmlNodeType.CDATA))
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgId").FirstChild.InnerText = pOrgId;
				}
				else
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgId").InnerText = pOrgId;
				}

				if ((objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild != null) &&
					(objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild.NodeType == XmlNodeType.CDATA))
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgDescription").FirstChild.InnerText = pOrgDescription;
				}
				else
				{
					objDefaultXML.SelectSingleNode("/Properties/OrgDescription").InnerText = pOrgDescription;
				}

                pOrgDefXML = objDefaultXML.OuterXml;

				objData = new DataService();

				objData.USER_ORG_Update(pOrgId, pOrgDescription, pOrgDefXML, true);
            }
            catch (Exception e)
            {
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
                throw new Exception("Error: problemas al intentar actualizar una organizacion." +
					"Controle que la conexión al servidor es correcta" + "\n\rDetalle: " + e.ToString());
            }
            finally
            {
				objDefaultXML = null;

                GC.Collect();
            }
        }

		public void OrgDelete(string pOrgId)
		{
			DataService objData;

			try
			{
				objData = new DataService();

				// Passes false as pActivo to the delete procedure.
				objData.USER_ORG_Delete(pOrgId, false);
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw new Exception("Error: problemas al intentar eliminar una organizacion." +
						"Controle que la conexión al servidor es correcta" + "\n\rDetalle: " + e.ToString());
			}
			finally
			{
				GC.Collect();
			}
		}

		public int OrgGetAllCount()
		{
			DataService objData;
			DataTable objDT;

			try
			{
				objDT = new DataTable();

				objData = new DataService();

				objDT.Load(objData.USER_ORG_GetAllCount());

				// Reads the first column of the first row. An empty result throws, and the catch
				// wraps the error.
				return int.Parse(objDT.Rows[0].ItemArray.GetValue(0).ToString());
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw new Exception("Error: problemas al intentar devolver " +
						"cantidad total de organizaciones." +
						"\n\rDetalle: " + e.ToString());
			}
			finally
			{
				objData = null;
			}
		}

		public int OrgGetAllCountByUser(string pUsrId)
		{
			DataService objData;
			DataTable objDT;

			try
			{
				objDT = new DataTable();

				objData = new DataService();

				objDT.Load(objData.USER_ORG_GetAllCountByUser(pUsrId));

				return int.Parse(objDT.Rows[0].ItemArray.GetValue(0).ToString());
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw new Exception("Error: problemas al intentar devolver " +
						"cantidad total de organizaciones." +
						"\n\rDetalle: " + e.ToString());
			}
			finally
			{
				objData = null;
			}
		}

        public DataTable OrgGetAll()
        {
			DataService objData;
            DataTable objDT;

            try
            {
                objDT = new DataTable();

				objData = new DataService();

				objDT.Load(objData.USER_ORG_GetAll());

                return objDT;
            }
            catch (Exception e)
            {
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw new Exception("Error: problemas al intentar traer todas las organizaciones." +
					"\n\rDetalle: " + e.ToString());
            }
            finally
            {
				objData = null;
            }
        }

		public DataTable OrgGetAllByUser(string pUsrId)
		{
			DataService objData;
			DataTable objDT;

			try
			{
				objDT = new DataTable();

				objData = new DataService();

				objDT.Load(objData.USER_ORG_GetAllByUser(pUsrId));

				return objDT;
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw new Exception("Error: problemas al intentar traer todas las organizaciones." +
					"\n\rDetalle: " + e.ToString());
			}
			finally
			{
				objData = null;
			}
		}

        /// <summary>
        /// Builds the filter text passed to USR_OR_GetAllByWhere. For example, pOrgId "ab'c" and
        /// pOrgDescription "" produce " [OrgId] LIKE '%ab''c%' ". When both are empty, an empty
        /// string is passed.
        /// </summary>
        public DataTable OrgGetAllByWhere(string pOrgId, string pOrgDescription)
        {
			DataService objData;
			StringBuilder objSQLWhere;

			string pColumnOrgId = "[OrgId]";
			string pColumnOrgDescription = "[OrgDescription]";

            objSQLWhere = new StringBuilder();

            // A null argument passes this check, and ?? turns it into '%%', which matches any
            // non-null value. Single quotes are doubled, while % and _ in the input keep their
            // LIKE meaning.
            if (pOrgId != string.Empty)
            {
                objSQLWhere.Append(" " + pColumnOrgId + " LIKE '%" + (pOrgId ?? string.Empty).Replace("'", "''") + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                // " AND " is added only when the OrgId condition was already written.
                if (objSQLWhere.ToString() != string.Empty)
                {
                    objSQLWhere.Append(" AND ");
                }

                objSQLWhere.Append(" " + pColumnOrgDescription + " LIKE '%" + (pOrgDescription ?? string.Empty).Replace("'", "''") + "%' ");
            }

            try
            {
                DataTable objDT;

                objDT = new DataTable();

				objData = new DataService();

                objDT.Load(objData.USER_ORG_GetAllByWhere(objSQLWhere.ToString()));

                return objDT;
            }
            catch (Exception e)
            {
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
						throw new Exception("Error: problemas al intentar traer todas las organizaciones filtradas." +
						"\n\rDetalle: " + e.ToString());
            }
            finally
            {
				objData = null;
				objSQLWhere = null;
            }
        }

		public DataTable OrgGetAllByWhereByUser(string pOrgId, string pOrgDescription, string pUsrId)
		{
			DataService objData;
			StringBuilder objSQLWhere;

			// The columns carry the [UsrOrgDefinition] table prefix, unlike OrgGetAllByWhere.
			string pColumnOrgId = "[UsrOrgDefinition].[OrgId]";
			string pColumnOrgDescription = "[UsrOrgDefinition].[OrgDescription]";

			objSQLWhere = new StringBuilder();

			if (pOrgId != string.Empty)
			{
				objSQLWhere.Append(" " + pColumnOrgId + " LIKE '%" + (pOrgId ?? string.Empty).Replace("'", "''") + "%' ");
			}

			if (pOrgDescription != string.Empty)
			{
				if (objSQLWhere.ToString() != string.Empty)
				{
					objSQLWhere.Append(" AND ");
				}

				objSQLWhere.Append(" " + pColumnOrgDescription + " LIKE '%" + (pOrgDescription ?? string.Empty).Replace("'", "''") + "%' ");
			}

			try
			{
				DataTable objDT;

				objDT = new DataTable();

				objData = new DataService();

				objDT.Load(objData.USER_ORG_GetAllByWhereByUser(objSQLWhere.ToString(), pUsrId));

				return objDT;
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw new Exception("Error: problemas al intentar traer todas las organizaciones filtradas." +
						"\n\rDetalle: " + e.ToString());
			}
			finally
			{
				objData = null;
				objSQLWhere = null;
			}
		}

		/// <summary>
		/// Returns true only when a state row exists and its first column parses to false. An
		/// unknown id returns false.
		/// </summary>
		public bool OrgIsInactive(string pOrgId)
		{
			DataTable objDT;
			DataService objData;

			try
			{
				objDT = new DataTable();

				objData = new DataService();

				objDT.Load(objData.USER_ORG_GetState(pOrgId));

				if (objDT.Rows.Count>0)
				{
					return !(bool.Parse(objDT.Rows[0].ItemArray.GetValue(0).ToString()));
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw new Exception("Error: problem when try to return the organization state." +
					"\n\rDetalle: " + e.ToString());
			}
			finally
			{
				objData = null;
				objDT = null;
			}
		}

		/// <summary>
		/// Merges requested organization and unit pairs into the rows the profile already has, then
		/// saves the changes in one call. For example, take rows (A,1,active) and (B,2,inactive),
		/// assigned [(B,2)], unassigned [(A,1)] and default (B,2). Row B gets OrgDefault 1 and
		/// Activo true, row A gets OrgDefault 0 and Activo false, and no row is inserted.
		/// </summary>
		public void UoOrgAddToProf(string pProfId,
			List<string[]> pUosAssigned,
			List<string[]> pUosUnAssigned,
			string[] pOrgDefault)
		{
			DataService objData;
			DataTable objDT;

			bool boolIsToInsert;
			bool boolUpdate = false;
			boolIsToInsert = true;

			try
			{
				objData = new DataService();

				objDT = new DataTable();

				// Each loaded row must have OrgId, UoId, ProfId, OrgDefault and Activo columns.
				// Activo is cast straight to bool, so a DBNull value throws.
				objDT.Load(objData.USR_PF_UoGetAllByProf(pProfId));

				string pOrgId;
				string pUoId;

				for (int i = 0; i < pUosAssigned.Count; i ++)
				{
					boolIsToInsert = true;

					// Trim is applied to the requested pairs and to the row values, but not to
					// pOrgDefault entries, which are compared as given.
					pOrgId = pUosAssigned[i][0].Trim();
					pUoId = pUosAssigned[i][1].Trim();

					foreach (DataRow objRow in objDT.Rows)
					{
						if ((objRow["OrgId"].ToString().Trim() == pOrgId) &&
							(objRow["UoId"].ToString().Trim() == pUoId) &&
							((bool)objRow["Activo"]))
						{
							boolIsToInsert = false;
						}

						// OrgDefault is recomputed for every row on each pass of the assigned
						// loop. If pUosAssigned is empty, defaults stay as loaded.
						if ((objRow["OrgId"].ToString().Trim() == pOrgDefault[0]) &&
							(objRow["UoId"].ToString().Trim() == pOrgDefault[1]))
						{
							objRow["OrgDefault"] = 1;
						}
						else
						{
							objRow["OrgDefault"] = 0;
						}
									
						// Set whenever at least one row exists, so any non-empty table with
						// assigned pairs is saved.
						boolUpdate = true;

						// An inactive matching row is reactivated in place instead of being
						// inserted again.
						if ((objRow["OrgId"].ToString().Trim() == pOrgId) &&
							(objRow["UoId"].ToString().Trim() == pUoId) &&
							(!((bool)objRow["Activo"])))
						{
							objRow["Activo"] = true;
							boolIsToInsert = false;
							boolUpdate = true;
						}
					}

					// Reached when no row, active or inactive, matched the pair. The new row is in
					// Added state and goes to the add procedure.
					if (boolIsToInsert)
					{
						DataRow objNewRow = objDT.NewRow();
						objNewRow["OrgId"] = pOrgId;
						objNewRow["UoId"] = pUoId;
						objNewRow["ProfId"] = pProfId;

						if ((pOrgId == pOrgDefault[0]) && (pUoId == pOrgDefault[1]))
						{
							objNewRow["OrgDefault"] = 1;
						}
						else
						{
							objNewRow["OrgDefault"] = 0;
						}

						objNewRow["Activo"] = true;
						objDT.Rows.Add(objNewRow);
						boolUpdate = true;
					}
				}

				// Unassigning only clears Activo on active matches. Rows are never deleted, and
				// pairs with no match are ignored.
				for (int i = 0; i < pUosUnAssigned.Count; i++)
				{
					pOrgId = pUosUnAssigned[i][0].Trim();
					pUoId = pUosUnAssigned[i][1].Trim();

					foreach (DataRow objRow in objDT.Rows)
					{
						if ((objRow["OrgId"].ToString().Trim() == pOrgId) &&
							(objRow["UoId"].ToString().Trim() == pUoId) &&
							((bool)objRow["Activo"]))
						{
							objRow["Activo"] = false;
							boolUpdate = true;
						}
					}
				}

				// Nothing is saved when no row changed and nothing was inserted.
				if (boolUpdate)
				{
					objData.USR_PF_OrgsUosUpdateByProf(objDT);
				}
			}
			catch (Exception e)
			{
				LogManager.SendToMessageQueue(LogEntityHelper.Fill(e,"UserManager"));
				throw;
			}
			finally
			{
				objData = null;
				objDT = null;
			}
		}

		/// <summary>
		/// Returns true when the validation procedure returns any row. Unlike the other methods, it
		/// wraps the error without logging it.
		/// </summary>
		public bool GetStateUosIsAssigned(string pOrgId)
		{
			DataService objData;
			DataTable objDT;

			try
			{
				objDT = new DataTable();

				objData = new DataService();

				objDT.Load(objData.USR_UT_ValidateUosAssignedByOrg(pOrgId));

				if (objDT.Rows.Count > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				throw new Exception("Error: problem when try to consult the state of a Organization has assignes Operationa Units actives." +
					"\n\rDetail: " + e.ToString());
			}
		}
    }
}
