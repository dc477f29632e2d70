/*
 * Reads and rewrites a stored settings XML definition, and passes permission, property,
 * organization and user calls through to a DataService. Most Props_ methods follow one cycle:
 * fetch the record with PROP_GetAllByUsrId, decode entry 0's WSDefinition bytes as UTF-16, edit
 * the XmlDocument, and write the whole serialized text back with USER_PROP_ModifyData, keyed by
 * that entry's WSId. Emptied elements are removed by string replacement on the serialized text,
 * not through the DOM. The Rgt, Ext and Msv methods mostly wrap single service calls. ImportUsers
 * combines the profile, user, vertical and organization engines to bring in ADGroup entries. Apart
 * from ImportUsers, each public method logs a failure to the message queue under "UserManager" and
 * then throws a new Exception that embeds the original text.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization;
using Jalrevik.ProfInterface;
using Jalrevik.UsrInterface;
using Jalrevik.ProfUo;
using Jalrevik.UoUsers;
using Jalrevik.ProfUsers;
namespace Jalrevik.ToolsInterface
{
    /// <summary>
    /// Has no fields, and every method creates its own DataService and XmlDocument, so calls share
    /// no in-memory state and each one sees only what earlier calls stored through the service.
    /// </summary>
    public class Engine
    {
        #region Variables de Usuarios Extendidos

        /// <summary>
        /// Loads the reader from USER_GetAllCountByType into a DataTable and parses the first cell
        /// of the first row as an int. An empty result or a non-numeric cell throws inside the try
        /// and comes back as the wrapped exception.
        /// </summary>
        public int GetAllCountByType(String psztype)
        {
            DataService oWs = null;
            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USER_GetAllCountByType(psztype));
                return int.Parse(oTbl.Rows[0].ItemArray.GetValue(0).ToString());
            }
            catch (Exception ex)
            {
                // Failures are first logged through the LogManager queue under the "UserManager"
                // source and then rethrown; every method with a catch block repeats this pair.
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                // The new exception carries the original only as text in its message, not as
                // InnerException, so callers that catch it see this general type and not the
                // original one.
                throw new Exception("Error: problemas al intentar devolver cantidad total de propiedades extendidas.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }

        }

        /// <summary>
        /// Builds a table from the stored definition. With pszType "group", it lists every Group
        /// element in the document as Id/Descripcion rows. With any other type, it lists the items
        /// of the group whose Id matches pszIdGroup as Id/Descripcion/Value rows. When the guarding
        /// element is missing, the table comes back with no columns and no rows.
        /// </summary>
        public DataTable Props_GetAllByUsrId(String pszUsrId, String pszType, String pszIdGroup)
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null; DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable(); DataRow oRow;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                DataService oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId(pszUsrId);

                XmlDocument oXmlDoc = new XmlDocument();
                // WSDefinition holds UTF-16 encoded XML, and every Props_ method decodes entry 0
                // the same way before reading or editing it.
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                if (pszType.ToString().Trim() == "group")
                {
                    // This only checks that a Groups element exists somewhere. The SelectNodes
                    // below then gathers every Group at any depth, not just those under that
                    // Groups.
                    if (oXmlDoc.SelectSingleNode("//Groups") != null)
                    {
                        XmlNodeList oXmlGroups = oXmlDoc.SelectNodes("//Group");
                        oTbl.Columns.Add(new DataColumn("Id"));
                        oTbl.Columns.Add(new DataColumn("Descripcion"));
                        foreach (XmlNode oXmlNode in oXmlGroups)
                        {
                            oRow = oTbl.NewRow();
                            oRow["Id"] = oXmlNode.SelectSingleNode("Id").InnerText.ToString();
                            oRow["Descripcion"] = oXmlNode.SelectSingleNode("Description").InnerText.ToString();
                            oTbl.Rows.Add(oRow);
                        }
                    }
                }
                else
                {
                    // The guard looks for any Items element in the document. The loop walks all
                    // Group elements and keeps only the one whose trimmed Id equals the trimmed
                    // pszIdGroup.
                    if (oXmlDoc.SelectSingleNode("//Items") != null)
                    {
                        XmlNodeList oXmlItems = oXmlDoc.SelectNodes("//Group");
                        oTbl.Columns.Add(new DataColumn("Id"));
                        oTbl.Columns.Add(new DataColumn("Descripcion"));
                        oTbl.Columns.Add(new DataColumn("Value"));
                        foreach (XmlNode oXmlNode in oXmlItems)
                        {
                            if (oXmlNode.SelectSingleNode("Id").InnerText.ToString().Trim() == pszIdGroup.ToString().Trim())
                            {
                                // A group is written as Id, Description, User, Date and an
                                // optional trailing Items. When Date is the last child the group
                                // has no items and adds no rows.
                                if (oXmlNode.LastChild.Name != "Date")
                                {
                                    // Each child of the trailing element is read as an item. Its
                                    // Id, Description and Value children must exist, or
                                    // SelectSingleNode returns null and InnerText throws.
                                    foreach (XmlNode oXmlNodeItem in oXmlNode.LastChild.ChildNodes)
                                    {
                                        oRow = oTbl.NewRow();
                                        oRow["Id"] = oXmlNodeItem.SelectSingleNode("Id").InnerText.ToString();
                                        oRow["Descripcion"] = oXmlNodeItem.SelectSingleNode("Description").InnerText.ToString();
                                        oRow["Value"] = oXmlNodeItem.SelectSingleNode("Value").InnerText.ToString();
                                        oTbl.Rows.Add(oRow);
                                    }
                                }
                            }

                        }
                    }
                }
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos los grupos o items de propiedades extendidas.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oUsrT = null;
                // Setting oTbl to null here does not affect the caller, because the return value
                // was evaluated before finally runs.
                oTbl = null;
                oRow = null;
            }

        }

        /// <summary>
        /// Returns the whole stored definition, fetched with an empty user id and reserialized
        /// through XmlDocument as its OuterXml.
        /// </summary>
        public String Props_GetDefinition()
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable(); XmlDocument oXmlDoc = new XmlDocument();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                DataService oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId("");

                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                return oXmlDoc.OuterXml.ToString();
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos las propiedades ext. de la table websettings.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oUsrT = null;
            }

        }

        /// <summary>
        /// Adds a group to the AddProps section and returns "ok". It returns "bad" and writes
        /// nothing when any Group anywhere in the document already has the trimmed pszIdGroup as
        /// its Id.
        /// </summary>
        public String Props_AddNewGroup(String pszUsrId, String pszType, String pszIdGroup, String pszDescGroup)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            DataService oWs = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId(pszUsrId);

                XmlDocument oXmlDoc = new XmlDocument(); XmlNode oXmlNode; String pszFlg = "";
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                if (oXmlDoc.SelectSingleNode("//Group[Id='" + pszIdGroup.ToString().Trim() + "']") == null)
                {
                    pszFlg = "ok";
                    oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                    // oXmlDoc.LastChild is taken as the root element. The clone path needs
                    // AddProps to be the root's last child; otherwise a new AddProps block is
                    // appended as markup.
                    if (oXmlDoc.LastChild.LastChild.Name == "AddProps")
                    {
                        // Clones the last Group under AddProps' first child as a template, so the
                        // new group keeps the same child layout. This needs at least one existing
                        // Group, and each of Id, Description, User and Date must hold a text or
                        // CDATA node for LastChild to overwrite.
                        oXmlNode = oXmlDoc.LastChild.LastChild.FirstChild.LastChild.Clone();
                        oXmlNode.SelectSingleNode("Id").LastChild.InnerText = pszIdGroup.ToString().Trim();
                        oXmlNode.SelectSingleNode("Description").LastChild.InnerText = pszDescGroup.ToString().Trim();

                        oXmlNode.SelectSingleNode("User").LastChild.InnerText = pszUsrId.ToString().Trim();
                        // DateTime.Today has no time of day, so the time part is always midnight
                        // in the current culture's short time format.
                        oXmlNode.SelectSingleNode("Date").LastChild.InnerText = System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Today.ToShortTimeString();

                        // The template may carry its own Items. Emptying it keeps the new group
                        // from inheriting another group's items, and the emptied element
                        // serializes as "<Items></Items>", which the write below strips.
                        if (oXmlNode.LastChild.Name == "Items")
                        {
                            oXmlNode.LastChild.RemoveAll();
                        }
                        oXmlDoc.LastChild.LastChild.FirstChild.AppendChild(oXmlNode);

                    }
                    else
                    {
                        // With no AddProps block, the whole AddProps/Groups/Group structure is
                        // appended as markup to the root's inner XML, with each value wrapped in
                        // CDATA. Setting InnerXml reparses the root's content.
                        oXmlDoc.LastChild.InnerXml = oXmlDoc.LastChild.InnerXml + "<AddProps>" + "<Groups>" + "<Group>" + "<Id><![CDATA[" + pszIdGroup.ToString().Trim() + "]]></Id>" + "<Description><![CDATA[" + pszDescGroup.ToString().Trim() + "]]></Description>" + "<User><![CDATA[" + pszUsrId.ToString().Trim() + "]]></User>" + "<Date><![CDATA[" + System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Today.ToShortTimeString() + "]]></Date>" + "</Group>" + "</Groups>" + "</AddProps>";
                    }

                    // The write strips every "<Items></Items>" in the serialized text, not only
                    // the one emptied above. WSId is parsed as an int, which throws if it is not
                    // numeric.
                    oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), oXmlDoc.OuterXml.Replace("<Items></Items>", "").ToString());
                }
                else
                {
                    pszFlg = "bad";
                }
                return pszFlg.ToString();
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo grupo de propiedades extendidas para el usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
                oUsrT = null;
            }
        }

        /// <summary>
        /// Adds an item to the group whose Id matches and returns "ok". It returns "bad" and writes
        /// nothing when the group is missing, has no children, or its last child already holds an
        /// Item with the trimmed pszIdItem.
        /// </summary>
        public String Props_AddNewItem(String pszUsrId, String pszType, String pszIdGroup, String pszIdItem, String pszDescItem, String pszValueItem)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            DataService oWs = null;

            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId(pszUsrId);

                XmlDocument oXmlDoc = new XmlDocument(); XmlNode oXmlNode; String pszFlg = "";
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));
                XmlNode oXmlNodo = oXmlDoc.SelectSingleNode("//Group[Id='" + pszIdGroup.ToString().Trim() + "']");

                // When the group's last child is Date rather than Items, the Item lookup under
                // Date finds nothing, so the check passes and the markup branch below adds the
                // first Items block.
                if ((oXmlNodo != null) && (oXmlNodo.LastChild != null) && (oXmlNodo.LastChild.SelectSingleNode("Item[Id='" + pszIdItem.ToString().Trim() + "']") == null))
                {
                    pszFlg = "ok";
                    // The clone path runs only when the group's last child is neither Date nor
                    // User and has a child of its own, as an Items element holding at least one
                    // Item would. That last Item then serves as the template.
                    if ((oXmlNodo.LastChild.Name != "Date") && (oXmlNodo.LastChild.Name != "User") && (oXmlNodo.LastChild.LastChild != null))
                    {
                        oXmlNode = oXmlNodo.LastChild.LastChild.Clone();
                        oXmlNode.SelectSingleNode("Id").LastChild.InnerText = pszIdItem.ToString().Trim();
                        oXmlNode.SelectSingleNode("Description").LastChild.InnerText = pszDescItem.ToString().Trim();

                        // A cloned item may lack Default or Value. Each one is set when present,
                        // or created as a new element holding a CDATA section, so both end up
                        // equal to pszValueItem.
                        if (oXmlNode.SelectSingleNode("Default") != null)
                        {
                            oXmlNode.SelectSingleNode("Default").LastChild.InnerText = pszValueItem.ToString().Trim();
                        }
                        else
                        {
                            XmlNode oXmlNodeD = oXmlDoc.CreateElement("Default");
                            XmlCDataSection oXmlCDATA = oXmlDoc.CreateCDataSection(pszValueItem.ToString().Trim());
                            oXmlNodeD.AppendChild(oXmlCDATA);
                            oXmlNode.AppendChild(oXmlNodeD);
                        }

                        if (oXmlNode.SelectSingleNode("Value") != null)
                        {
                            oXmlNode.SelectSingleNode("Value").LastChild.InnerText = pszValueItem.ToString().Trim();
                        }
                        else
                        {
                            XmlNode oXmlNodeV = oXmlDoc.CreateElement("Value");
                            XmlCDataSection oXmlCDATA = oXmlDoc.CreateCDataSection(pszValueItem.ToString().Trim());
                            oXmlNodeV.AppendChild(oXmlCDATA);
                            oXmlNode.AppendChild(oXmlNodeV);
                        }

                        // Type is forced to "0", and User and Date are overwritten, so none of
                        // them are inherited from the cloned template.
                        oXmlNode.SelectSingleNode("Type").LastChild.InnerText = "0";
                        oXmlNode.SelectSingleNode("User").LastChild.InnerText = pszUsrId.ToString().Trim();
                        oXmlNode.SelectSingleNode("Date").LastChild.InnerText = System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Today.ToShortTimeString();

                        oXmlNodo.LastChild.AppendChild(oXmlNode);
                    }
                    else
                    {
                        // Reparses with every empty "<Items></Items>" removed before appending, so
                        // a group ending in an empty Items element does not end up with two. The
                        // group must be looked up again because reloading replaces all nodes.
                        oXmlDoc.LoadXml(oXmlDoc.OuterXml.Replace("<Items></Items>", "").ToString());
                        XmlNode oXmlNodoGroup = oXmlDoc.SelectSingleNode("//Group[Id='" + pszIdGroup.ToString().Trim() + "']");
                        // The new Items block holds one Item whose Default and Value both start as
                        // pszValueItem and whose Type is 0.
                        oXmlNodoGroup.InnerXml = oXmlNodoGroup.InnerXml + "<Items>" + "<Item>" + "<Id><![CDATA[" + pszIdItem.ToString().Trim() + "]]></Id>" + "<Description><![CDATA[" + pszDescItem.ToString().Trim() + "]]></Description>" + "<Default><![CDATA[" + pszValueItem.ToString().Trim() + "]]></Default>" + "<Value><![CDATA[" + pszValueItem.ToString().Trim() + "]]></Value>" + "<Type><![CDATA[0]]></Type>" + "<User><![CDATA[" + pszUsrId.ToString().Trim() + "]]></User>" + "<Date><![CDATA[" + System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Today.ToShortTimeString() + "]]></Date>" + "</Item>" + "</Items>";
                    }

                    oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), oXmlDoc.OuterXml.Replace("<Items></Items>", "").ToString());
                }
                else
                {
                    pszFlg = "bad";
                }
                return pszFlg.ToString();
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo Item de propiedades extendidas para el usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
                oUsrT = null;
            }
        }

        /// <summary>
        /// Replaces or merges the AddProps section with the groups in poXmlDoc and writes the
        /// result. pszOption "0" replaces the section and any other value merges into it.
        /// </summary>
        public String Props_ImportGroup(XmlDocument poXmlDoc, String pszOption)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            DataService oWs = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId("");

                XmlDocument oXmlDoc = new XmlDocument(); String pszFlg = "";
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                if (pszOption.ToString() == "0")
                {

                    // RemoveAll leaves an empty AddProps in place. The new block is appended after
                    // it, and the empty one is stripped as "<AddProps></AddProps>" at the write.
                    if (oXmlDoc.LastChild.SelectSingleNode("AddProps") != null)
                    {
                        oXmlDoc.LastChild.SelectSingleNode("AddProps").RemoveAll();
                    }

                    // poXmlDoc's root element is copied whole inside the new AddProps, so that
                    // root is expected to be the Groups element.
                    oXmlDoc.LastChild.InnerXml = oXmlDoc.LastChild.InnerXml + "<AddProps>" + poXmlDoc.DocumentElement.OuterXml.ToString() + "</AddProps>";
                }
                else
                {
                    if (oXmlDoc.LastChild.SelectSingleNode("AddProps") != null)
                    {
                        // SelectSingleNode("Groups") on the document node matches only when
                        // poXmlDoc's root element is named Groups; otherwise it returns null and
                        // ChildNodes throws.
                        foreach (XmlNode oXmlNode in poXmlDoc.SelectSingleNode("Groups").ChildNodes)
                        {
                            String pszGroupId = oXmlNode.SelectSingleNode("Id").InnerText.Trim();
                            // An XPath that starts with "//" searches from the document root
                            // whatever the context node is, so this lookup covers the whole stored
                            // definition, not just the groups under AddProps.
                            XmlNode oXmlNodeGroup = oXmlDoc.LastChild.SelectSingleNode("AddProps").FirstChild.SelectSingleNode("//Group[Id='" + pszGroupId + "']");

                            if (oXmlNodeGroup == null)
                            {
                                // An unknown group is appended whole, with its items, to AddProps'
                                // first child.
                                oXmlDoc.LastChild.SelectSingleNode("AddProps").FirstChild.InnerXml = oXmlDoc.LastChild.SelectSingleNode("AddProps").FirstChild.InnerXml + oXmlNode.OuterXml;
                            }
                            else
                            {
                                if (oXmlNode.SelectSingleNode("Items") != null)
                                {
                                    // An existing group is merged item by item. An item with a new
                                    // Id is imported and appended, and an item whose Id already
                                    // exists has its content replaced by the incoming item's
                                    // content.
                                    foreach (XmlNode oXmlNodeItem in oXmlNode.SelectSingleNode("Items").ChildNodes)
                                    {

                                        String pszItemId = oXmlNodeItem.SelectSingleNode("Id").InnerText.Trim();
                                        if (oXmlNodeGroup.SelectSingleNode("Items") != null)
                                        {
                                            XmlNode oXmlNodeItemCopy = oXmlNodeGroup.SelectSingleNode("Items").SelectSingleNode("Item[Id='" + pszItemId + "']");
                                            if (oXmlNodeItemCopy == null)
                                            {
                                                oXmlNodeGroup.SelectSingleNode("Items").AppendChild(oXmlDoc.ImportNode(oXmlNodeItem, true));
                                            }
                                            else
                                            {
                                                // Assigning InnerXml parses the incoming markup into
                                                // the stored item, so its children and values are
                                                // replaced entirely.
                                                oXmlNodeItemCopy.InnerXml = oXmlNodeItem.InnerXml;
                                            }
                                        }
                                        else
                                        {
                                            // When the existing group has no Items yet, the first
                                            // incoming item creates one, and later items in the
                                            // same loop take the branch above. Example: importing
                                            // items A and B into a group without Items creates
                                            // Items with A on the first pass and appends B on the
                                            // second.
                                            oXmlNodeGroup.InnerXml = oXmlNodeGroup.InnerXml + "<Items>" + oXmlNodeItem.OuterXml + "</Items>";
                                        }

                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no AddProps section, the incoming root is appended as a new one,
                        // the same result as option "0".
                        oXmlDoc.LastChild.InnerXml = oXmlDoc.LastChild.InnerXml + "<AddProps>" + poXmlDoc.DocumentElement.OuterXml.ToString() + "</AddProps>";
                    }
                }
                oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), oXmlDoc.OuterXml.Replace("<AddProps></AddProps>", "").ToString());
                // pszFlg is not assigned after its declaration, so the result is always an empty
                // string and failures reach the caller only as the wrapped exception.
                return pszFlg.ToString();
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar importar grupos de propiedades extendidas para el usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
                oUsrT = null;
            }
        }

        /// <summary>
        /// Replaces the Description of the group whose Id matches, using the trimmed pszDescGroup.
        /// A missing group makes SelectSingleNode return null and the assignment throws. Unlike the
        /// add methods, this one writes the text back without stripping empty elements.
        /// </summary>
        public void Props_EditNewGroup(String pszUsrId, String pszType, String pszIdGroup, String pszDescGroup)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                DataService oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId(pszUsrId);

                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                oXmlDoc.SelectSingleNode("//Group[Id='" + pszIdGroup.ToString().Trim() + "']").SelectSingleNode("Description").LastChild.InnerText = pszDescGroup.ToString().Trim();

                oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), oXmlDoc.OuterXml.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar Editar un grupo de propiedades extendidas para el usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oUsrT = null;
            }
        }

        /// <summary>
        /// Edits one item's Description and sets both its Default and its Value to pszValueItem,
        /// creating either element with a CDATA section when it is absent. Type, User and Date are
        /// left as they were.
        /// </summary>
        public void Props_EditNewItem(String pszUsrId, String pszType, String pszIdGroup, String pszIdItem, String pszDesItem, String pszValueItem)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                DataService oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId(pszUsrId);

                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                string sXpath = "//Group[Id='" + pszIdGroup.ToString().Trim() + "']";
                string sXpath1 = "Item[Id='" + pszIdItem.ToString().Trim() + "']";
                // The item is looked up only under the group's last child, which must be its Items
                // element. A missing group or item throws on the null result.
                XmlNode oXmlNodeEdit = oXmlDoc.SelectSingleNode(sXpath).LastChild.SelectSingleNode(sXpath1);
                oXmlNodeEdit.SelectSingleNode("Description").LastChild.InnerText = pszDesItem.ToString().Trim();

                if (oXmlNodeEdit.SelectSingleNode("Default") != null)
                {
                    oXmlNodeEdit.SelectSingleNode("Default").LastChild.InnerText = pszValueItem.ToString().Trim();
                }
                else
                {
                    XmlNode oXmlNodeD = oXmlDoc.CreateElement("Default");
                    XmlCDataSection oXmlCDATA = oXmlDoc.CreateCDataSection(pszValueItem.ToString().Trim());
                    oXmlNodeD.AppendChild(oXmlCDATA);
                    oXmlNodeEdit.AppendChild(oXmlNodeD);
                }

                if (oXmlNodeEdit.SelectSingleNode("Value") != null)
                {
                    oXmlNodeEdit.SelectSingleNode("Value").LastChild.InnerText = pszValueItem.ToString().Trim();
                }
                else
                {
                    XmlNode oXmlNodeV = oXmlDoc.CreateElement("Value");
                    XmlCDataSection oXmlCDATA = oXmlDoc.CreateCDataSection(pszValueItem.ToString().Trim());
                    oXmlNodeV.AppendChild(oXmlCDATA);
                    oXmlNodeEdit.AppendChild(oXmlNodeV);
                }

                oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), oXmlDoc.OuterXml.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar Editar un Item de propiedades extendidas para el usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oUsrT = null;
            }
        }

        /// <summary>
        /// Empties the matching group, then removes the empty shells by text replacement in three
        /// ordered passes: the emptied Group, then a Groups left with no groups, then an AddProps
        /// left with nothing. Example: deleting the only group turns
        /// "&lt;AddProps&gt;&lt;Groups&gt;&lt;Group&gt;&lt;/Group&gt;&lt;/Groups&gt;&lt;/AddProps&gt;"
        /// into "&lt;AddProps&gt;&lt;Groups&gt;&lt;/Groups&gt;&lt;/AddProps&gt;", then
        /// "&lt;AddProps&gt;&lt;/AddProps&gt;", then nothing.
        /// </summary>
        public void Props_DeleteGroup(String pszUsrId, String pszType, String pszIdGroup)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            DataService oWs = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId(pszUsrId);

                XmlDocument oXmlDoc = new XmlDocument(); String pszFlg = "";
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                String pszXpathGroup = "//Group[Id='" + pszIdGroup.ToString().Trim() + "']";
                // RemoveAll keeps the Group element but drops its children and attributes. The
                // emptied element serializes as "<Group></Group>", the form the first Replace
                // matches.
                oXmlDoc.SelectSingleNode(pszXpathGroup).RemoveAll();

                pszFlg = oXmlDoc.OuterXml.Replace("<Group></Group>", "").ToString();
                pszFlg = pszFlg.ToString().Replace("<Groups></Groups>", "").ToString();
                pszFlg = pszFlg.ToString().Replace("<AddProps></AddProps>", "").ToString();

                // The write is skipped when the stripped text is exactly an empty WebSettings
                // element, which leaves the stored definition as it was.
                if (pszFlg.ToString() != "<WebSettings></WebSettings>")
                {
                    oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), pszFlg.ToString());
                }
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar un grupo de propiedades extendidas para el usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
                oUsrT = null;
            }
        }

        /// <summary>
        /// Empties one item and writes the text with empty Item elements removed first and empty
        /// Items elements second.
        /// </summary>
        public void Props_DeleteItem(String pszUsrId, String pszType, String pszIdGroup, String pszItemId)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                DataService oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId(pszUsrId);

                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                string sXpath = "//Group[Id='" + pszIdGroup.ToString().Trim() + "']";
                string sXpath1 = "Item[Id='" + pszItemId.ToString().Trim() + "']";
                // The item lookup runs only under the group's last child. A missing group or item
                // throws on the null result, and then nothing is written.
                oXmlDoc.SelectSingleNode(sXpath).LastChild.SelectSingleNode(sXpath1).RemoveAll();

                // The order of the replacements matters: removing the last item's "<Item></Item>"
                // is what leaves "<Items></Items>" for the second Replace to drop.
                oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), oXmlDoc.OuterXml.Replace("<Item></Item>", "").Replace("<Items></Items>", ""));
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar un item de propiedades extendidas para el usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oUsrT = null;
            }
        }

        /// <summary>
        /// Lists the Description of each Language element that still has children in a one-column
        /// Descripcion table. Emptied Language elements are skipped, and a definition without a
        /// Languages element yields a table with no columns.
        /// </summary>
        public DataTable Props_GetAllLanguajes()
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null; DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable(); DataRow oRow;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                DataService oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId("");

                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                if (oXmlDoc.SelectSingleNode("//Languages") != null)
                {
                    XmlNodeList oXmlLanguage = oXmlDoc.SelectNodes("//Language");
                    
                    oTbl.Columns.Add(new DataColumn("Descripcion"));

                    foreach (XmlNode oXmlNode in oXmlLanguage)
                    {
                        if (oXmlNode.ChildNodes.Count != 0)
                        {
                            oRow = oTbl.NewRow();
                            oRow["Descripcion"] = oXmlNode.SelectSingleNode("Description").InnerText.ToString();
                            oTbl.Rows.Add(oRow);
                        }
                    }
                }
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos los Idiomas del Producto.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oUsrT = null;
                oTbl = null;
                oRow = null;
            }

        }

        /// <summary>
        /// Finds the Language whose Description equals the trimmed LanguajeId, empties it and
        /// strips "&lt;Language&gt;&lt;/Language&gt;" from the text. As with groups, nothing is
        /// written when the result is an empty WebSettings element.
        /// </summary>
        public void Props_DeleteLanguajes(String LanguajeId)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            DataService oWs = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId("");

                XmlDocument oXmlDoc = new XmlDocument(); String pszFlg = "";
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                // Languages is read directly under the root element, not anywhere in the document.
                // A missing Languages or a missing matching Language throws on the null result.
                oXmlDoc.LastChild.SelectSingleNode("Languages").SelectSingleNode("Language[Description='" + LanguajeId.ToString().Trim() + "']").RemoveAll();
                
                pszFlg = oXmlDoc.OuterXml.Replace("<Language></Language>", "").ToString();

                if (pszFlg.ToString() != "<WebSettings></WebSettings>")
                {
                    oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), pszFlg.ToString());
                }
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar un lenguaje del producto.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
                oUsrT = null;
            }
        }

        /// <summary>
        /// Adds a Language with the trimmed description, the user and the current date, and returns
        /// "ok". It returns "bad" and writes nothing when a Language with that Description already
        /// exists. The root must contain a Languages element, or the first lookup throws.
        /// </summary>
        public String Props_AddNewlenguage(String pszDescLenguages, String pszUsrId)
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            DataService oWs = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId("");

                XmlDocument oXmlDoc = new XmlDocument(); XmlNode oXmlNode; String pszFlg = "";
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                if (oXmlDoc.LastChild.SelectSingleNode("Languages").SelectSingleNode("Language[Description='" + pszDescLenguages.ToString().Trim() + "']") == null)
                {
                    pszFlg = "ok";
                    oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                    // When languages already exist, the last one is cloned as a template and its
                    // Description, User and Date text is overwritten. When there are none, the
                    // Language element is written as markup with CDATA values.
                    if (oXmlDoc.LastChild.SelectSingleNode("Languages").ChildNodes.Count != 0)
                    {
                        oXmlNode = oXmlDoc.LastChild.SelectSingleNode("Languages").LastChild.Clone();
                        oXmlNode.SelectSingleNode("Description").LastChild.InnerText = pszDescLenguages.ToString().Trim();
                        
                        oXmlNode.SelectSingleNode("User").LastChild.InnerText = pszUsrId.ToString().Trim();
                        oXmlNode.SelectSingleNode("Date").LastChild.InnerText = System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Today.ToShortTimeString();
                        oXmlDoc.LastChild.SelectSingleNode("Languages").AppendChild(oXmlNode);
                    }
                    else
                    {
                        oXmlDoc.LastChild.SelectSingleNode("Languages").InnerXml = oXmlDoc.LastChild.SelectSingleNode("Languages").InnerXml + "<Language>" + "<Description><![CDATA[" + pszDescLenguages.ToString().Trim() + "]]></Description>" + "<User><![CDATA[" + pszUsrId.ToString().Trim() + "]]></User>" + "<Date><![CDATA[" + System.DateTime.Today.ToShortDateString() + " " + System.DateTime.Today.ToShortTimeString() + "]]></Date>" + "</Language>";
                    }
                    // The same "<Items></Items>" stripping used by the group and item adds is
                    // applied before the write.
                    oWs.USER_PROP_ModifyData(int.Parse(oUsrT[0].WSId.ToString()), oXmlDoc.OuterXml.Replace("<Items></Items>", "").ToString());
                }
                else
                {
                    pszFlg = "bad";
                }
                return pszFlg.ToString();
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo idioma.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
                oUsrT = null;
            }
        }

        #endregion

        #region Variables de Permisos Extendidos
        //<summary>
        //  Retorna Todos los grupos de permisos extendidos
        //</summary>
        public DataTable RgtGetAll()
        {
            // Loads every extended-permission group row returned by USR_RGT_GetAll; the columns
            // are whatever the service returns.
            DataService oWs = null;

            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USR_RGT_GetAll());
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todas los grupos de Permisos Extendidos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        //<summary>
        //  Retorna Todos los items de permisos extendidos filtrado por grupos
        //</summary>
        public DataTable RgtItemGetAll(String pszGruopId)
        {
            // Loads the permission items of one group. pszGruopId must not be null, because
            // ToString is called on it.
            DataService oWs = null;

            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USR_RGT_GetAllItemByGroup(pszGruopId.ToString()));
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos items de permisos extendidos filtrado por grupos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Passes the arguments to USR_RGT_ADDNEWGROUP and returns its string result unchanged.
        /// This method and most other Rgt and Ext wrappers call ToString on each argument, so a
        /// null argument throws before the service is reached and comes back as the wrapped
        /// exception.
        /// </summary>
        public String RgtAddNewGroup(String pszUsrId, String pszGropuId, String pszGroupDes)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_RGT_ADDNEWGROUP(pszUsrId.ToString(), pszGropuId.ToString(), pszGroupDes.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo grupo de permisos extendidos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Passes the arguments to USR_RGT_EDITGROUP in the same way and returns its string.
        /// </summary>
        public String RgtEditGroup(String pszUsrId, String pszGropuId, String pszGroupDes)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_RGT_EDITGROUP(pszUsrId.ToString(), pszGropuId.ToString(), pszGroupDes.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar editar un grupo de permisos extendidos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Deletes one permission group through USR_RGT_DELETEGROUP and returns the service's
        /// string.
        /// </summary>
        public String RgtDeleteGroup(String pszGroupId)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_RGT_DELETEGROUP(pszGroupId.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar un grupo de permisos extendidos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Calls USR_RGT_DELETEALLGROUP, which takes no filter, and returns its string.
        /// </summary>
        public String RgtDeleteGroupAll()
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_RGT_DELETEALLGROUP();
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todas los Servicios.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Maps pszItemDefault to the flag the service receives: "true" in any letter case becomes
        /// "1", and every other value becomes "0". Example: "True" gives "1", while "yes" or "1"
        /// gives "0".
        /// </summary>
        public String RgtAddNewItem(String pszUsrId, String pszGroupId, String pszItemId, String pszItemDes, String pszItemDefault)
        {
            try
            {
                if (pszItemDefault.ToString().ToLower() == "true")
                {
                    pszItemDefault = "1";
                }
                else
                {
                    pszItemDefault = "0";
                }

                DataService oWs = new DataService();
                return oWs.USR_RGT_ADDNEWITEM(pszUsrId.ToString(), pszGroupId.ToString(), pszItemId.ToString(), pszItemDes.ToString(), pszItemDefault.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo item a un grupo de permisos extendidos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Applies the same mapping ("true" to "1", anything else to "0") before calling
        /// USR_RGT_EDITITEM.
        /// </summary>
        public String RgtEditItem(String pszUsrId, String pszGroupId, String pszItemId, String pszItemDes, String pszItemDefault)
        {
            try
            {
                if (pszItemDefault.ToString().ToLower() == "true")
                {
                    pszItemDefault = "1";
                }
                else
                {
                    pszItemDefault = "0";
                }

                DataService oWs = new DataService();
                return oWs.USR_RGT_EDITITEM(pszUsrId.ToString(), pszGroupId.ToString(), pszItemId.ToString(), pszItemDes.ToString(), pszItemDefault.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar editar un item de pemisos extendidos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Deletes one item of a permission group through USR_RGT_DELETEITEM.
        /// </summary>
        public String RgtDeleteItem(String pszGroupId, String pszItemId)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_RGT_DELETEITEM(pszGroupId.ToString(), pszItemId.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar un item de permisos extendidos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }
        #endregion

        #region Variables de Propiedades Extendidas Nuevas

        /// <summary>
        /// Loads every property group of the newer structure from USR_EXT_GetAll. ExtAddNewGroup
        /// reads the first column of these rows as the group id.
        /// </summary>
        public DataTable ExtGetAll()
        {
            DataService oWs = null;
            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USR_EXT_GetAll());
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar retornar todos los grupos de propiedades extendidas de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Loads the items of one group. ExtAddNewItem relies on this result having an ItemId
        /// column.
        /// </summary>
        public DataTable ExtItemGetAll(String pszGruopId)
        {
            DataService oWs = null;

            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USR_EXT_GetAllItemByGroup(pszGruopId.ToString()));
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar los items de un grupo de propiedades de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Adds a group only when no row of ExtGetAll has that id in its first column, using exact,
        /// case-sensitive string equality. When a row matches, the service is not called and an
        /// empty string is returned. Example: an existing "G1" blocks "G1" but not "g1" or " G1".
        /// </summary>
        public String ExtAddNewGroup(String pszUsrId, String pszGropuId, String pszGroupDes)
        {
            String szResult = "";
            DataService oWs = null;
            try
            {
                oWs = new DataService();

                // A failure inside ExtGetAll is already logged and wrapped there, so it is logged
                // again here and wrapped a second time.
                DataTable dt = ExtGetAll();
                int x = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr.ItemArray[0].ToString() == pszGropuId)
                    {
                        x = 1;
                    }
                }

                if (x == 0)
                {
                    szResult = oWs.USR_EXT_ADDNEWGROUP(pszUsrId.ToString(), pszGropuId.ToString(), pszGroupDes.ToString());
                }
                return szResult;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo grupo de propiedades a la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Passes the arguments to USR_EXT_EDITGROUP and returns its string.
        /// </summary>
        public String ExtEditGroup(String pszUsrId, String pszGropuId, String pszGroupDes)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_EXT_EDITGROUP(pszUsrId.ToString(), pszGropuId.ToString(), pszGroupDes.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar editar grupos de porpiedades de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Passes one group id to USR_EXT_DELETEGROUP and returns its string.
        /// </summary>
        public String ExtDeleteGroup(String pszGroupId)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_EXT_DELETEGROUP(pszGroupId.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar grupos de propiedades de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Calls USR_EXT_DELETEALLGROUP and returns its string.
        /// </summary>
        public String ExtDeleteGroupAll()
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_EXT_DELETEALLGROUP();
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar todos los grupos e items de propiedades de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Works as an upsert. When the group already has a row whose ItemId equals pszItemId, the
        /// item is edited through USR_EXT_EDITITEM; otherwise it is added through
        /// USR_EXT_ADDNEWITEM. The arguments are passed on without ToString, so null values reach
        /// the service.
        /// </summary>
        public String ExtAddNewItem(String pszUsrId, String pszGroupId, String pszItemId, String pszItemDes, String pszItemDefault)
        {
            String szResult = ""; DataService oWs = null;

            try
            {
                DataTable dt = ExtItemGetAll(pszGroupId);
                int x = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // The comparison is exact and case-sensitive, and the loop stops at the first
                    // match.
                    if (dr["ItemId"].ToString() == pszItemId)
                    {
                        x = 1;
                        break;
                    }
                }

                oWs = new DataService();
                switch (x)
                {
                    case 0:
                        szResult = oWs.USR_EXT_ADDNEWITEM(pszUsrId, pszGroupId, pszItemId, pszItemDes, pszItemDefault);
                        break;

                    case 1:
                        szResult = oWs.USR_EXT_EDITITEM(pszUsrId, pszGroupId, pszItemId, pszItemDes, pszItemDefault);
                        break;
                }

                return szResult;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo item a un grupo de propiedades en la nueva estructra.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Passes the arguments to USR_EXT_EDITITEM, the same call ExtAddNewItem makes when the
        /// item already exists.
        /// </summary>
        public String ExtEditItem(String pszUsrId, String pszGroupId, String pszItemId, String pszItemDes, String pszItemDefault)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_EXT_EDITITEM(pszUsrId.ToString(), pszGroupId.ToString(), pszItemId.ToString(), pszItemDes.ToString(), pszItemDefault.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar editar un item de un grupo de propiedades de la nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Passes the group and item ids to USR_EXT_DELETEITEM and returns its string.
        /// </summary>
        public String ExtDeleteItem(String pszGroupId, String pszItemId)
        {
            try
            {
                DataService oWs = new DataService();
                return oWs.USR_EXT_DELETEITEM(pszGroupId.ToString(), pszItemId.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar un item de un grupo de propiedades dela nueva estructura.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        #endregion

        #region Variable de Usuario Masivo

        /// <summary>
        /// Loads the organizations returned by USR_MSV_GetAllOrg.
        /// </summary>
        public DataTable MsvGetAllOrg()
        {
            DataService oWs = null;
            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USR_MSV_GetAllOrg());
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer las organizaciones activas.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Loads the Uo rows of one organization.
        /// </summary>
        public DataTable MsvGetAllUoByOrg(String pszOrgId)
        {
            DataService oWs = null;

            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USR_MSV_GetAllUoByOrg(pszOrgId.ToString()));
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todas las Uo de un organizacion en particular.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Loads the profiles for a Uo and organization pair, passed to the service in that order.
        /// </summary>
        public DataTable MsvGetAllPrfByUo(String pszUoId, String pszOrgID)
        {
            DataService oWs = null;

            try
            {
                DataTable oTbl = new DataTable();
                oWs = new DataService();
                oTbl.Load(oWs.USR_MSV_GetAllPrfByUo(pszUoId.ToString(), pszOrgID.ToString()));
                return oTbl;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos los perfiles por uo y organizacion.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Stores one organization, Uo, profile and user combination through
        /// USER_MSV_SaveOrgUoProfUsr and returns nothing.
        /// </summary>
        public void MsvSaveOrgUoProfUsr(String pszOrg, String pszUo, String pszProf, String pszUsr)
        {
            try
            {
                DataService oWs = new DataService();
                oWs.USER_MSV_SaveOrgUoProfUsr(pszOrg.ToString(), pszUo.ToString(), pszProf.ToString(), pszUsr.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo usuario masivo.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Starts from the rows already stored for the profile and appends a row for each vertical
        /// not yet linked to this profile and user. The whole table, existing rows included, goes
        /// to USER_MSV_SaveVerticalProfUsr. Each new row carries a Validate value made by
        /// encrypting "verticalId|profId|usrId".
        /// </summary>
        public void MsvSaveVerticalProfUsr(Verticals poVerticales, String pszProfId, String pszUsrId)
        {
            DataService oWs = null;
            try
            {
                oWs = new DataService();
                JALREVIKDataEncode.EncodeClass oEncode = new JALREVIKDataEncode.EncodeClass();
                DataRow oRow;
                DataTable oTbl = new DataTable();
                // The loaded table supplies the schema, so the VerticalId, ProfId, UsrId and
                // Validate columns must exist for the row assignments below. The lookup uses the
                // trimmed pszProfId, but rows are matched and stored with the untrimmed value.
                oTbl.Load(oWs.VTL_PF_UserVerticalGetAllByProf(pszProfId.Trim()));

                foreach (Vertical oVertical in poVerticales)
                {
                    String pszVerticalId = oVertical.Id;
                    String pszTmp = pszVerticalId + "|" + pszProfId + "|" + pszUsrId;
                    // Encrypt takes the string by ref, and its result is trimmed. The value is
                    // computed for every vertical, even when the row already exists and the value
                    // is not used.
                    pszTmp = oEncode.Encrypt(ref pszTmp).Trim();

                    // The filter uses DataTable expression syntax. VerticalId is inserted unquoted
                    // and so is read as a numeric literal, while single quotes in ProfId and UsrId
                    // are doubled so they stay inside the string literals. A null user is matched
                    // as ''. Example: vertical 3, profile "ADMIN" and user "user1" give
                    // VerticalId=3 AND ProfId='ADMIN' AND UsrId = 'user1'.
                    if (oTbl.Select("VerticalId=" + pszVerticalId + " AND ProfId='" + pszProfId.Replace("'", "''") + "' AND UsrId = '" + (pszUsrId ?? "").Replace("'", "''") + "'").Length == 0)
                    {
                        oRow = oTbl.NewRow();
                        oRow["VerticalId"] = pszVerticalId;
                        oRow["ProfId"] = pszProfId;
                        oRow["UsrId"] = pszUsrId;
                        oRow["Validate"] = pszTmp;
                        oTbl.Rows.Add(oRow);
                        oRow = null;
                    }
                }

                // The service receives the existing and new rows together, along with the profile
                // id.
                oWs.USER_MSV_SaveVerticalProfUsr(oTbl, pszProfId);
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo usuario masivo.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oWs = null;
            }
        }

        /// <summary>
        /// Stores one organization and user pair through USER_MSV_SaveOrgUsr.
        /// </summary>
        public void MsvSaveOrgUsr(String pszOrg, String pszUsr)
        {
            try
            {
                DataService oWs = new DataService();
                oWs.USER_MSV_SaveOrgUsr(pszOrg.ToString(), pszUsr.ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar agregar un nuevo usuario masivo.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
            }
        }

        #endregion

        #region Variables de First Login

        /// <summary>
        /// Returns the first FirstLoguin element anywhere in the stored definition, or null when
        /// there is none. The node still belongs to the XmlDocument built here.
        /// </summary>
        public XmlNode Frst_GetAllInfo()
        {
            DataTable oTbl = new DataTable(); DataTable oTbl2 = new DataTable();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools oUsrT = null;
            try
            {
                oUsrT = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
                DataService oWs = new DataService();
                oUsrT = oWs.PROP_GetAllByUsrId("");

                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(oUsrT[0].WSDefinition));

                return oXmlDoc.SelectSingleNode("//FirstLoguin");
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer la informacion del First Login.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oUsrT = null;
            }
        } 
        #endregion

        /// <summary>
        /// Imports the selected ADUser entries of each ADGroup into the given organization and Uo.
        /// The first pass creates a missing profile for each group and each missing selected user,
        /// with their vertical links. The second pass links each group's profile to the org and Uo,
        /// and links every selected user, new or existing, to the Uo and to the group's profile.
        /// Usernames of selected users that already exist come back in pUserDuplicates. When pOrgId
        /// or pUoId is empty, nothing is done and the list comes back empty. Failures here are not
        /// logged or wrapped.
        /// </summary>
        public void ImportUsers(List<ADGroup> pADGroups,
            string pOrgId, 
            string pUoId, 
            string pUsrIdLogin, 
            Verticals po_VerticalesSelect,
            Verticals po_VerticalesSelectWithOutId,
            out List<String> pUserDuplicates)
        {
            #region //**USUARIOS**//

            Jalrevik.ProfInterface.Engine oProfileEngine = new Jalrevik.ProfInterface.Engine();
            JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles poProfCollect = new JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles();

            // The profile-to-org list and the default pair both hold the same single [pOrgId,
            // pUoId] entry, so every profile created or linked here goes to that one org and Uo.
            List<string[]> pProfFromOrgUo = new List<string[]>();
            pProfFromOrgUo.Add(new string[] { pOrgId, pUoId });

            string[] pOrgDefault = new string[] { pOrgId, pUoId };

            Jalrevik.UsrInterface.Engine oEngineUser = new Jalrevik.UsrInterface.Engine();
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users oUsrColl = new JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users();

            List<string> pUserDuplicatesNew = new List<string>();

            if (pOrgId != string.Empty && pUoId != string.Empty)
            {               
                #region //**Existing Profiles**//

                foreach (ADGroup item in pADGroups)
                {
                    // A group with no selected user gets no profile; this check covers the whole
                    // group before any user is handled.
                    bool ckeckChecked = item.Users.Exists(s => s.Selected == true);
                    // GetOneState is called with the trimmed suggested name, while the profile is
                    // created with the untrimmed SugestedName as both its id and its description.
                    if (ckeckChecked && !oProfileEngine.GetOneState(item.SugestedName.Trim()))
                    {
                        JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profile poProf = new JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profile();
                        poProf.ProfId = item.SugestedName;
                        poProf.ProfDescription = poProf.ProfId;
                        poProf.ProfIsPosition = 0;
                        poProf.ProfParent = string.Empty;

                        // The collection is cleared and refilled on each pass, so Add receives
                        // only the current group's profile.
                        poProfCollect.Clear();
                        poProfCollect.Add(poProf);
                        oProfileEngine.Add(poProfCollect, pProfFromOrgUo, pOrgDefault, pUsrIdLogin);
                    }
                    #endregion

                    #region //**Users**//

                    foreach (ADUser u in item.Users)
                    {
                        if (u.Selected)
                        {
                            string userName = u.Username.Trim();

                            // Users are looked up by the trimmed username but created and linked
                            // with u.Username as given.
                            if (!oEngineUser.UsrGetOneUserState(userName))
                            {
                                #region //**User New**//

                                JALREVIK.BPMSuite.Common.Entities.UserManagerUser.User oUsr = new JALREVIK.BPMSuite.Common.Entities.UserManagerUser.User();
                                oUsr.UsrId = u.Username;
                                // A random GUID string is set as the password, and the gender is
                                // fixed to "M".
                                oUsr.UsrPwd = Guid.NewGuid().ToString();
                                oUsr.UsrFirstName = u.FirstName;
                                oUsr.UsrLastName = u.LastName;
                                oUsr.UsrEMail = u.Mail;
                                oUsr.UsrGender = "M";

                                oUsrColl.Clear();
                                oUsrColl.Add(oUsr);
                                // IsAddPermited is checked before each new user, so the limit is
                                // tested against the count at that moment. The first refusal
                                // throws and stops the import, and users and profiles created
                                // before it stay in place.
                                if (IsAddPermited(po_VerticalesSelect))
                                {
                                    try
                                    {
                                        oEngineUser.UsrAdd(oUsrColl);
                                        // Order matters: the user must exist before its vertical
                                        // rows are saved under the group's profile and before the
                                        // verticals without ids are assigned.
                                        MsvSaveVerticalProfUsr(po_VerticalesSelect,
                                            item.SugestedName,
                                            u.Username);
                                        oEngineUser.AssignVerticalsByUser(u.Username, po_VerticalesSelectWithOutId);
                                    }
                                    catch (Exception exNew)
                                    {
                                        throw exNew;
                                    }
                                }
                                else
                                {
                                    throw new Exception("Error: Se ha superado el número de usuarios activos permitidos por su licencia");
                                }
                                #endregion
                            }
                            else
                            {
                                // An existing user is only recorded as a duplicate here; the
                                // second pass below still links it to the Uo and the profile.
                                pUserDuplicatesNew.Add(u.Username);
                            }
                        }
                    }
                    #endregion
                }
                #region //**RelacionOrgUoProfUsr**//

                // pCollection stays empty and is passed unchanged to every UoOrgAddToProf call.
                Jalrevik.ProfUo.Engine poOrgUoProf = new Jalrevik.ProfUo.Engine();

                List<string[]> pCollection = new List<string[]>();

                #endregion

                #region //**RelacionOrgUoUsr**//

                Jalrevik.UoUsers.Engine oEngine = new Jalrevik.UoUsers.Engine();

                JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.UserOrganizationCollection pUsrOrg = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.UserOrganizationCollection();
                JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.UserOrganizationCollection pUsrOrgUsers = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.UserOrganizationCollection();
                JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.UserOrganization pUsrOrgUser = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.UserOrganization();
                JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.Organization pOrg = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization.Organization();
                #endregion

                #region //**FromProfUsers**//

                Jalrevik.ProfUsers.Engine poProfUsers = new Jalrevik.ProfUsers.Engine();

                // pUsrAdd stays an empty array for every UsersAddToProfile call.
                string[] pUsrAdd = new string[] { };
                #endregion

                #region //***Asigno Org a la coleccion de Organizaccion***//

                //***Le Asigno Org a la collecion***//
                pOrg.OrgId = pOrgId;
                // A single UserOrganization entry holds the organization. Its UsrId is overwritten
                // for each user below, so each Uo call carries exactly one user.
                pUsrOrgUser.OrganizationCollection.Add(pOrg);
                pUsrOrgUser.UsrId = string.Empty;
                pUsrOrgUsers.Add(pUsrOrgUser);
                #endregion

                // Rel Profile, Uo and Org
                foreach (ADGroup item in pADGroups)
                {
                    // Profiles are linked to the org and Uo only for groups with a selected user,
                    // matching the profiles created in the first pass.
                    bool ckeckChecked = item.Users.Exists(s => s.Selected == true);
                    if (ckeckChecked)
                    {
                        poOrgUoProf.UoOrgAddToProf(item.SugestedName, pProfFromOrgUo, pCollection, pOrgDefault);
                    }

                    foreach (ADUser u in item.Users)
                    {
                        // The shared entry's UsrId is set for every user, selected or not, but
                        // only selected users trigger the calls below.
                        pUsrOrgUser.UsrId = u.Username;

                        if (u.Selected)
                        {
                            // pUsrOrg is an empty collection. The user is carried in pUsrOrgUsers,
                            // whose only entry was just given this username.
                            oEngine.UsersAddToUoByOrg(pUoId, pUsrOrg, pUsrOrgUsers);

                            ckeckChecked = item.Users.Exists(s => s.Selected == true);
                            if (ckeckChecked)
                            {
                                // Each call adds only this one user to the group's profile.
                                poProfUsers.UsersAddToProfile(item.SugestedName, new string[] { u.Username }, pUsrAdd);
                            }
                        }
                    }
                }
            }
            #endregion

            //Pasamos los Nuevos Duplicates a Out
            pUserDuplicates = pUserDuplicatesNew;
        }

        /// <summary>
        /// Verifica si la cantidad de usuarios alcanza para agregar el nuevo usuario
        /// </summary>
        /// <param name="poVerticales">Vertical a verificar si aplica</param>
        private bool IsAddPermited(Verticals poVerticales) 
        {
            // Returns true for an empty collection. Otherwise it asks IsValidNewUser for each
            // vertical's Description and UserType and stops at the first false. Example: with
            // three verticals where the second is refused, the third is never checked and false is
            // returned.
            Jalrevik.UsrInterface.Engine engine = new Jalrevik.UsrInterface.Engine();
            bool result = true;

            foreach (Vertical vertical in poVerticales) 
            {
                result = engine.IsValidNewUser(vertical.Description, vertical.UserType);
                if (!result) 
                {
                    break;
                }
            }

            return result;
        }
    }
}
