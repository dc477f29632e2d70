/*
 * Wraps this program's database access for user properties, permission groups and items kept in
 * two parallel sets of procedures, organization and profile assignments, and per-profile
 * verticals; most methods call one stored procedure. The constructor asks a COM component for a
 * connection string, cuts out its Provider clause and keeps the rest in a private field that every
 * public method reads. A DataService therefore either holds a usable string or fails while it is
 * being constructed. Most methods put their arguments into an object array in the order the
 * procedure expects and pass it, with the procedure name, to DataHelper. One method instead builds
 * a SqlDataAdapter to write back an edited DataTable. Failures inside each method's try block are
 * rethrown as a plain Exception whose message holds a description and the original exception's
 * full text, and the original is not set as the inner exception.
 */
using System;
using System.Data;

using Elrevio.LorneZa.Helpers.Data;

using Jalrevik.ToolsInterface;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools;
using System.Xml.Serialization;
using System.IO;

namespace Jalrevik.ToolsInterface
{
	/// <summary>
	/// This is the data logic for all database call.
	/// </summary>
	internal class DataService
	{
		#region Private attributes
		/// <summary>
		/// Holds the connection string built once by the constructor; every database call reads it
		/// through StrCnn, so all calls on one instance use the same string.
		/// </summary>
		string strCnn;

        /// <summary>
        /// Gets or sets the StrCnn.
        /// </summary>
        private string StrCnn
        {
			get { return strCnn; }
			set { strCnn = value;}
		}

		#endregion
		
		#region Constructors and destroyers

      /// <summary>
      /// Because the string is built here, a constructed DataService always has one; if the COM
      /// lookup or the Provider stripping fails, the constructor throws and no instance is created.
      /// </summary>
      public DataService()
        {
			strCnn = BuildCnnString();
		}
		
		#endregion	

		#region Private Methods

        /// <summary>
        /// This method return the connection string access to the database.
        /// </summary>
        /// <returns>Return the string connection.</returns>
        private string BuildCnnString()
		{
            object Esty;
            object[] Params;
            string Cad1,Cad2;
            int Pos1=0;
            int Pos2=0;
            // Cad1 and Cad2 mark the start and end of the clause that is cut: from the first
            // "Provider" through the next semicolon.
            Cad1="Provider";
            Cad2=";";
            Params=new object[1];
            Params[0]="DigitalGate";
            try
            {
                // The connection string comes from a COM component registered under this ProgID,
                // asked for the "DigitalGate" entry; if the component is not registered,
                // the call fails and the failure surfaces through the catch below.
                Esty = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
                string strCnnInfo = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)Esty).InvokeString("GetCnnString", Params);
                // Example: for "Provider=P;Data Source=S;" Pos1 is 0 and Pos2 is 10, so Remove
                // drops 11 characters and leaves "Data Source=S;".
                Pos1 = strCnnInfo.IndexOf(Cad1);
                // Searching from Pos1 finds the semicolon that ends the Provider clause rather
                // than an earlier one; if "Provider" is absent (the match is case-sensitive), Pos1
                // is -1, this call throws ArgumentOutOfRangeException, and the catch rewraps it.
                Pos2 = strCnnInfo.IndexOf(Cad2,Pos1);
                // The stripped string is passed directly to SqlConnection in
                // USER_MSV_SaveVerticalProfUsr, and SqlClient does not accept a Provider keyword;
                // if no semicolon follows the clause, Pos2 is -1, the count is negative and Remove
                // throws.
                return strCnnInfo.Remove(Pos1,Pos2-Pos1+1);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                Params=null;
            }    
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the total count of services.
        /// </summary>
        /// <param name="psztype">The psztype.</param>
        /// <returns>Return a IDataReader with the total count of services.</returns>
        public IDataReader USER_GetAllCountByType (string psztype)
		{ 
			try
			
                {
                // Nothing in this method closes the returned reader, so the caller owns it and
                // should close it when done.
                return DataHelper.SPExecuteDataReader(StrCnn,"USER_PROP_GetAllCount");
                
			}
			catch (Exception ex)
			{
				throw new System.Exception("Error: problemas al intentar traer cantidad total de Servicios.\n\rDetalle: " + ex.ToString());
			}
		}


