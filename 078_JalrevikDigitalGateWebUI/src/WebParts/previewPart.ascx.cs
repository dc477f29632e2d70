/// <summary>
/// Nombre: previewPart
/// Descripción: Manejo de la Interfaz de la previsualización de una instancia
/// </summary>
using System;
using System.Xml;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Jalrevik.DigitalGate.Web.UI.TalraNor;
using JALREVIK.BPMSuite.Services.EntityServices;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

using JALREVIK.BPMSuite.Utils.DigitalGate;
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public class previewPart : webPartBase
    {

        /// <summary>
        /// ID of the button looked up inside a row of the inbox grid; the lock and unlock handlers
        /// restyle it and toggle whether it is enabled.
        /// </summary>
        private const string m_BUTTONEXECUTE = "btnExecute";
        private long m_lPngID;
        /// <summary>
        /// Public properties only wrap these fields, and nothing here keeps them across postbacks.
        /// ASP.NET builds a new control on each request, so they start at their constructor values
        /// unless the host sets them again. That is why the handlers refill zero or empty values
        /// from Session.
        /// </summary>
        private long m_lVersionID;
        private long m_lInstanceID;
        private long m_lSubProID;
        private long m_lActivityID;

        /// <summary>
        /// Índice de la fila de la grilla.
        /// </summary>
        private int m_iRowIndex;
        private string m_szLanguageID;
        private string m_szOrganizationID;
        private string m_szOperationalUnitID;
        private string m_szProfileID;
        private string m_szUserID;
        /// <summary>
        /// Node key of the business process. When it is not blank, GetConnectors asks for functions
        /// by key instead of by activity, and the execute and graphical trace URLs carry it as
        /// NodeKey.
        /// </summary>
        private string m_szKey;
        private string m_szActivityDescription;
        private string m_szBusinessProcessDescription;
        /// <summary>
        /// Built in Page_Load from the current query string and the GUID request value. Parameters
        /// added with AddParam build up on this one instance until GetEncryptedQueryString is
        /// called.
        /// </summary>
        private QueryStringHelper objQueryStringHelper;
        /// Modo de la Apretura Solicitar Información Modal o en División
        private string m_szModoApertura;

        /// <summary>
        /// Controls declared in the .ascx markup, which the page framework binds to these fields by
        /// matching ID.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlPreview_Header;
        protected System.Web.UI.WebControls.Label lblInstance;
        protected System.Web.UI.WebControls.Label lblInstanceID;
        protected System.Web.UI.WebControls.DropDownList ddlConnectors;
        protected System.Web.UI.WebControls.Button btnExecutePreview;
        protected System.Web.UI.WebControls.Button btnLockPreview;
        protected System.Web.UI.WebControls.Button btnUnlockPreview;
        protected System.Web.UI.WebControls.Button btnTextTracePreview;
        protected System.Web.UI.WebControls.Button btnGraphicalTracePreview;
        protected System.Web.UI.WebControls.Button btnInformationPreview;
        protected System.Web.UI.WebControls.Panel pnlPreview_Content;
        /// <summary>
        /// Generic element whose src attribute the handlers set to show the access denied page. The
        /// handlers toggle its visibility against tblInformation, so only one of the two is shown.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl ContentArea;
        protected System.Web.UI.HtmlControls.HtmlTable tblInformation;
        /// <summary>
        /// Labels used only as text sources: LockUnlockInstance copies the text of one of them into
        /// the message row it adds after a lock or unlock.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblInstanceLock;
        protected System.Web.UI.WebControls.Label lblInstanceUnlock;

        #region Properties

        /// <summary>
        /// A value of zero means no instance is selected. Page_Load then does nothing, and the
        /// other handlers try Session["InstanceID"] instead.
        /// </summary>
        public long InstanceID
        {
            set { m_lInstanceID = value; }
            get { return m_lInstanceID; }
        }


        public long SubProID
        {
            set { m_lSubProID = value; }
            get { return m_lSubProID; }
        }


        public long ActivityID
        {
            set { m_lActivityID = value; }
            get { return m_lActivityID; }
        }


        /// <summary>
        /// Backed by m_lPngID, and sent to the service as PngId.
        /// </summary>
        public long BusinessProcessID
        {
            set { m_lPngID = value; }
            get { return m_lPngID; }
        }


        public long VersionID
        {
            set { m_lVersionID = value; }
            get { return m_lVersionID; }
        }


        public string OperationalUnitID
        {
            set { m_szOperationalUnitID = value; }
            get { return m_szOperationalUnitID; }
        }


        public string OrganizationID
        {
            set { m_szOrganizationID = value; }
            get { return m_szOrganizationID; }
        }


        public string ProfileID
        {
            set { m_szProfileID = value; }
            get { return m_szProfileID; }
        }


        public string UserID
        {
            set { m_szUserID = value; }
            get { return m_szUserID; }
        }


        public string LanguageID
        {
            set { m_szLanguageID = value; }
            get { return m_szLanguageID; }
        }


        public string Key
        {
            set { m_szKey = value; }
            get { return m_szKey; }
        }

        /// <summary>
        /// Actividad
        /// </summary>
        public string ActivityDescription
        {
            set { m_szActivityDescription = value; }
            get { return m_szActivityDescription; }
        }

        /// <summary>
        /// Descripción del Proceso de Negocio
        /// </summary>
        public string BusinessProcessDescription
        {
            set { m_szBusinessProcessDescription = value; }
            get { return m_szBusinessProcessDescription; }
        }

        /// <summary>
        /// Índice de la fila de la grilla
        /// </summary>
        public int RowIndex
        {
            set { m_iRowIndex = value; }
            get { return m_iRowIndex; }
        }

        /// <summary>
        /// Compared with "PetraForToday". On a match, Page_Load hides the action controls, and the
        /// trace methods put their URL in Session["UrlModalTrace"] instead of opening a modal
        /// window. The constructor does not set it, so it starts as null.
        /// </summary>
        public string ModoApetura
        {
            set { m_szModoApertura = value; }
            get { return m_szModoApertura; }
        }
        #endregion

        /// <summary>
        /// Numeric IDs start at 0 and strings at empty. The other methods read exactly these values
        /// as "not set" and then load the matching Session entry. ModoApetura is not set here.
        /// </summary>
        public previewPart()
        {
            BusinessProcessID = (long)0;
            VersionID = (long)0;
            InstanceID = (long)0;
            LanguageID = string.Empty;
            ActivityID = (long)0;
            SubProID = (long)0;
            OrganizationID = string.Empty;
            OperationalUnitID = string.Empty;
            ProfileID = string.Empty;
            UserID = string.Empty;
            ActivityDescription = string.Empty;
            BusinessProcessDescription = string.Empty;
            Key = string.Empty;
            RowIndex = 0;
        }

        #region Page_Load

        public void Page_Load(object sender, System.EventArgs e)
        {

            // Built before the visibility check, so the helper exists on every request that runs
            // Page_Load, including postbacks where the part is hidden.
            objQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            // A hidden part, or one with no instance, returns before Session is touched. Values
            // from an earlier instance then stay in Session for the handlers to read.
            if (!Visible || (InstanceID == (long)0)) { return; }

            //Se asignan las variables de sesion para que ellas funcionen correctamente en el 
            //webpart InformationTracePart que es invocado en una ventana modal
            Session["BusinessProcessID"] = BusinessProcessID;
            // Each key written here is read back by the lock, unlock, trace and execute handlers
            // whenever the matching property is still zero or empty on a later postback.
            Session["VersionID"] = VersionID;
            Session["InstanceID"] = InstanceID;
            Session["LanguageID"] = LanguageID;
            Session["ActivityID"] = ActivityID;
            Session["SubProID"] = SubProID;
            Session["OrganizationID"] = OrganizationID;
            Session["OperationalUnitID"] = OperationalUnitID;
            Session["ProfileID"] = ProfileID;
            Session["UserID"] = UserID;
            Session["RowIndex"] = RowIndex;
            Session["Key"] = Key;

            // Fills the connector list before the attribute table. Both calls reach the remote
            // service, and LoadConnectors may skip the call when it finds a cached list or an
            // existing selection.
            lblInstanceID.Text = InstanceID.ToString();
            LoadConnectors();
            ShowInformation();
            // In this mode only the instance label, the attribute table and the trace buttons stay
            // visible, because lock, unlock, execute, information and the connector list are
            // hidden.
            if (ModoApetura == "PetraForToday")
            {
                btnLockPreview.Visible = false;
                btnUnlockPreview.Visible = false;
                btnExecutePreview.Visible = false;
                btnInformationPreview.Visible = false;
                ddlConnectors.Visible = false;
            }
        }

        #endregion

        #region Procedures

        #region Connectors

        /// <summary>
        /// Fills ddlConnectors with the functions that can run for the instance and selects the
        /// ones marked Default. The list comes from Session["ConnectorsList"] when present,
        /// otherwise from GetConnectors. A null list leaves the dropdown empty.
        /// </summary>
        protected void LoadConnectors()
        {
            List<Connector> oConnectors = new List<Connector>();
            // If an item is already selected (for example, restored from view state on a
            // postback), the list is kept as is. That keeps the user's choice instead of resetting
            // it to the default.
            if (ddlConnectors.SelectedIndex != -1) { return; }
            if (ddlConnectors != null) { ddlConnectors.Items.Clear(); }
            if (Session["ConnectorsList"] != null)
            {
                oConnectors = Session["ConnectorsList"] as List<Connector>;
            }
            else
            {
                oConnectors = GetConnectors();
            }

            if (oConnectors != null)
            {
                ListItem oConnector;
                foreach (Connector o in oConnectors)
                {
                    oConnector = new ListItem();
                    oConnector.Text = o.Description;
                    oConnector.Value = o.ID.ToString();
                    // A default connector is preselected and shown in bold; all others are added
                    // plain.
                    if (o.Default == true)
                    {
                        oConnector.Selected = true;
                        oConnector.Attributes.Add("style", @"font-weight: bold;");
                    }
                    ddlConnectors.Items.Add(oConnector);
                    oConnector = null;
                }
            }
            oConnectors = null;
        }

        /// <summary>
        /// Asks the service for the functions of the current node and turns the returned XML into
        /// Connector objects. The method returns null when the body is empty, when the XML has no
        /// child nodes, or when RightExecuteFunction is false; otherwise it returns a list, which
        /// may be empty.
        /// </summary>
        public List<Connector> GetConnectors()
        {
            PDGSClient oPDGS;
            InvokeSimpleRequest oRequest = new InvokeSimpleRequest();
            InvokeResponse oResponse;
            ParamList oParams = new ParamList();

            #region MethodName & ParamList

            // A non-blank Key picks the by-key lookup, which sends NodeKey. A blank Key picks the
            // by-activity lookup, which sends SubProId and ActId instead. Both send the same
            // organization, unit, profile, user, process, version and language values.
            if (m_szKey.Trim() != string.Empty)
            {
                oRequest.MethodName = "BusinessProcess|GetAllByKey";
                oParams.Add("OrgId", OrganizationID);
                oParams.Add("UoId", OperationalUnitID);
                oParams.Add("PrfId", ProfileID);
                oParams.Add("UsrId", UserID);
                oParams.Add("PngId", BusinessProcessID);
                oParams.Add("VersionId", VersionID);
                oParams.Add("NodeKey", Key);
                oParams.Add("LanguageId", LanguageID);
            }
            else
            {
                oRequest.MethodName = "BusinessProcess|GetAllByAct";
                oParams.Add("OrgId", OrganizationID);
                oParams.Add("UoId", OperationalUnitID);
                oParams.Add("PrfId", ProfileID);
                oParams.Add("UsrId", UserID);
                oParams.Add("PngId", BusinessProcessID);
                oParams.Add("VersionId", VersionID);
                oParams.Add("SubProId", SubProID);
                oParams.Add("ActId", ActivityID);
                oParams.Add("LanguageId", LanguageID);
            }

            // The parameter list goes to the request as a single string built by
            // ParamList.ToString.
            oRequest.ParamList = oParams.ToString();
            #endregion

            oPDGS = new PDGSClient();

            try
            {
                oPDGS.Open();
                oResponse = oPDGS.Invoke(oRequest);
                oPDGS.Close();
            }
            catch (Exception Ex)
            {
                ExceptionRedirecter.HandleException(Ex);
                throw;
            }

            if (oResponse.Body.Trim() == string.Empty)
            {
                return null;
            }
            XmlDocument oXml = new XmlDocument();
            oXml.LoadXml(oResponse.Body.Trim());

            if (!oXml.HasChildNodes)
            {
                return null;
            }

            List<Connector> oConnectors = new List<Connector>();

            // This right check runs only after the connector XML has been fetched and parsed.
            // Without the right, all parsed data is dropped and null is returned, so
            // LoadConnectors shows an empty list.
            if (!RightExecuteFunction())
            {
                return null;
            }

            Connector oConn;
            foreach (XmlNode oNodeConnector in oXml.SelectNodes("Functions/Function"))
            {
                oConn = new Connector();
                // The comparison is case-insensitive after trimming. For example, a TypeId of "
                // PectraMobile " is upper-cased to "PECTRAMOBILE" and the function is skipped.
                if (!(oNodeConnector.SelectSingleNode("Properties/TypeId").InnerText.Trim().ToUpper() == "PECTRAMOBILE"))
                {
                    //ItemId & Description
                    oConn.ID = long.Parse(oNodeConnector.SelectSingleNode("Properties/Id").InnerText.Trim());
                    // Id goes through long.Parse, so a missing or non-numeric Id stops the whole
                    // parse with an exception instead of skipping that one node.
                    oConn.Description = oNodeConnector.SelectSingleNode("Properties/Description").InnerText.Trim();

                    // Only a trimmed value of exactly "1" marks a connector as default; "true",
                    // "0" or any other text gives false.
                    if (oNodeConnector.SelectSingleNode("Properties/Default").InnerText.Trim() == "1")
                        oConn.Default = true;
                    else
                        oConn.Default = false;

                    oConnectors.Add(oConn);
                }
            }

            return oConnectors;
        }

        /// <summary>
        /// Asks the service for a right of the profile stored in Session["ProfileID"], not the
        /// ProfileID property. Only a trimmed body of "1" returns true; an empty body or any other
        /// value returns false.
        /// </summary>
        protected bool RightExecuteFunction()
        {
            PDGSClient oPDGS;
            InvokeSimpleRequest oRequest;
            InvokeResponse oResponse;
            ParamList oParams;
            bool bRightExecuteFunction = false;

            oRequest = new InvokeSimpleRequest();
            oRequest.MethodName = "ProfileGetRight";

            oParams = new ParamList();
            oParams.Add("ProfileID", Session["ProfileID"].ToString());
            oParams.Add("GroupID", "BPW");
            oParams.Add("ItemID", "EjecFnc");
            oRequest.ParamList = oParams.ToString();

            oPDGS = new PDGSClient();

            try
            {
                oPDGS.Open();
                oResponse = oPDGS.Invoke(oRequest);
                oPDGS.Close();
            }
            catch (Exception Ex)
            {
                ExceptionRedirecter.HandleException(Ex);
                throw;
            }
            if (oResponse.Body.Trim() == "1")
            {
                bRightExecuteFunction = true;
            }
            else
            {
                bRightExecuteFunction = false;
            }

            return bRightExecuteFunction;
        }

        #endregion
        /// <summary>
        /// Fills tblInformation with the logged attributes of the process and their values for the
        /// current instance. The process attribute definitions and the instance attribute values
        /// are fetched separately, then matched by attribute ID. The client is opened once and used
        /// for both calls.
        /// </summary>
        protected void ShowInformation()
        {
            #region variables
            PDGSClient oPDGS = null;
            InvokeSimpleRequest oRequest_BPNode = null;
            InvokeSimpleRequest oRequest_IND = null;
            InvokeResponse oResponse_BPNode = null;
            InvokeResponse oResponse_IND = null;
            ParamList oParam = null;
            #endregion

            // Existing rows are removed first, so each call rebuilds the table from scratch. This
            // also removes any lock or unlock message added by LockUnlockInstance.
            tblInformation.Rows.Clear();
            tblInformation.Visible = true;

            // Only these four values are needed for the two requests, so only they are restored
            // from Session.
            if (BusinessProcessID == (long)0)
                BusinessProcessID = (long)Session["BusinessProcessID"];
            if (VersionID == (long)0)
                VersionID = (long)(Session["VersionID"]);
            if (InstanceID == (long)0)
                InstanceID = (long)(Session["InstanceID"]);
            if (LanguageID == string.Empty)
                LanguageID = (Session["LanguageID"].ToString());

            oRequest_BPNode = new InvokeSimpleRequest();
            oRequest_BPNode.MethodName = "BusinessProcess|BusinessProcessAttributesNodeGet";

            oParam = new ParamList();
            oParam.Add("PngId", BusinessProcessID);
            oParam.Add("VersionId", VersionID);
            oRequest_BPNode.ParamList = oParam.ToString();

            oParam = null;

            oRequest_IND = new InvokeSimpleRequest();
            oRequest_IND.MethodName = "BusinessProcess|InstanceGetAttributesDomNode";

            oParam = new ParamList();
            // The instance ID is sent as a double here, while the lock request sends it as a long.
            oParam.Add("InsId", (double)InstanceID);
            oRequest_IND.ParamList = oParam.ToString();

            oParam = null;

            oPDGS = new PDGSClient();
            oPDGS.Open();

            try
            {
                // The process attribute XML is cached in Session per process and version. A cached
                // entry is reused only when both IDs match, so switching to another version of the
                // same process fetches again.
                BPAttributes o = Session["BPAttributes"] as BPAttributes;
                if (o == null || o.BusinessProcessID != this.BusinessProcessID || o.VersionID != this.VersionID)
                {
                    oResponse_BPNode = oPDGS.Invoke(oRequest_BPNode);

                    o = new BPAttributes();
                    o.BusinessProcessID = this.BusinessProcessID;
                    o.VersionID = this.VersionID;
                    o.Attributes = oResponse_BPNode.Body;

                    Session["BPAttributes"] = o;
                    o = null;
                }
                else
                {
                    // On a cache hit no service call is made. A local response object carries the
                    // cached XML, so the code below handles both paths the same way.
                    oResponse_BPNode = new InvokeResponse();
                    oResponse_BPNode.Body = o.Attributes;
                }
                // Instance attribute values are fetched on every call; only the process
                // definitions are cached.
                oResponse_IND = oPDGS.Invoke(oRequest_IND);
            }
            catch (Exception Ex)
            {
                ExceptionRedirecter.HandleException(Ex);
                throw;
            }

            // An empty definition body ends the method with the table cleared but still visible,
            // so the user sees an empty table.
            if (oResponse_BPNode == null || oResponse_BPNode.Body.Trim() == string.Empty)
            {
                oPDGS.Close();
                return;
            }

            #region Mostrar Información

            try
            {
                XmlDocument oXmlDocument_BPNode;
                XmlDocument oXmlDocument_IND;
                oXmlDocument_BPNode = new XmlDocument();
                oXmlDocument_BPNode.LoadXml(oResponse_BPNode.Body.Trim());

                oXmlDocument_IND = new XmlDocument();
                oXmlDocument_IND.LoadXml(oResponse_IND.Body.Trim());

                //Mestro los atributos visibles del proceso
                if (oXmlDocument_BPNode.SelectSingleNode("Attributes").HasChildNodes)
                {
                    string szId;
                    string szDescription;
                    string szValue;
                    HtmlTableRow oTr;
                    HtmlTableCell oTdLabel;
                    HtmlTableCell oTdText;
                    foreach (XmlNode oNodeAtribute in oXmlDocument_BPNode.SelectNodes("Attributes/Attribute"))
                    {
                        szValue = string.Empty;
                        szDescription = string.Empty;
                        szId = oNodeAtribute.SelectSingleNode("AtrId").InnerText.Trim();

                        //No mostramos atributos no visibles, los que no han sido 
                        //seleccionados para ser logueados y la propiedad interna atributo returnData
                        if (szId.ToUpper() == "RETURNDATA")
                            continue;
                        // An attribute is shown only when it has a SaveLog node whose trimmed text
                        // is "1"; a missing node and any other value both skip it.
                        if ((oNodeAtribute.SelectSingleNode("SaveLog") == null) ||
                            (oNodeAtribute.SelectSingleNode("SaveLog").InnerText.Trim() != "1"))
                            continue;

                        szDescription = GetAttributeDescription(oNodeAtribute.SelectSingleNode("Description/Languages"), LanguageID.Trim());

                        //Buscamos el atributo de la instancia para mostrar su valor
                        if (oXmlDocument_IND.SelectSingleNode("Attributes/Attribute[Id='" + szId + "']") != null)
                            if (oXmlDocument_IND.SelectSingleNode("Attributes/Attribute[Id='" + szId + "']/Value") != null)
                                szValue = oXmlDocument_IND.SelectSingleNode("Attributes/Attribute[Id='" + szId + "']/Value").InnerText.Trim();

                        // InnerText is HTML-encoded when rendered, so descriptions and values show
                        // as plain text. The "label" and "text" classes let the stylesheet format
                        // the two columns.
                        oTdLabel = new HtmlTableCell();
                        oTdLabel.Attributes.Add("class", "label");
                        oTdLabel.InnerText = szDescription;

                        oTdText = new HtmlTableCell();
                        oTdText.Attributes.Add("class", "text");
                        oTdText.InnerText = szValue;

                        oTr = new HtmlTableRow();
                        oTr.Cells.Add(oTdLabel);
                        oTr.Cells.Add(oTdText);

                        tblInformation.Rows.Add(oTr);
                    }
                }
            }
            catch
            {
                throw;
            }

            #endregion

            oPDGS.Close();

            oPDGS = null;
            oRequest_BPNode = null;
            oRequest_IND = null;
            oResponse_BPNode = null;
            oResponse_IND = null;
            oParam = null;
        }


        /// <summary>
        /// Obtiene el valor de la descripción del atributo en el idioma deseado
        /// </summary>
        protected string GetAttributeDescription(XmlNode poNodeLanguages, string pszLanguageID)
        {
            // Picks the description in the requested language, falling back first to the entry
            // with Default '1' and then to the first Language element. For example, with entries
            // for "es" (default) and "en", a request for "fr" returns the "es" description. A null
            // or childless node gives an empty string.
            XmlNode oNodeLanguage;
            string szResultTMP = string.Empty;

            if ((poNodeLanguages != null) && (poNodeLanguages.HasChildNodes))
            {
                //Recorro los idiomas en busca del correspondiente al pasado como argumento.
                //Si no lo encuentro, busco el idioma por defecto. Si no lo encuentro, tomo
                //el primero, ya que siempre tengo que devolver algo
                oNodeLanguage = poNodeLanguages.SelectSingleNode("Language[LanguageId='" + pszLanguageID + "']");
                // The language match is exact and case-sensitive in XPath, so a LanguageID of "ES"
                // does not match an entry stored as "es".
                if (oNodeLanguage == null)
                {
                    oNodeLanguage = poNodeLanguages.SelectSingleNode("Language[Default='1']");
                    if (oNodeLanguage == null)
                        oNodeLanguage = poNodeLanguages.SelectSingleNode("Language");
                }
                //Si encontre el nodo al que tengo que buscar la descripcion, busco, sino descarto el resultado
                if (oNodeLanguage.SelectSingleNode("Description") != null)
                    szResultTMP = oNodeLanguage.SelectSingleNode("Description").InnerText.Trim();
                else
                    szResultTMP = string.Empty;
            }
            return szResultTMP;
        }

        /// <summary>
        /// Switches the content area back to the attribute table and rebuilds it. This is also how
        /// the user returns from a trace or access denied view.
        /// </summary>
        protected void btnInformationPreview_Click(object sender, System.EventArgs e)
        {
            tblInformation.Visible = true;
            ContentArea.Visible = false;
            ShowInformation();
        }

        /// <summary>
        /// Locks the instance and then marks the matching row of the inbox grid. The row index
        /// comes from Session["RowIndex"], not from the RowIndex property.
        /// </summary>
        protected void btnLockPreview_Click(object sender, System.EventArgs e)
        {
            tblInformation.Visible = true;
            ContentArea.Visible = false;

            // A false result means the right check failed and the access denied page is already
            // shown in ContentArea, so the grid is left unchanged.
            if (LockUnlockInstance(true) == false) { return; }

            //Despues de realizar lock lockeo la botonera
            if (Session["RowIndex"] != null)
            {
                RowIndex = (int)Session["RowIndex"];
            }
            else
            {
                return;
            }

            //10/12/2009 Se protege la variable inboxPart para que no salga de paso
            if (Parent.FindControl("InboxPart") != null)
            {
                // The inbox part is found as a sibling by the ID "InboxPart" under the same
                // parent. When it is absent, the lock still holds on the service side and only the
                // grid is not updated.
                inboxPart oInboxPart = Parent.FindControl("InboxPart") as inboxPart;
                if (oInboxPart != null)
                {
                    if (oInboxPart.FindControl("gridInstances") != null)
                    {
                        GridView oGdvInstances = oInboxPart.FindControl("gridInstances") as GridView;

                        if ((oGdvInstances != null) && (oGdvInstances.Rows[RowIndex] != null))
                        {
                            //Asignar a la fila que se quiere lockear el atributo isLocked
                            oGdvInstances.Rows[RowIndex].Attributes["isLocked"] = "true";
                            oInboxPart.m_bRealizarOrdenamiento = true;
                            oInboxPart.m_bOrderByPage = false;
                            //06/05/2009 Se asigna botón btnExecute de la grilla instancias
                            if (oGdvInstances.Rows[RowIndex].FindControl(m_BUTTONEXECUTE) != null)
                            {
                                ((System.Web.UI.WebControls.Button)(oGdvInstances.Rows[RowIndex].FindControl(m_BUTTONEXECUTE))).CssClass = "buttonLocked";
                                ((System.Web.UI.WebControls.Button)(oGdvInstances.Rows[RowIndex].FindControl(m_BUTTONEXECUTE))).Enabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the Lock or UnLock right and then asks the service to lock or unlock the
        /// instance. On success a message row is put in tblInformation and true is returned. When
        /// denied, the access denied page is shown in ContentArea and false is returned.
        /// </summary>
        protected bool LockUnlockInstance(bool pLock)
        {
            PDGSClient oPDGS = null;
            InvokeSimpleRequest oRequest = null;
            InvokeSimpleRequest oRequestValidation = null;
            // Clearing the rows here means the attribute table is replaced by the success message,
            // or left empty when access is denied.
            tblInformation.Rows.Clear();

            //en el caso de que hayan perdido la variable, la recupero de la sesión

            if (BusinessProcessID == (long)0)
                BusinessProcessID = (long)Session["BusinessProcessID"];
            if (VersionID == (long)0)
                VersionID = (long)(Session["VersionID"]);
            if (InstanceID == (long)0)
                InstanceID = (long)(Session["InstanceID"]);
            if (SubProID == (long)0)
                SubProID = (long)(Session["SubProID"]);
            if (ActivityID == (long)0)
                ActivityID = (long)(Session["ActivityID"]);
            if (LanguageID == string.Empty)
                LanguageID = (Session["LanguageID"].ToString());
            if (OrganizationID == string.Empty)
                OrganizationID = (Session["OrganizationID"].ToString());
            if (OperationalUnitID == string.Empty)
                OperationalUnitID = (Session["OperationalUnitID"].ToString());
            if (ProfileID == string.Empty)
                ProfileID = (Session["ProfileID"].ToString());
            if (UserID == string.Empty)
                UserID = (Session["UserID"].ToString());

            oRequestValidation = new InvokeSimpleRequest();
            oRequestValidation.MethodName = "ProfileGetRight";

            ParamList oParams = new ParamList();

            oParams.Add("ProfileID", ProfileID);
            oParams.Add("GroupID", "BPW");
            // The right item differs between locking and unlocking, so a profile can be allowed
            // one and denied the other.
            if (pLock)
                oParams.Add("ItemID", "Lock");
            else
                oParams.Add("ItemID", "UnLock");

            oRequestValidation.ParamList = oParams.ToString();


            oPDGS = new PDGSClient();
            oPDGS.Open();
            InvokeResponse oResponseValidation;
            try
            {
                oResponseValidation = oPDGS.Invoke(oRequestValidation);
            }
            catch (Exception Ex)
            {
                ExceptionRedirecter.HandleException(Ex);
                throw;
            }
            // Only a trimmed body of exactly "0" denies here. This is unlike RightExecuteFunction,
            // which grants only on "1", so an empty body lets the lock go ahead.
            if (oResponseValidation.Body.Trim() == "0")
            {
                objQueryStringHelper.AddParam("ExecuteAction", "Yes");
                tblInformation.Visible = false;
                ContentArea.Visible = true;
                // The denied page is loaded into the ContentArea element with ExecuteAction=Yes in
                // the encrypted query string, plus the GUID and ToolId=DG as plain parameters.
                ContentArea.Attributes["src"] = "cntAccessDeniedPart.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG";
                return false;
            }

            oRequest = new InvokeSimpleRequest();
            oRequest.MethodName = "BusinessProcess|InstanceLockUnLock";

            oParams = new ParamList();

            // The current user is sent both as the user taking the lock (UsrLock) and as the
            // caller (UsrId).
            oParams.Add("Lock", pLock);
            oParams.Add("UsrLock", UserID);
            oParams.Add("OrgId", OrganizationID);
            oParams.Add("UoId", OperationalUnitID);
            oParams.Add("PrfId", ProfileID);
            oParams.Add("UsrId", UserID);
            oParams.Add("PngId", BusinessProcessID);
            oParams.Add("VersionId", VersionID);
            oParams.Add("SubProId", SubProID);
            oParams.Add("ActId", ActivityID);
            oParams.Add("InsId", InstanceID);
            oRequest.ParamList = oParams.ToString();
            oParams = null;

            try
            {
                // The service response is not read. Success is assumed unless Invoke throws, and
                // then the message below is shown.
                oPDGS.Invoke(oRequest);

                #region Mostrar Lockear o Unlockear

                HtmlTableRow oRow;
                HtmlTableCell oCeldaMensaje;
                // The message is a red, italic label in a single-cell row. Its text is copied from
                // the hidden markup labels, so wording changes belong in the .ascx file.
                Label oLabelMensaje = new Label();
                oLabelMensaje.ForeColor = Color.Red;
                oLabelMensaje.Font.Italic = true;
                oCeldaMensaje = new HtmlTableCell();

                if (pLock)
                    oLabelMensaje.Text = lblInstanceLock.Text;
                else
                    oLabelMensaje.Text = lblInstanceUnlock.Text;

                oCeldaMensaje.Controls.Add(oLabelMensaje);

                oRow = new HtmlTableRow();
                oRow.Controls.Add(oCeldaMensaje);

                tblInformation.Rows.Add(oRow);
                #endregion
            }
            catch
            {
                throw;
            }
            oPDGS.Close();

            return true;
        }

        /// <summary>
        /// Unlocks the instance and restores the inbox grid row's execute button to enabled with
        /// the "button" class. The inbox fields are set as in the lock handler.
        /// </summary>
        protected void btnUnlockPreview_Click(object sender, System.EventArgs e)
        {
            tblInformation.Visible = true;
            ContentArea.Visible = false;

            // A false result means access was denied and the denied page is already shown, so the
            // grid is left as it is.
            if (LockUnlockInstance(false) == false) { return; }

            //Despues de realizar lock lockeo la botonera
            if (Session["RowIndex"] != null)
            {
                RowIndex = (int)Session["RowIndex"];
            }
            else
            {
                return;
            }
            //10/12/2009 Se protege la variable inboxPart para que no salga de paso

            if (Parent.FindControl("InboxPart") != null)
            {
                inboxPart oInboxPart = Parent.FindControl("InboxPart") as inboxPart;

                if (oInboxPart != null)
                {

                    if (oInboxPart.FindControl("gridInstances") != null)
                    {
                        GridView oGdvInstances = oInboxPart.FindControl("gridInstances") as GridView;

                        //06/05/2009 Se asigna botón btnExecute de la grilla instancias

                        if ((oGdvInstances != null) && (oGdvInstances.Rows[RowIndex] != null))
                        {
                            oInboxPart.m_bRealizarOrdenamiento = true;
                            oInboxPart.m_bOrderByPage = false;
                            if (oGdvInstances.Rows[RowIndex].FindControl(m_BUTTONEXECUTE) != null)
                            {
                                ((System.Web.UI.WebControls.Button)(oGdvInstances.Rows[RowIndex].FindControl(m_BUTTONEXECUTE))).Enabled = true;
                                ((System.Web.UI.WebControls.Button)(oGdvInstances.Rows[RowIndex].FindControl(m_BUTTONEXECUTE))).CssClass = "button";
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Checks the TraceText right for the profile and then opens the text trace. The
        /// ContentArea is shown and the table hidden before the result is known, so a denial shows
        /// the denied page in place.
        /// </summary>
        protected void btnTextTracePreview_Click(object sender, System.EventArgs e)
        {
            PDGSClient oPDGS = null;
            InvokeSimpleRequest oRequestValidation = null;
            // The helper is recreated when missing, because ShowTraceText and the denied path both
            // add parameters to it.
            if (objQueryStringHelper == null)
                objQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            if (ProfileID == string.Empty) { ProfileID = Session["ProfileID"].ToString(); }
            oRequestValidation = new InvokeSimpleRequest();
            oRequestValidation.MethodName = "ProfileGetRight";

            ParamList oParams = new ParamList();

            oParams.Add("ProfileID", ProfileID);
            oParams.Add("GroupID", "BPW");
            oParams.Add("ItemID", "TraceText");

            oRequestValidation.ParamList = oParams.ToString();

            oPDGS = new PDGSClient();
            oPDGS.Open();
            InvokeResponse oResponseValidation;
            try
            {
                oResponseValidation = oPDGS.Invoke(oRequestValidation);
                oPDGS.Close();
            }
            catch (Exception Ex)
            {
                ExceptionRedirecter.HandleException(Ex);
                throw;
            }
            tblInformation.Visible = false;
            ContentArea.Visible = true;
            // Only a trimmed body of "0" denies; any other body goes on to the trace.
            if (oResponseValidation.Body.Trim() == "0")
            {
                objQueryStringHelper.AddParam("ExecuteAction", "Yes");
                ContentArea.Attributes["src"] = "cntAccessDeniedPart.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG";
                return;
            }
            ShowTraceText();
        }

        /// <summary>
        /// Builds the encrypted URL of the text trace page for the current instance and hands it to
        /// the client. Process, version, instance and identity values come from the properties, or
        /// from Session when they are still empty.
        /// </summary>
        protected void ShowTraceText()
        {
            if (OrganizationID == string.Empty) { OrganizationID = Session["OrganizationID"].ToString(); }
            if (OperationalUnitID == string.Empty) { OperationalUnitID = Session["OperationalUnitID"].ToString(); }
            if (ProfileID == string.Empty) { ProfileID = Session["ProfileID"].ToString(); }
            if (UserID == string.Empty) { UserID = Session["UserID"].ToString(); }
            if (InstanceID == 0) { InstanceID = (long)Session["InstanceID"]; }
            if (BusinessProcessID == 0) { BusinessProcessID = (long)Session["BusinessProcessID"]; }
            if (VersionID == 0) { VersionID = (long)Session["VersionID"]; }
            if (LanguageID == string.Empty) { LanguageID = Session["LanguageID"].ToString(); }

            objQueryStringHelper.AddParam("OId", OrganizationID);
            objQueryStringHelper.AddParam("UoId", OperationalUnitID);
            objQueryStringHelper.AddParam("PId", ProfileID);
            objQueryStringHelper.AddParam("UId", UserID);
            objQueryStringHelper.AddParam("InsId", InstanceID.ToString());
            objQueryStringHelper.AddParam("PngId", BusinessProcessID.ToString());
            objQueryStringHelper.AddParam("VersionId", VersionID.ToString());
            // These IDs are sent as "0" whatever the current subprocess and activity are. Only the
            // instance, process and version identify what is traced.
            objQueryStringHelper.AddParam("SubProId", "0");
            objQueryStringHelper.AddParam("ActId", "0");
            objQueryStringHelper.AddParam("NetId", "0");
            objQueryStringHelper.AddParam("EntityId", "0");
            objQueryStringHelper.AddParam("EntityType", "0");
            objQueryStringHelper.AddParam("Lng", LanguageID);


            // The resolved URL is rewritten so that every "WebParts" becomes "Containers". For
            // example, "WebParts/cntTextTrace.aspx?..." becomes
            // "Containers/cntTextTrace.aspx?...".
            string url = ResolveClientUrl("cntTextTrace.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG");
            url = url.Replace("WebParts", "Containers");
            // In this mode the URL goes into Session["UrlModalTrace"] and no script is registered
            // here. Otherwise a startup script calls OpenModalWindow with false as its second
            // argument. JavaScriptStringEncode keeps quotes in the URL from ending the script
            // string.
            if (ModoApetura == "PetraForToday")
                Session["UrlModalTrace"] = url;
            else
                ScriptManager.RegisterStartupScript(this, GetType(), "modalTrace", "OpenModalWindow('" + HttpUtility.JavaScriptStringEncode(url) + "',false);", true);
        }

        /// <summary>
        /// Checks the execute right, then launches the function chosen in ddlConnectors. The launch
        /// goes into the inbox part's iframe when that part is on the page, and otherwise redirects
        /// the whole page.
        /// </summary>
        protected void btnExecutePreview_Click(object sender, System.EventArgs e)
        {
            // ExecuteAction is added before the check so the access denied redirect carries it.
            // Response.Redirect with one argument ends the response, so nothing below runs when
            // access is denied.
            objQueryStringHelper.AddParam("ExecuteAction", "Yes");
            if (!RightExecuteFunction())
            {
                Response.Redirect("cntAccessDenied.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG");
            }

            string szConnectorID = "0";
            long lTransactionOriginID = 0;
            string url;
            inboxPart oInboxPart;
            previewPart oPreviewPart;
            bool bFlagLoadInbox = false;

            if (OrganizationID.Trim() == string.Empty) { OrganizationID = Session["OrganizationID"].ToString(); }
            if (OperationalUnitID.Trim() == string.Empty) { OperationalUnitID = Session["OperationalUnitID"].ToString(); }
            if (ProfileID.Trim() == string.Empty) { ProfileID = Session["ProfileID"].ToString(); }
            if (UserID.Trim() == string.Empty) { UserID = Session["UserID"].ToString(); }
            // Unlike the string values, the numeric IDs are always reloaded from Session here,
            // replacing any property value. long.Parse throws if one of these Session entries is
            // missing.
            BusinessProcessID = long.Parse(Session["BusinessProcessID"].ToString());
            VersionID = long.Parse(Session["VersionID"].ToString());
            InstanceID = long.Parse(Session["InstanceID"].ToString());
            if (LanguageID.Trim() == string.Empty) { LanguageID = Session["LanguageID"].ToString(); }
            ActivityID = long.Parse(Session["ActivityID"].ToString());
            SubProID = long.Parse(Session["SubProID"].ToString());
            if (Key.Trim() == string.Empty) { Key = Session["Key"].ToString(); }

            // With an empty dropdown nothing is launched and the click has no visible effect.
            if (ddlConnectors != null)
                if (ddlConnectors.Items.Count > 0)
                {
                    szConnectorID = ddlConnectors.SelectedValue;

                    objQueryStringHelper.AddParam("OId", OrganizationID);
                    objQueryStringHelper.AddParam("UoId", OperationalUnitID);
                    objQueryStringHelper.AddParam("PId", ProfileID);
                    objQueryStringHelper.AddParam("UId", UserID);
                    objQueryStringHelper.AddParam("Lng", LanguageID);
                    objQueryStringHelper.AddParam("ActDesc", ActivityDescription);
                    objQueryStringHelper.AddParam("PngDesc", BusinessProcessDescription);
                    objQueryStringHelper.AddParam("NodeKey", Key);

                    objQueryStringHelper.AddParam("PngId", BusinessProcessID.ToString());
                    objQueryStringHelper.AddParam("VersionId", VersionID.ToString());
                    objQueryStringHelper.AddParam("SubProId", SubProID.ToString());
                    objQueryStringHelper.AddParam("ActId", ActivityID.ToString());
                    objQueryStringHelper.AddParam("InsId", InstanceID.ToString());

                    objQueryStringHelper.AddParam("FncId", szConnectorID);

                    // The origin transaction ID is always 0 here.
                    objQueryStringHelper.AddParam("TrxIdOrigen", lTransactionOriginID.ToString());
                    string szEncryptedQueryString = objQueryStringHelper.GetEncryptedQueryString();

                    if (Parent.FindControl("InboxPart") != null)
                    {
                        oInboxPart = Parent.FindControl("InboxPart") as inboxPart;
                        if (oInboxPart != null)
                        {
                            oInboxPart.HeaderVisible = false;
                            // The inbox content panel is hidden and the iFrameShowFunction element
                            // is shown by clearing its inline display style. Then it gets the
                            // launch URL, so the function runs inside the inbox part.
                            if (oInboxPart.FindControl("pnlGeneralContent") != null)
                            {
                                ((System.Web.UI.WebControls.Panel)(oInboxPart.FindControl("pnlGeneralContent"))).Visible = false;
                                ((System.Web.UI.HtmlControls.HtmlGenericControl)(oInboxPart.FindControl("iFrameShowFunction"))).Style[HtmlTextWriterStyle.Display] = string.Empty;

                                ((System.Web.UI.HtmlControls.HtmlGenericControl)(oInboxPart.FindControl("iFrameShowFunction"))).Attributes.Add
                                    ("src", ("cntLaunch.aspx" + szEncryptedQueryString + "&GUID=" + Request["GUID"] + "&ToolId=DG"));

                                bFlagLoadInbox = true;
                            }
                        }
                    }

                    // Hides whatever control has the ID "PreviewPart" under the parent, which lets
                    // the launched function take the space.
                    if (Parent.FindControl("PreviewPart") != null)
                    {
                        oPreviewPart = Parent.FindControl("PreviewPart") as previewPart;
                        if (oPreviewPart != null)
                        {
                            oPreviewPart.Visible = false;
                        }
                    }

                    // The full page redirect happens only when no inbox part with a content panel
                    // was found.
                    if (bFlagLoadInbox == false)
                    {
                        url = ("cntLaunch.aspx" + szEncryptedQueryString + "&GUID=" + Request["GUID"] + "&ToolId=DG");
                        Response.Redirect(url);
                    }
                }
        }

        /// <summary>
        /// Checks the TraceGraphical right and then opens the graphical trace. On denial, the
        /// denied page opens the same way the trace would, in a modal or through
        /// Session["UrlModalTrace"], and is not shown in ContentArea as in the text trace handler.
        /// </summary>
        protected void btnGraphicalTracePreview_Click(object sender, System.EventArgs e)
        {
            PDGSClient oPDGS = null;
            InvokeSimpleRequest oRequestValidation = null;
            if (objQueryStringHelper == null)
                objQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            if (ProfileID == string.Empty) { ProfileID = Session["ProfileID"].ToString(); }
            oRequestValidation = new InvokeSimpleRequest();
            oRequestValidation.MethodName = "ProfileGetRight";

            ParamList oParams = new ParamList();

            oParams.Add("ProfileID", ProfileID);
            oParams.Add("GroupID", "BPW");
            oParams.Add("ItemID", "TraceGraphical");

            oRequestValidation.ParamList = oParams.ToString();

            oPDGS = new PDGSClient();
            oPDGS.Open();
            InvokeResponse oResponseValidation;
            try
            {
                oResponseValidation = oPDGS.Invoke(oRequestValidation);
                oPDGS.Close();
            }
            catch (Exception Ex)
            {
                ExceptionRedirecter.HandleException(Ex);
                throw;
            }
            tblInformation.Visible = false;
            ContentArea.Visible = true;
            if (oResponseValidation.Body.Trim() == "0")
            {
                objQueryStringHelper.AddParam("ExecuteAction", "Yes");
                // Unlike ShowTraceText, this URL is not rewritten from "WebParts" to "Containers".
                // The modal call here passes only the URL.
                string url = ResolveClientUrl("cntAccessDeniedPart.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG");
                if (ModoApetura == "PetraForToday")
                    Session["UrlModalTrace"] = url;
                else
                    ScriptManager.RegisterStartupScript(this, GetType(), "modalTrace", "OpenModalWindow('" + HttpUtility.JavaScriptStringEncode(url) + "');", true);
                return;
            }
            ShowGraphicTrace();
        }

        /// <summary>
        /// Builds the graphical trace URL from the base address in Application["DGGraphicTrace"]
        /// followed by "Start.asp". This method sends the real subprocess, activity and node key,
        /// where the text trace sends zeros.
        /// </summary>
        protected void ShowGraphicTrace()
        {
            if (BusinessProcessID == 0) { BusinessProcessID = (long)Session["BusinessProcessID"]; }
            if (VersionID == 0) { VersionID = (long)Session["VersionID"]; }
            if (InstanceID == 0) { InstanceID = (long)Session["InstanceID"]; }
            if (SubProID == 0) { SubProID = (long)Session["SubProID"]; }
            if (ActivityID == 0) { ActivityID = (long)Session["ActivityID"]; }
            if (LanguageID == string.Empty) { LanguageID = Session["LanguageID"].ToString(); }
            if (OrganizationID == string.Empty) { OrganizationID = Session["OrganizationID"].ToString(); }
            if (OperationalUnitID == string.Empty) { OperationalUnitID = Session["OperationalUnitID"].ToString(); }
            if (ProfileID == string.Empty) { ProfileID = Session["ProfileID"].ToString(); }
            if (UserID == string.Empty) { UserID = Session["UserID"].ToString(); }
            if (Key.Trim() == string.Empty) { Key = Session["Key"].ToString(); }

            objQueryStringHelper.AddParam("UId", UserID);
            // ToolId is added both inside the encrypted string and again as a plain parameter on
            // the final URL.
            objQueryStringHelper.AddParam("ToolId", "DG");
            objQueryStringHelper.AddParam("Lng", LanguageID);
            objQueryStringHelper.AddParam("UoId", OperationalUnitID);
            objQueryStringHelper.AddParam("OId", OrganizationID);
            objQueryStringHelper.AddParam("PId", ProfileID);
            objQueryStringHelper.AddParam("NodeKey", Key);
            objQueryStringHelper.AddParam("OnClickType", "22");
            objQueryStringHelper.AddParam("FilterType", "2");

            string url;
            // Application["DGGraphicTrace"] must be set at application level. The value is joined
            // directly to "Start.asp", so it needs its own trailing separator.
            url = Application["DGGraphicTrace"].ToString() + "Start.asp";
            objQueryStringHelper.AddParam("PngId", BusinessProcessID.ToString());
            objQueryStringHelper.AddParam("VersionId", VersionID.ToString());
            objQueryStringHelper.AddParam("SubProId", SubProID.ToString());
            objQueryStringHelper.AddParam("ActId", ActivityID.ToString());
            objQueryStringHelper.AddParam("InsId", InstanceID.ToString());

            string szQS;
            szQS = objQueryStringHelper.GetEncryptedQueryString();
            url = url + szQS + "&GUID=" + Request["GUID"] + "&ToolId=DG";
            // Same handoff as the text trace. The modal script uses the shared "modalTrace" key
            // with true as its second argument, so only one trace script with that key is
            // registered per request.
            if (ModoApetura == "PetraForToday")
                Session["UrlModalTrace"] = url;
            else
                ScriptManager.RegisterStartupScript(this, GetType(), "modalTrace", "OpenModalWindow('" + HttpUtility.JavaScriptStringEncode(url) + "',true);", true);
        }

        #endregion
    }
}
