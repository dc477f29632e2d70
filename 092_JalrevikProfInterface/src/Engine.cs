/*
 * Manages profile records in a database. Adding or updating a profile writes its id and
 * description into an XML definition, encodes that as UTF-16 bytes, and stores it through
 * DataService. The second Add overload also saves the profile's organization/unit assignments and
 * hands the same definition to the rights engine. Add first reads the stored state of the id, so
 * an existing inactive profile is updated and reactivated rather than inserted again. The read
 * methods return tables, counts, a deserialized Profiles object or an XML node. All public methods
 * except GetStateProfileIsAssigned and the two IsInDefaultProfile checks send caught exceptions to
 * the log queue before rethrowing them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Xml;
using System.Transactions;

using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;

using Jalrevik.UsrSettings;

namespace Jalrevik.ProfInterface
{
    /// <summary>
    /// Holds no fields. Each method creates its own DataService, and where needed its own
    /// ProfilesConfig, so calls share no state through an Engine instance.
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Creates a profile from plain values, or reactivates an inactive one with the same id.
        /// pProfParent is kept only when pProfIsPosition is true.
        /// </summary>
        public void Add(string pProfId, 
                        string pProfDescription,
                        string pProfParent,
                        bool pProfIsPosition)
        {
            DataService dataService;
            XmlNode nodeRoot;
            DataTable dtbStateActive;
            string xmlDef;
            
            // The database takes the position flag as an int, so true is stored as 1 and false as
            // 0.
            int profIsPosition = 0;
            

            try
            {
                //se capta el xml de la definición del profile
                nodeRoot = new ProfilesConfig().DefaultDefinitionGet();

                //Antes de grabar con texto, hay que averiguar si el valor tiene textos
                if (nodeRoot.SelectSingleNode("/Properties/ProfId").FirstChild != null
                    && nodeRoot.SelectSingleNode("/Properties/ProfId").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    // When the element's first child is a CDATA section, the id goes into that
                    // section and stays unescaped. For example, "A&B" is written out as "A&B"
                    // inside CDATA, whereas setting the element's InnerText would serialize it as
                    // "A&amp;B".
                    nodeRoot.SelectSingleNode("/Properties/ProfId").FirstChild.InnerText = pProfId;
                }
                else
                {
                    // Without a CDATA child, InnerText replaces all of the element's existing
                    // content with a single text node.
                    nodeRoot.SelectSingleNode("/Properties/ProfId").InnerText = pProfId;
                }

                //Antes de grabar con texto, hay que averiguar si el valor tiene textos
                if (nodeRoot.SelectSingleNode("/Properties/ProfDescription").FirstChild != null
                    && nodeRoot.SelectSingleNode("/Properties/ProfDescription").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    nodeRoot.SelectSingleNode("/Properties/ProfDescription").FirstChild.InnerText = pProfDescription;
                }
                else
                {
                    nodeRoot.SelectSingleNode("/Properties/ProfDescription").InnerText = pProfDescription;
                }                

                // Captured only after both fields are set, so the stored definition carries the
                // new id and description.
                xmlDef = nodeRoot.OuterXml;

                if (pProfIsPosition)
                {
                    profIsPosition = 1;
                }

                // Only position profiles keep a parent; for example, a non-position profile passed
                // parent "P1" is stored with "". The comparison is against string.Empty, so a null
                // parent passes through unchanged.
                if (!pProfIsPosition && pProfParent != string.Empty)
                {
                    pProfParent = string.Empty;
                }
                
                //Realiza operaciones a BD
                dataService = new DataService();
                dtbStateActive = new DataTable();

                //Consultar si ya existe un perfil con el id ingresado pero en estado desactivo
                 dtbStateActive.Load(dataService.USR_PF_GetState(pProfId));

                 // The update path is taken only when a row exists and its state parses to false.
                 // For example, state text "False" gives update, while "True" or no row gives add.
                 // Text that bool.Parse cannot read throws FormatException, which is logged and
                 // rethrown.
                 if (dtbStateActive.Rows.Count > 0 && !bool.Parse(dtbStateActive.Rows[0].ItemArray.GetValue(0).ToString()))
                {
                    // Overwrites the inactive record with the new values, passing true as the
                    // final argument.
                    dataService.USR_PF_Update(pProfId,
                        pProfDescription,
                        Encoding.Unicode.GetBytes(xmlDef),
                        pProfParent,
                        profIsPosition,
                        true);                    
                }
                 else
                {
                    // Reached both for a new id and for an id whose stored state is true.
                    dataService.USR_PF_Add(pProfId,
                    pProfDescription,
                    Encoding.Unicode.GetBytes(xmlDef),
                    pProfParent,
                    profIsPosition,
                    true);                    
                }
            }
            catch (Exception ex)
            {
                // Logs under the "UserManager" source, then rethrows with the original stack
                // trace.
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw;
            }
            finally
            {
                // Runs on success and on failure; it clears the locals and forces a garbage
                // collection.
                dataService = null;
                nodeRoot = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Adds a profile with its organization/unit assignments and rights. Only pProfile[0] is
        /// used. Each entry of pUosAssigned is {OrgId, UoId}; pOrgDefault has the same shape and
        /// marks the default pair; pUsrIdLogin is passed on to the rights engine.
        /// </summary>
        public void Add(Profiles pProfile,
                        List<string[]> pUosAssigned,
                        string[] pOrgDefault,
                        string pUsrIdLogin) 
        {
            DataService dataService;
            Jalrevik.ProfRights.Engine engProfRight;
            XmlNode nodeRoot;
            
            try
            {
                //se capta el xml de la definición del profile
                nodeRoot = new ProfilesConfig().DefaultDefinitionGet();

                //Antes de grabar con texto, hay que averiguar si el valor tiene textos
                if (nodeRoot.SelectSingleNode("/Properties/ProfId").FirstChild != null
                    && nodeRoot.SelectSingleNode("/Properties/ProfId").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    // Same CDATA-aware write as the string overload, using the id from the first
                    // profile entry.
                    nodeRoot.SelectSingleNode("/Properties/ProfId").FirstChild.InnerText = pProfile[0].ProfId;
                }
                else
                {
                    nodeRoot.SelectSingleNode("/Properties/ProfId").InnerText = pProfile[0].ProfId;
                }

                //Antes de grabar con texto, hay que averiguar si el valor tiene textos
                if (nodeRoot.SelectSingleNode("/Properties/ProfDescription").FirstChild != null
                    && nodeRoot.SelectSingleNode("/Properties/ProfDescription").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    nodeRoot.SelectSingleNode("/Properties/ProfDescription").FirstChild.InnerText = pProfile[0].ProfDescription;
                }
                else
                {
                    nodeRoot.SelectSingleNode("/Properties/ProfDescription").InnerText = pProfile[0].ProfDescription;
                }                             

                // Stored on the entity so the same bytes go to the database and, decoded back with
                // the same encoding, to ProfSetRgtFromXmlDef. The caller's entity sees this
                // change.
                pProfile[0].ProfDefinition = Encoding.Unicode.GetBytes(nodeRoot.OuterXml);

                // ProfIsPosition 0 means "not a position", so any parent is cleared, as in the
                // other overload.
                if (pProfile[0].ProfIsPosition == 0 && pProfile[0].ProfParent != string.Empty)
                {
                    pProfile[0].ProfParent = string.Empty;
                }
                
                //Realiza operaciones a BD
                dataService = new DataService();

                DataTable dtbPrfOrgsUos;
                DataRow datNewRow;
                DataTable dtbStateActive;

                dtbPrfOrgsUos = new DataTable();
                // Loading the existing assignments gives the table its columns, which NewRow
                // needs. Rows added below sit after the loaded ones, and the whole table is sent
                // to USR_PF_OrgsUosUpdateByProf.
                dtbPrfOrgsUos.Load(dataService.USR_PF_OrgsUosGetAllByProf(pProfile[0].ProfId));

                // An empty pUosAssigned adds no rows, and only the loaded rows are sent.
                for (int i = 0; i < pUosAssigned.Count; i++)
			    {
                    datNewRow = dtbPrfOrgsUos.NewRow();

                    datNewRow["OrgId"] = pUosAssigned[i][0];
                    datNewRow["UoId"] = pUosAssigned[i][1];
                    datNewRow["ProfId"] = pProfile[0].ProfId;
				    // The default mark needs both OrgId and UoId to match, with case-sensitive
				    // string equality. For example, with default {"O1","U2"}, the entry
				    // {"O1","U2"} gets 1 and {"O1","U3"} gets 0. Every matching entry gets 1.
				    if (pUosAssigned[i][0] == pOrgDefault[0] && pUosAssigned[i][1] == pOrgDefault[1])
				    {
				        datNewRow["OrgDefault"] = 1;
				    }
				    else
				    {
                        datNewRow["OrgDefault"] = 0;
				    }
				    
                    // Every newly added assignment row is marked active.
                    datNewRow["Activo"] = true;

                    dtbPrfOrgsUos.Rows.Add(datNewRow);
			    }

                // Instancia para la creacion de los permisos de un perfil
                engProfRight = new Jalrevik.ProfRights.Engine();

                //Consultar si ya existe un perfil con el id ingresado pero en estado desactivo
                dtbStateActive = new DataTable();
                
                // The same state lookup as the string overload decides whether to reactivate or
                // insert.
                dtbStateActive.Load(dataService.USR_PF_GetState(pProfile[0].ProfId));

                if (dtbStateActive.Rows.Count > 0 && !bool.Parse(dtbStateActive.Rows[0].ItemArray.GetValue(0).ToString()))
                {
                    // In this branch the update, the assignment update and the rights call run
                    // outside any TransactionScope created here.
                    dataService.USR_PF_Update(pProfile[0].ProfId,
                                              pProfile[0].ProfDescription,
                                              pProfile[0].ProfDefinition,
                                              pProfile[0].ProfParent,
                                              pProfile[0].ProfIsPosition,
                                              true);

                    //se actualiza la asignación de organizaciones y unidades organizacionales a un perfil
                    dataService.USR_PF_OrgsUosUpdateByProf(dtbPrfOrgsUos);

                    //se agregan los permisos de un perfil
                    engProfRight.ProfSetRgtFromXmlDef(Encoding.Unicode.GetString(pProfile[0].ProfDefinition),
                                                      pProfile[0].ProfId,
                                                      pUsrIdLogin);
                }
                else
                {
                    /*Si ya existe un perfil (ya sea activado o desactivado) y se cruza un rollback de las entidades de un usuario
                     se obtiene un  error por PK, por lo que es necesario implementar transacciones en esta operación*/
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        //Se agregan los profiles a las bd User
                        dataService.USR_PF_Add(pProfile[0].ProfId,
                        pProfile[0].ProfDescription,
                        pProfile[0].ProfDefinition,
                        pProfile[0].ProfParent,
                        pProfile[0].ProfIsPosition,
                        true);

                        //se actualiza la asignación de organizaciones y unidades organizacionales a un perfil
                        dataService.USR_PF_OrgsUosUpdateByProf(dtbPrfOrgsUos);

                        //se agregan los permisos de un perfil
                        engProfRight.ProfSetRgtFromXmlDef(Encoding.Unicode.GetString(pProfile[0].ProfDefinition),
                                                          pProfile[0].ProfId,
                                                          pUsrIdLogin);

                        // Commits the scope. If any of the three calls throws first, the scope is
                        // disposed uncompleted and work enlisted in it is rolled back. RequiresNew
                        // keeps this work apart from any transaction the caller already has open.
                        scope.Complete();
                    }                    
                }
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw;
            }
            finally
            {
                dataService = null;
                nodeRoot = null;
                // Clearing the parameter only drops this method's reference. The caller's Profiles
                // object keeps the changed ProfDefinition and ProfParent.
                pProfile = null;

                GC.Collect();
            }
        }

        /// <summary>
        /// Rewrites the id and description inside the profile's stored definition and saves the
        /// profile. The definition is read from the database through GetOne, not taken from
        /// pProfile, so other parts of the stored XML are kept.
        /// </summary>
        public void Update(Profiles pProfile)
        {
            try
            {
                //se capta el xml que se encuentra en la base de datos
                XmlDocument myXmlDocument = new XmlDocument();
                // The stored bytes are decoded as UTF-16, matching how Add encodes them. If GetOne
                // yields no profile, indexing [0] throws, and the exception is logged and wrapped
                // below.
                myXmlDocument.LoadXml(Encoding.Unicode.GetString(this.GetOne(pProfile[0].ProfId)[0].ProfDefinition));

                //Antes de grabar con texto, hay que averiguar si el valor tiene textos
                if (myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfId").FirstChild != null
                    && myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfId").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfId").FirstChild.InnerText = pProfile[0].ProfId;
                }
                else
                {
                    myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfId").InnerText = pProfile[0].ProfId;
                }

                //Antes de grabar con texto, hay que averiguar si el valor tiene textos
                if (myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfDescription").FirstChild != null
                    && myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfDescription").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfDescription").FirstChild.InnerText = pProfile[0].ProfDescription;
                }
                else
                {
                    myXmlDocument.SelectSingleNode("ProfDefinition/Properties/ProfDescription").InnerText = pProfile[0].ProfDescription;
                }                             

                // Re-encoded and written back onto the caller's entity before the update call.
                pProfile[0].ProfDefinition = Encoding.Unicode.GetBytes(myXmlDocument.OuterXml);

                // Same rule as Add: a profile with ProfIsPosition 0 keeps no parent.
                if (pProfile[0].ProfIsPosition == 0 && pProfile[0].ProfParent != string.Empty)
                {
                    pProfile[0].ProfParent = string.Empty;
                }

                DataService dataService = new DataService();

                // Passes true as the final argument, as both Add paths do.
                dataService.USR_PF_Update(pProfile[0].ProfId,
                                          pProfile[0].ProfDescription,
                                          pProfile[0].ProfDefinition,
                                          pProfile[0].ProfParent,
                                          pProfile[0].ProfIsPosition,
                                          true);
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                // The new exception carries only the original's text (ex.ToString()), not the
                // original as InnerException, so callers see a plain Exception type.
                throw new Exception("Error: problems when try to update a Profile. Please check the connection with the server\n\rDetail: " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Writes pProfile[0].ProfDefinition exactly as given. Unlike Update, it does not sync the
        /// id or description inside the XML.
        /// </summary>
        public void UpdateDefinition(Profiles pProfile)
        {
            try
            {
                DataService dataService = new DataService();

                dataService.USR_PF_UpdateDefinition(pProfile[0].ProfId,
                                                    pProfile[0].ProfDefinition);
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problems when try to update a Profile. Please check the connection with the server\n\rDetail: " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        public void Delete(string pProfId)
        {
            try
            {
                DataService dataService = new DataService();

                // Passes false as the second argument, where the add and update calls pass true in
                // their final position.
                dataService.USR_PF_Delete(pProfId, false);
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problems when try to delete a Profile. Please check the connection with the server\n\rDetail: " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Loads one profile by id and turns the DataSet into a Profiles object by renaming its XML
        /// to match that type.
        /// </summary>
        public Profiles GetOne(string pPrfId)
        {
            try
            {
                DataService dataService = new DataService();

                // GetXml wraps rows as <NewDataSet><Table>…</Table></NewDataSet> and writes byte[]
                // columns such as the definition as base64. XmlSerializer reads base64 back into
                // byte[].
                string result = dataService.USR_PF_GetOne(pPrfId).GetXml();
                
                // For example, "<NewDataSet><Table><ProfId>A</ProfId></Table></NewDataSet>"
                // becomes "<Profiles><Profile><ProfId>A</ProfId></Profile></Profiles>", the
                // element names the deserializer is then given.
                result = result.Replace("NewDataSet", "Profiles");
                result = result.Replace("<Table>", "<Profile>");
                result = result.Replace("</Table>", "</Profile>");

                System.Xml.Serialization.XmlSerializer xmlSerializerProfiles =
                    new System.Xml.Serialization.XmlSerializer(typeof(Profiles));

                System.IO.StringReader stringReader = new System.IO.StringReader(result);

                return (Profiles)xmlSerializerProfiles.Deserialize(stringReader);
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw;
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns the stored state flag for the trimmed id. True is the value Add treats as
        /// active. A missing profile returns false, the same as an inactive one.
        /// </summary>
        public bool GetOneState(string pPrfId)
        {           
            DataTable dtbPrfState;
            DataService dataService = new DataService();
            dtbPrfState = new DataTable();
            bool stateInActive = false;

            try
            {
                dtbPrfState.Load(dataService.USR_PF_GetState(pPrfId.Trim()));

                if (dtbPrfState.Rows.Count > 0)
                {
                    // Only the first column of the first row is read. It must be text that
                    // bool.Parse accepts, such as "True" or "False".
                    stateInActive = bool.Parse(dtbPrfState.Rows[0].ItemArray.GetValue(0).ToString());
                } 
                return stateInActive;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw;
            }
            finally
            {
                // Unlike most other methods, this one does not force a garbage collection.
                dtbPrfState = null;
                dataService = null;
            }
        }

        /// <summary>
        /// Loads every row USR_PF_GetAll returns into a new table; DataTable.Load reads the reader
        /// to the end.
        /// </summary>
        public DataTable GetAll()
        {
            try
            {

                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAll());

                return dtbProfiles;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                // Wrapped like Update's error, keeping only the original's text.
                throw new Exception("Error: problem to try return all actives Profiles.\n\rDetail: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Same load pattern as GetAll, over USR_PF_GetAllRes.
        /// </summary>
        public DataTable GetAllRes()
        {

            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllRes());

                return dtbProfiles;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problem to try return all actives Profiles (res).\n\rDetail: " + ex.ToString());
            }
            finally
            {
            }
        }
             
        /// <summary>
        /// Same load pattern, with the user id passed straight to the procedure.
        /// </summary>
        public DataTable GetAllByUser(string pUsrId) 
        {
            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllByUser(pUsrId));

                return dtbProfiles;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problem to try return all actives Profiles.\n\rDetail: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Reads a single count from the first column of the first row. No row makes Rows[0] throw,
        /// and non-numeric text makes int.Parse throw; both surface as the wrapped exception.
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllCount());

                return int.Parse(dtbProfiles.Rows[0].ItemArray.GetValue(0).ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problems to try return count of actives Profiles.\n\rDetail: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Same single-value count as GetAllCount, scoped by user id.
        /// </summary>
        public int GetAllCountByUser(string pUsrId)
        {
            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllCountByUser(pUsrId));

                return int.Parse(dtbProfiles.Rows[0].ItemArray.GetValue(0).ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problems to try return count of actives Profiles.\n\rDetail: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Builds a WHERE fragment of substring matches and passes it as text to
        /// USR_PF_GetAllByWhere. For example, id "adm" and description "O'Neil" give " [ProfId]
        /// LIKE '%adm%'  AND  [ProfDescription] LIKE '%O''Neil%' ". With both inputs empty, an
        /// empty string is passed.
        /// </summary>
        public DataTable GetAllByWhere(string pProfId, string pProfDescription)
        {            
            string columnProfId = "[ProfId]";
            string columnProfDescription = "[ProfDescription]";

            StringBuilder strWhere = new StringBuilder();
            // An empty value adds no condition. A null value passes this test, escapes to null and
            // yields LIKE '%%'.
            if (pProfId != string.Empty)
            {
                strWhere.Append(" " + columnProfId + " LIKE '%" + EscapeSqlLiteral(pProfId) + "%' ");
            }
            if (pProfDescription != string.Empty)
            {
                // An AND is added only when the id condition is already present, so a lone
                // description filter has no leading AND.
                if (strWhere.ToString() != string.Empty)
                {
                    strWhere.Append(" AND ");
                }
                strWhere.Append(" " + columnProfDescription + " LIKE '%" + EscapeSqlLiteral(pProfDescription) + "%' ");
            }

            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllByWhere(strWhere.ToString()));

                return dtbProfiles;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: Error: problems when try to return all Profiles by filter.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                strWhere = null;
            }
        }

        public DataTable GetAllByWhereByUser(string pProfId, string pProfDescription, string pUsrId)
        {            
            // Column names are qualified with the table name here, while GetAllByWhere uses bare
            // column names. The rest of the fragment is built the same way.
            string columnProfId = "[UsrProfDefinition].[ProfId]";
            string columnProfDescription = "[UsrProfDefinition].[ProfDescription]";

            StringBuilder strWhere = new StringBuilder();
            if (pProfId != string.Empty)
            {
                strWhere.Append(" " + columnProfId + " LIKE '%" + EscapeSqlLiteral(pProfId) + "%' ");
            }
            if (pProfDescription != string.Empty)
            {
                if (strWhere.ToString() != string.Empty)
                {
                    strWhere.Append(" AND ");
                }
                strWhere.Append(" " + columnProfDescription + " LIKE '%" + EscapeSqlLiteral(pProfDescription) + "%' ");
            }

            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                // The user id goes to the procedure as its own argument, separate from the WHERE
                // text.
                dtbProfiles.Load(dataService.USR_PF_GetAllByWhereByUser(strWhere.ToString(), pUsrId));

                return dtbProfiles;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: Error: problems when try to return all Profiles by filter.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                strWhere = null;
            }
        }

        /// <summary>
        /// Builds the same fragment as GetAllByWhere and reads back one count. Keeping the two
        /// builders identical keeps a count in step with its list.
        /// </summary>
        public int GetAllCountByWhere(string pProfId, string pProfDescription)
        {
            string columnProfId = "[ProfId]";
            string columnProfDescription = "[ProfDescription]";

            StringBuilder strWhere = new StringBuilder();
            if (pProfId != string.Empty)
            {
                strWhere.Append(" " + columnProfId + " LIKE '%" + EscapeSqlLiteral(pProfId) + "%' ");
            }
            if (pProfDescription != string.Empty)
            {
                if (strWhere.ToString() != string.Empty)
                {
                    strWhere.Append(" AND ");
                }
                strWhere.Append(" " + columnProfDescription + " LIKE '%" + EscapeSqlLiteral(pProfDescription) + "%' ");
            }

            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllCountByWhere(strWhere.ToString()));

                return int.Parse(dtbProfiles.Rows[0].ItemArray.GetValue(0).ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problems when try to return total count of Profiles by filter.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                strWhere = null;
            }
        }

        /// <summary>
        /// Same table-qualified fragment as GetAllByWhereByUser, returning a single count.
        /// </summary>
        public int GetAllCountByWhereByUser(string pProfId, string pProfDescription, string pUsrId)
        {
            string columnProfId = "[UsrProfDefinition].[ProfId]";
            string columnProfDescription = "[UsrProfDefinition].[ProfDescription]";

            StringBuilder strWhere = new StringBuilder();
            if (pProfId != string.Empty)
            {
                strWhere.Append(" " + columnProfId + " LIKE '%" + EscapeSqlLiteral(pProfId) + "%' ");
            }
            if (pProfDescription != string.Empty)
            {
                if (strWhere.ToString() != string.Empty)
                {
                    strWhere.Append(" AND ");
                }
                strWhere.Append(" " + columnProfDescription + " LIKE '%" + EscapeSqlLiteral(pProfDescription) + "%' ");
            }

            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllCountByWhereByUser(strWhere.ToString(), pUsrId));

                return int.Parse(dtbProfiles.Rows[0].ItemArray.GetValue(0).ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problems when try to return total count of Profiles by filter.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                strWhere = null;
            }
        }

        /// <summary>
        /// Same load pattern as GetAll; the rows feed GetAllPositionNode.
        /// </summary>
        public DataTable GetAllPosition()
        {
            try
            {

                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_PF_GetAllPosition());

                return dtbProfiles;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problem to try return all actives Profiles with position.\n\rDetail: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Turns the position profiles into
        /// &lt;Profiles&gt;&lt;Profile&gt;&lt;PrfId&gt;id&lt;/PrfId&gt;&lt;Parent&gt;parent&lt;/Parent&gt;&lt;/Profile&gt;…&lt;/Profiles&gt;,
        /// with each value in a CDATA section. Note the element name PrfId, not ProfId.
        /// </summary>
        public XmlNode GetAllPositionNode()
        {
            DataTable dtbProfiles;
            XmlDocument myXmlDocument;
            XmlNode nodeMyRoot;

            try
            {
                dtbProfiles = new DataTable();
                myXmlDocument = new XmlDocument();

                // Replaces the empty table created just above with the query result.
                dtbProfiles = this.GetAllPosition();
                nodeMyRoot = myXmlDocument.CreateElement("Profiles");
                myXmlDocument.AppendChild(nodeMyRoot);

                // Define the nodes and subnodes of the xml document.
                XmlNode nodeProfile;
                XmlNode nodePrfId;
                XmlNode nodePrfParent;
                XmlCDataSection nodeMyCDATA;

                foreach (DataRow row in dtbProfiles.Rows)
                {
                    nodeProfile = myXmlDocument.CreateElement("Profile");
                    nodePrfId = myXmlDocument.CreateElement("PrfId");
                    nodePrfParent = myXmlDocument.CreateElement("Parent");
                    // One CDATA node is reused for both values. It is cloned into PrfId before its
                    // text changes to the parent, so each element gets its own copy. A database
                    // null in ProfParent becomes empty text.
                    nodeMyCDATA = myXmlDocument.CreateCDataSection(row["ProfId"].ToString());
                    nodePrfId.AppendChild(nodeMyCDATA.CloneNode(true));

                    nodeMyCDATA.InnerText = row["ProfParent"].ToString();

                    nodePrfParent.AppendChild(nodeMyCDATA.CloneNode(true));

                    nodeProfile.AppendChild(nodePrfId.CloneNode(true));
                    nodeProfile.AppendChild(nodePrfParent.CloneNode(true));

                    // Each appended node is a deep clone, so clearing the loop variables
                    // afterwards does not affect the tree.
                    nodeMyRoot.AppendChild(nodeProfile.CloneNode(true));

                    nodeProfile = null;
                    nodePrfId = null;
                    nodePrfParent = null;
                    nodeMyCDATA = null;
                }

                // The returned clone still has myXmlDocument as its OwnerDocument. To add it to
                // another XmlDocument, a caller must import it there first.
                return nodeMyRoot.CloneNode(true);
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problem to try return all actives Profiles with position.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                nodeMyRoot = null;
                myXmlDocument = null;
                dtbProfiles = null;
            }
        }

        /// <summary>
        /// Returns true when USR_UT_ValidateProfileAssigned yields at least one row for the id.
        /// Failures are wrapped but not sent to the log queue.
        /// </summary>
        public bool GetStateProfileIsAssigned(string pProfId)
        {
            try
            {
                DataTable dtbProfiles = new DataTable();
                DataService dataService = new DataService();

                dtbProfiles.Load(dataService.USR_UT_ValidateProfileAssigned(pProfId));


                if (dtbProfiles.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the state of a Profile is assigned.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Streams the users returned for the trimmed profile id and returns true at the first row
        /// whose trimmed UsrId equals the trimmed pUsrId. The comparison is case-sensitive.
        /// </summary>
        public Boolean GetUserIsInDefaultProfile(string pProfId, string pUsrId)
        {
            IDataReader dtrUsers = null;
            DataService dataService = new DataService();

            try
            {
                dtrUsers = dataService.USR_PF_UserGetAllByProfDefault(pProfId.Trim());
                while (dtrUsers.Read())
                {
                    if (dtrUsers["UsrId"].ToString().Trim() == pUsrId.Trim())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the users assigned by one default profile.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                // The finally block disposes the reader on every exit, including the early return
                // inside the loop.
                if (dtrUsers != null)
                {
                    dtrUsers.Dispose();
                }
                dtrUsers = null;
                dataService = null;
            }
        }

        /// <summary>
        /// Uses the same procedure as GetUserIsInDefaultProfile, but a row matches only when both
        /// its trimmed OrgId and UoId equal the given values.
        /// </summary>
        public Boolean GetOrgUoIsInDefaultProfile(string pProfId, string pOrgId, string pUoId)
        {
            IDataReader dtrUsers = null;
            DataService dataService = new DataService();

            try
            {
                dtrUsers = dataService.USR_PF_UserGetAllByProfDefault(pProfId.Trim());
                while (dtrUsers.Read())
                {
                    if (dtrUsers["OrgId"].ToString().Trim() == pOrgId.Trim() &&
                        dtrUsers["UoId"].ToString().Trim() == pUoId.Trim())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the users assigned by one default profile.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                if (dtrUsers != null)
                {
                    dtrUsers.Dispose();
                }
                dtrUsers = null;
                dataService = null;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted LIKE literal; for
        /// example, "O'Neil" becomes "O''Neil". Null is returned as null, which string
        /// concatenation treats as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string pValue)
        {
            if (pValue == null)
            {
                return null;
            }

            return pValue.Replace("'", "''");
        }
    }
}