        /// <summary>
        /// Gets all the properties of a user.
        /// </summary>
        /// <param name="pszUsrId">The pszUsrId.</param>
        /// <returns>Return a UsrTools with the properties of the user.</returns>
        public UsrTools PROP_GetAllByUsrId(string pszUsrId)
        {
         
            try
            {
                string strData;
                List<object> oSpArgsFactory = new List<object>();
                // Calling ToString on a null id throws NullReferenceException inside the try, so a
                // null id comes back as the wrapped exception instead of reaching the procedure;
                // the other methods that call ToString on their arguments behave the same way.
                oSpArgsFactory.Add(pszUsrId.ToString());
                // GetXml writes the DataSet name as the root element and one element per row,
                // named after its table; the renames below expect the names NewDataSet and Table,
                // which a DataSet and its first filled table get when nothing else names them.
                strData = DataHelper.SPExecuteDataSet(StrCnn, "USR_PROP_GetAll", oSpArgsFactory.ToArray()).GetXml();
                // Only the row element tags are renamed, so column names and values that contain
                // "Table" are kept.
                strData=strData.Replace("NewDataSet","UsrTools");
                strData=strData.Replace("<Table>","<WebSite>");
                strData=strData.Replace("</Table>","</WebSite>");
                // If the renamed XML does not match what UsrTools expects, Deserialize throws
                // InvalidOperationException, which the catch rewraps.
                XmlSerializer oXmlSer=new XmlSerializer(typeof(UsrTools));
                StringReader oStrReader=new StringReader(strData);
                return (UsrTools)oXmlSer.Deserialize(oStrReader);
            }
            catch (Exception ex)
            {

                throw new System.Exception("Error: problemas al intentar traer todas los datos de un Servicio.\n\rDetalle: " + ex.ToString());
            }
        }

        public void USER_PROP_ModifyData(int pWSId, string pWSDefinition)
        {
            try
            {
                // The definition is sent as UTF-16 little-endian bytes, so "ab" arrives as the
                // four bytes 61 00 62 00; a null definition makes GetBytes throw before the
                // procedure runs.
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PROP_AddGroupItem", new object[]{pWSId,System.Text.Encoding.Unicode.GetBytes(pWSDefinition)});
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer cantidad total de Servicios.\n\rDetalle: " + ex.ToString());
            }
        }


        
        #region Profiler RightToUiControl Set and Get
        #region RIGHT
        /// <summary>
        /// The group id is sent in its string form as the only argument the procedure receives.
        /// </summary>
        public IDataReader USR_RGT_GetAllItemByGroup(string pszGroupId) 
        { 
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_RGT_RgtItemsGetAllByGrpId", oSpArgsFactory.ToArray());
            }
            catch (Exception ex)
            {

                throw new System.Exception("Error: problemas al intentar traer todas los grupos de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Adds a rights group only when USR_RGT_RgtGroupsGetOne finds no group with that id. It
        /// returns "ok" after the insert and "bad" when the group already exists; a database error
        /// throws instead of returning either value.
        /// </summary>
        public string USR_RGT_ADDNEWGROUP(string pszUsrId, string pszGroupId, string pszGroupDes)
        {
            string szResult = "";
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                DataSet odata = new DataSet();
                odata = DataHelper.SPExecuteDataSet(StrCnn, "USR_RGT_RgtGroupsGetOne", oSpArgsFactory.ToArray());
                // Only the first result table is checked; if the lookup returned no table at all,
                // Tables[0] throws IndexOutOfRangeException, which comes back as the wrapped
                // exception.
                if (odata.Tables[0].Rows.Count == 0)
                {
                    // The insert takes group id, description and user id in that order, the same
                    // order USR_RGT_EDITGROUP sends for the update.
                    List<object> oSpArgsFactory1 = new List<object>();
                    oSpArgsFactory1.Add(pszGroupId.ToString());
                    oSpArgsFactory1.Add(pszGroupDes.ToString());
                    oSpArgsFactory1.Add(pszUsrId.ToString());
                    DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtGroupsAdd", oSpArgsFactory1.ToArray());
                    szResult = "ok";
                }
                else
                {
                    szResult = "bad";
                }
                return szResult;
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar agregar un nuevo  grupos de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns "ok" whenever the procedure call does not throw, even when no group has that id,
        /// because the affected-row count from SPExecuteNonQuery is not examined.
        /// </summary>
        public string USR_RGT_EDITGROUP(string pszUsrId, string pszGroupId, string pszGroupDes)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                oSpArgsFactory.Add(pszGroupDes.ToString());
                oSpArgsFactory.Add(pszUsrId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtGroupsUpdate", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar editar un grupos de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Deletes one group by id; as with the other writers, "ok" only means that no exception
        /// was raised.
        /// </summary>
        public string USR_RGT_DELETEGROUP(string pszGroupId)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtGroupsDel", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar eliminar un grupo de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// The procedure takes no arguments, so which rows it removes is decided entirely by
        /// USR_RGT_RgtGroupsDelAll.
        /// </summary>
        public string USR_RGT_DELETEALLGROUP()
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtGroupsDelAll");
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar eliminar todos los grupos de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// The duplicate check uses group id and item id together through USR_RGT_RgtItemsGetOne;
        /// the result is "ok" or "bad" as in USR_RGT_ADDNEWGROUP.
        /// </summary>
        public string USR_RGT_ADDNEWITEM(string pszUsrId, string pszGroupId, string pszItemId, string pszItemDes, string pszItemDefault)
        {
            string szResult = "";
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                oSpArgsFactory.Add(pszItemId.ToString());
                DataSet odata = new DataSet();

                odata = DataHelper.SPExecuteDataSet(StrCnn, "USR_RGT_RgtItemsGetOne", oSpArgsFactory.ToArray());
                if (odata.Tables[0].Rows.Count == 0)
                {
                    List<object> oSpArgsFactory1 = new List<object>();
                    oSpArgsFactory1.Add(pszGroupId.ToString()); oSpArgsFactory1.Add(pszItemId.ToString()); oSpArgsFactory1.Add(pszItemDes.ToString());
                    // The six arguments go in this order: group, item, description, default, the
                    // literal "1", user. USR_RGT_EDITITEM sends the same order, so a change to
                    // either procedure's parameters must be made in both places.
                    oSpArgsFactory1.Add(pszItemDefault.ToString()); oSpArgsFactory1.Add("1"); oSpArgsFactory1.Add(pszUsrId.ToString());

                    DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtItemsAdd", oSpArgsFactory1.ToArray());
                    szResult = "ok";
                }
                else
                {
                    szResult = "bad";
                }
                return szResult;
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar agregar un item a un grupos de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        public string USR_RGT_EDITITEM(string pszUsrId, string pszGroupId, string pszItemId, string pszItemDes, string pszItemDefault)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString()); oSpArgsFactory.Add(pszItemId.ToString());
                oSpArgsFactory.Add(pszItemDes.ToString()); oSpArgsFactory.Add(pszItemDefault.ToString());
                oSpArgsFactory.Add("1"); oSpArgsFactory.Add(pszUsrId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtItemsUpdate", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar editar un item de un  grupo de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes an item by group id and item id together, the same pair the add method checks
        /// for duplicates.
        /// </summary>
        public string USR_RGT_DELETEITEM(string pszGroupId, string pszItemId)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                oSpArgsFactory.Add(pszItemId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtItemsDel", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar eliminar un item de un grupo de permisos.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Lists every rights group; the returned reader is the caller's to close, as with the
        /// other reader methods.
        /// </summary>
        public IDataReader USR_RGT_GetAll() 
        { 
            try
            {
              
                return DataHelper.SPExecuteDataReader(StrCnn,"USR_RGT_RgtGroupsGetAll");
            }
            catch (Exception ex)
            {

                throw new System.Exception("Error: problemas al intentar traer todas los grupos de permisos.\n\rDetalle: " + ex.ToString());
            }
        }
        #endregion

        #region Access Permission By Verticals
        /// <summary>
        /// The EXT methods repeat the RGT group and item operations one for one against the USR_EXT
        /// procedures, with the same argument orders, duplicate checks and "ok"/"bad" results, so
        /// the two sets can be compared line by line when either one changes.
        /// </summary>
        public IDataReader USR_EXT_GetAll()
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_EXT_ExtGroupsGetAll");
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer todas los grupos de permisos de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }

        public IDataReader USR_EXT_GetAllItemByGroup(string pszGroupId)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_EXT_ExtItemsGetAllByGrpId", oSpArgsFactory.ToArray());
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer todas los items de un grupo de permisos de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Uses the same check-then-insert as USR_RGT_ADDNEWGROUP, against USR_EXT_ExtGroupsGetOne
        /// and USR_EXT_ExtGroupsAdd.
        /// </summary>
        public string USR_EXT_ADDNEWGROUP(string pszUsrId, string pszGroupId, string pszGroupDes)
        {
            string szResult = "";
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                DataSet odata = new DataSet();
                odata = DataHelper.SPExecuteDataSet(StrCnn, "USR_EXT_ExtGroupsGetOne", oSpArgsFactory.ToArray());
                if (odata.Tables[0].Rows.Count == 0)
                {
                    List<object> oSpArgsFactory1 = new List<object>();
                    oSpArgsFactory1.Add(pszGroupId.ToString());
                    oSpArgsFactory1.Add(pszGroupDes.ToString());
                    oSpArgsFactory1.Add(pszUsrId.ToString());
                    DataHelper.SPExecuteNonQuery(StrCnn, "USR_EXT_ExtGroupsAdd", oSpArgsFactory1.ToArray());
                    szResult = "ok";
                }
                else
                {
                    szResult = "bad";
                }
                return szResult;
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar agregar un grupo de permisos a la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }

        public string USR_EXT_EDITGROUP(string pszUsrId, string pszGroupId, string pszGroupDes)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                oSpArgsFactory.Add(pszGroupDes.ToString());
                oSpArgsFactory.Add(pszUsrId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_EXT_ExtGroupsUpdate", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar editar un grupo de permisos de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }

        public string USR_EXT_DELETEGROUP(string pszGroupId)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_EXT_ExtGroupsDel", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar elimianr un grupo de permisos de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }

        public string USR_EXT_DELETEALLGROUP()
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_EXT_ExtGroupsDelAll");
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar eliminar los grupos de permisos de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Checks for duplicates on the group and item pair through USR_EXT_ExtItemsGetOne before
        /// the six-argument insert, which has the literal "1" in fifth place as the update does.
        /// </summary>
        public string USR_EXT_ADDNEWITEM(string pszUsrId, string pszGroupId, string pszItemId, string pszItemDes, string pszItemDefault)
        {
            string szResult = "";
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                oSpArgsFactory.Add(pszItemId.ToString());
                DataSet odata = new DataSet();

                odata = DataHelper.SPExecuteDataSet(StrCnn, "USR_EXT_ExtItemsGetOne", oSpArgsFactory.ToArray());
                if (odata.Tables[0].Rows.Count == 0)
                {
                    List<object> oSpArgsFactory1 = new List<object>();
                    oSpArgsFactory1.Add(pszGroupId.ToString()); oSpArgsFactory1.Add(pszItemId.ToString()); oSpArgsFactory1.Add(pszItemDes.ToString());
                    oSpArgsFactory1.Add(pszItemDefault.ToString()); oSpArgsFactory1.Add("1"); oSpArgsFactory1.Add(pszUsrId.ToString());

                    DataHelper.SPExecuteNonQuery(StrCnn, "USR_EXT_ExtItemsAdd", oSpArgsFactory1.ToArray());
                    szResult = "ok";
                }
                else
                {
                    szResult = "bad";
                }
                return szResult;
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar agregar un item a un grupos de permisos en la nueva estructra.\n\rDetalle: " + ex.ToString());
            }
        }

        public string USR_EXT_EDITITEM(string pszUsrId, string pszGroupId, string pszItemId, string pszItemDes, string pszItemDefault)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString()); oSpArgsFactory.Add(pszItemId.ToString());
                oSpArgsFactory.Add(pszItemDes.ToString()); oSpArgsFactory.Add(pszItemDefault.ToString());
                oSpArgsFactory.Add("1"); oSpArgsFactory.Add(pszUsrId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_EXT_ExtItemsUpdate", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar editar un item de un grupo de permisos de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }

        public string USR_EXT_DELETEITEM(string pszGroupId, string pszItemId)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszGroupId.ToString());
                oSpArgsFactory.Add(pszItemId.ToString());
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_EXT_ExtItemsDel", oSpArgsFactory.ToArray());
                return "ok";
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar eliminar los item de un grupo de permisos de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
        }
        #endregion

        #endregion

        #region Add Users by Organization
        /// <summary>
        /// These three readers each filter by one more key: none, then an organization id, then a
        /// Uo id together with its organization id.
        /// </summary>
        public IDataReader USR_MSV_GetAllOrg()
        {
            try
            {

                return DataHelper.SPExecuteDataReader(StrCnn, "[USR_MSV_GetAllOrg]");
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer las organizaciones activas.\n\rDetalle: " + ex.ToString());
            }
        }

        public IDataReader USR_MSV_GetAllUoByOrg(string pszOrgId)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                oSpArgsFactory.Add(pszOrgId.ToString());
                return DataHelper.SPExecuteDataReader(StrCnn, "[USR_MSV_GetAllUoByOrg]", oSpArgsFactory.ToArray());
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer todos los uo activa de una organizacion.\n\rDetalle: " + ex.ToString());
            }
        }

        public IDataReader USR_MSV_GetAllPrfByUo(string pszUoId,string pszOrgId)
        {
            try
            {
                List<object> oSpArgsFactory = new List<object>();
                // The Uo id goes first and the organization id second, the reverse of the order in
                // which USER_MSV_SaveOrgUoProfUsr takes organization and Uo.
                oSpArgsFactory.Add(pszUoId.ToString());
                oSpArgsFactory.Add(pszOrgId.ToString());
                return DataHelper.SPExecuteDataReader(StrCnn, "[USR_MSV_GetAllPrfByUo]", oSpArgsFactory.ToArray());
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer los perfiles de un UO y una Organizacion.\n\rDetalle: " + ex.ToString());
            }
        }

        public void USER_MSV_SaveOrgUoProfUsr(string pszOrg, string pszUo, string pszProf, string pszUsr)
        {
            try
            {
                // The arguments are passed in organization, Uo, profile, user order with no
                // ToString call, so a null value is handed to DataHelper unchanged instead of
                // failing here.
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_MSV_SaveOrgUoProfUsr", new object[] { pszOrg, pszUo, pszProf, pszUsr });
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer guardar un usuario masivo" + ex.ToString());
            }
        }

        public void USER_MSV_SaveVerticalProfUsr(DataTable pDT, string pszProfId)
        {
            // The connection and command are created before the try, so an invalid connection
            // string throws here without the wrapping that the other failures get.
            System.Data.SqlClient.SqlConnection Cnn = new System.Data.SqlClient.SqlConnection(StrCnn);
            System.Data.SqlClient.SqlDataAdapter MasterAdapter;
            System.Data.SqlClient.SqlCommand selectCommand;
            System.Data.SqlClient.SqlParameter param;
            // The profile id is the procedure's only parameter; this is the same procedure
            // VTL_PF_UserVerticalGetAllByProf reads, so the adapter's schema and generated
            // commands come from those rows.
            param = new System.Data.SqlClient.SqlParameter("pProfId", System.Data.SqlDbType.VarChar, 250, "ProfId");
            param.Value = pszProfId;
            selectCommand = new System.Data.SqlClient.SqlCommand();
            selectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            selectCommand.CommandText = "VTL_PF_UserVerticalGetAllByProf";
            selectCommand.Parameters.Add(param);
            selectCommand.Connection = Cnn;
            try
            {
                // SqlCommandBuilder derives INSERT, UPDATE and DELETE commands from the select's
                // result schema and supplies them while Update runs, so Update must stay inside
                // the builder's using; updating or deleting rows needs a key column in that
                // result.
                using (MasterAdapter = new System.Data.SqlClient.SqlDataAdapter(selectCommand))
                using (new System.Data.SqlClient.SqlCommandBuilder(MasterAdapter))
                {
                    // Update applies each row of pDT by its RowState: Added rows are inserted,
                    // Modified rows updated, Deleted rows deleted and Unchanged rows skipped; the
                    // adapter opens the closed connection for the call and closes it afterward.
                    MasterAdapter.Update(pDT);
                }

            }

            catch (Exception ex)
            {
                {
                    throw new System.Exception("Error: problemas al intentar traer guardar un usuario masivo" + ex.ToString());
                }
            }
            finally
            {
               
                pDT = null;
                MasterAdapter = null;
                selectCommand = null;
                param = null;
                Cnn = null;
            }
        }
        public void USER_MSV_SaveOrgUsr(string pszOrg, string pszUsr)
        {
            try
            {
                // Stores an organization and user pair through its own procedure, separate from
                // the four-value save above.
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_MSV_SaveOrgUsr", new object[] { pszOrg, pszUsr });
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problemas al intentar traer guardar un usuario masivo" + ex.ToString());
            }
        }
        #endregion

        #region User Verticals
        public IDataReader VTL_PF_UserVerticalGetAllByProf(string pProfId)
        {
            try
            {
                // Reads through the same procedure that USER_MSV_SaveVerticalProfUsr uses as its
                // select command, so the rows returned here have the shape that method writes
                // back.
                return DataHelper.SPExecuteDataReader(StrCnn, "VTL_PF_UserVerticalGetAllByProf", new object[] { pProfId });
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error: problems when trying to return all the users by one profile assigned to Verticals.\n\rDetail: " + ex.ToString());
            }
        }
        #endregion

        #endregion
    }
}
