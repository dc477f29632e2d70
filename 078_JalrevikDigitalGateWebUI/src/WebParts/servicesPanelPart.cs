/*
 * Shows the services reported by a remote endpoint in one grid and, on request, the methods of a
 * chosen service in a second grid, and lets the user switch either one on or off through image
 * buttons. Each remote call builds an InvokeSimpleRequest with a "Services|..." method name and a
 * serialized ParamList, opens a new PDGSClient, invokes it and closes it in a finally block. The
 * two list calls deserialize the response body and bind the result to a grid. Page_Load rebuilds
 * the icon paths on every request, fills the services grid only on first load, and leaves later
 * postbacks to view state. Showing a service's methods stores its name in a hidden field, which
 * the method toggle reads back to know which service to address.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using Elrevio.LorneZa.Helpers.Serialization;
using JALREVIK.BPMSuite.Services.EntityServices;
using JALREVIK.BPMSuite.Services.EntityMethods;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public class servicesPanelPart : webPartBase
    {
        #region members
        
        /// <summary>
        /// Theme-relative URL of the active icon, used by both RowDataBound handlers and both click
        /// handlers. For example, theme "Blue" gives "../App_Themes/Blue/Images/active.png".
        /// </summary>
        private string m_szActiveImagePath;
        private string m_szInactiveImagePath;

        protected GridView gridServices;
        protected GridView gridMethods;
        /// <summary>
        /// Holds the name of the service whose methods are currently listed, so a later
        /// method-toggle postback can send it along with the method name.
        /// </summary>
        protected HiddenField hidServiceName;

        #endregion
        #region events handler

        protected void Page_Load(object sender, EventArgs e)
        {
            // Plain fields are not kept across requests, so the paths are set before the
            // IsPostBack check; click handlers that run later in the same postback need them.
            m_szActiveImagePath = "../App_Themes/" + Page.Theme + "/Images/active.png";
            m_szInactiveImagePath = "../App_Themes/" + Page.Theme + "/Images/inactive.png";

            // With paging off, each grid shows the whole collection it is bound to.
            this.gridServices.AllowPaging = false;
            this.gridMethods.AllowPaging = false;

            if (!IsPostBack)
            {
                // On postbacks the rows come from view state, so icons changed by a click are not
                // overwritten by a fresh fetch.
                FillServices();
            }

            ClearImage();
        }

        /// <summary>
        /// Empties the fourth cell of any services data row whose state button has a blank image
        /// URL. Rows where FindControl finds no button are skipped.
        /// </summary>
        protected void ClearImage()
        {
            foreach (GridViewRow oRow in this.gridServices.Rows)
            {
                if (oRow.RowType == DataControlRowType.DataRow)
                {
                    ImageButton oImg = oRow.FindControl("imgState") as ImageButton;
                    if (oImg != null && oImg.ImageUrl.Trim() == String.Empty)
                    {
                        // Index 3 is the fourth column, the same cell that
                        // gridServices_RowDataBound clears for the Digital Gate Service row.
                        oRow.Cells[3].Controls.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Sets each service row's icon from the button's "state" attribute, which must read "True"
        /// or "False" because bool.Parse throws on anything else. It also rewrites the URL link so
        /// it names this server.
        /// </summary>
        protected void gridServices_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton oImg = e.Row.FindControl("imgState") as ImageButton;

                //No podemos cambiar el estado de DGS
                if (oImg.Attributes["serviceName"] != null && oImg.Attributes["serviceName"].Trim().ToUpper() == "DIGITAL GATE SERVICE")
                {
                    // Removing the cell's controls takes the state button off this row, so the
                    // service can't be toggled here. The match ignores case and outer spaces, so "
                    // digital gate service " matches.
                    e.Row.Cells[3].Controls.Clear();
                }

                if (oImg != null)
                {
                    if (bool.Parse(oImg.Attributes["state"]))
                    {
                        oImg.ImageUrl = m_szActiveImagePath;
                    }
                    else
                    {
                        oImg.ImageUrl = m_szInactiveImagePath;
                    }
                    oImg = null;
                }

                //Cambiamos el dominio para tener un link correcto
                HyperLink oLink = e.Row.FindControl("lnkURL") as HyperLink;
                if (oLink != null)
                {
                    oLink.NavigateUrl = oLink.NavigateUrl.Replace("localhost", Server.MachineName);
                    oLink.Text = oLink.NavigateUrl;
                }
            }
        }

        /// <summary>
        /// Applies the same icon mapping to method rows through the "imgMethodState" button. No
        /// cell is cleared here.
        /// </summary>
        protected void gridMethods_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton oImg = e.Row.FindControl("imgMethodState") as ImageButton;

                if (oImg != null)
                {
                    if (bool.Parse(oImg.Attributes["state"]))
                    {
                        oImg.ImageUrl = m_szActiveImagePath;
                    }
                    else
                    {
                        oImg.ImageUrl = m_szInactiveImagePath;
                    }
                    oImg = null;
                }
            }
        }

        /// <summary>
        /// Loads the methods of the service named in the clicked button's "serviceName" attribute.
        /// If the attribute is missing, nothing happens.
        /// </summary>
        protected void btnShowMethods_Click(object sender, EventArgs e)
        {
            Button oBtn = sender as Button;

            if (oBtn != null)
            {
                if (oBtn.Attributes["serviceName"] != null)
                {
                    string szServiceName = oBtn.Attributes["serviceName"];
                    FillMethods(szServiceName);
                    // This is set only after FillMethods returns. If the fetch throws, the hidden
                    // field keeps the previous service name.
                    this.hidServiceName.Value = szServiceName;
                }

                oBtn = null;
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Asks the endpoint for all services with an empty ParamList and binds the resulting
        /// collection. If the result does not deserialize to a Services instance, the grid stays
        /// unbound.
        /// </summary>
        protected void FillServices()
        {
            TalraNor.PDGSClient oClient;
            TalraNor.InvokeSimpleRequest oSimpleRequest = new TalraNor.InvokeSimpleRequest();
            TalraNor.InvokeResponse oResponse;
            ParamList oParamList = new ParamList();
            Services oServices;

            oSimpleRequest.MethodName = "Services|GetAllServices";
            oSimpleRequest.ParamList = oParamList.ToString();

            oClient = new TalraNor.PDGSClient();

            try
            {
                // invoke web service
                oClient.Open();
                oResponse = oClient.Invoke(oSimpleRequest);
                // The trimmed body is turned into UTF-16 bytes with Encoding.Unicode before
                // deserializing.
                oServices = SerializationHelper.Deserialize(Encoding.Unicode.GetBytes(oResponse.Body.Trim()), typeof(Services)) as Services;

                if (oServices != null)
                {
                    this.gridServices.DataSource = oServices.ServiceCollection;
                    this.gridServices.DataBind();

                    oServices = null;
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace, and the finally block still runs.
                throw;
            }
            finally
            {
                // Close runs whether Invoke succeeded or threw.
                oClient.Close();
                oClient = null;
                oSimpleRequest = null;
                oResponse = null;
                oParamList = null;
            }
        }

        /// <summary>
        /// Works like FillServices, but adds "ServiceName" to the ParamList and binds the method
        /// collection to gridMethods.
        /// </summary>
        protected void FillMethods(string pszServiceName)
        {
            TalraNor.PDGSClient oClient;
            TalraNor.InvokeSimpleRequest oSimpleRequest = new TalraNor.InvokeSimpleRequest();
            TalraNor.InvokeResponse oResponse;
            ParamList oParamList = new ParamList();
            JALREVIK.BPMSuite.Services.EntityMethods.Methods oMethods;

            oSimpleRequest.MethodName = "Services|GetAllMethodsByService";
            oParamList.Add("ServiceName", pszServiceName);
            oSimpleRequest.ParamList = oParamList.ToString();

            oClient = new TalraNor.PDGSClient();

            try
            {
                // invoke web service
                oClient.Open();
                oResponse = oClient.Invoke(oSimpleRequest);
                oMethods = SerializationHelper.Deserialize(Encoding.Unicode.GetBytes(oResponse.Body.Trim()), typeof(Methods)) as Methods;

                if (oMethods != null)
                {
                    this.gridMethods.DataSource = oMethods.MethodCollection;
                    this.gridMethods.DataBind();

                    oMethods = null;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                oClient.Close();
                oClient = null;
                oSimpleRequest = null;
                oResponse = null;
                oParamList = null;
            }
        }

        /// <summary>
        /// Sends "Services|SetServiceState" with the service name and the target flag. The response
        /// body is not read, so only an exception tells the caller that the call failed.
        /// </summary>
        protected void ChangeServiceStatus(string pszServiceName, bool pbActivate)
        {
            TalraNor.PDGSClient oClient;
            TalraNor.InvokeSimpleRequest oSimpleRequest = new TalraNor.InvokeSimpleRequest();
            TalraNor.InvokeResponse oResponse;
            ParamList oParamList = new ParamList();

            oSimpleRequest.MethodName = "Services|SetServiceState";
            oParamList.Add("ServiceName", pszServiceName);
            oParamList.Add("Activate", pbActivate);
            oSimpleRequest.ParamList = oParamList.ToString();

            oClient = new TalraNor.PDGSClient();

            try
            {
                // invoke web service
                oClient.Open();
                oResponse = oClient.Invoke(oSimpleRequest);
            }
            catch
            {
                throw;
            }
            finally
            {
                oClient.Close();
                oClient = null;
                oSimpleRequest = null;
                oResponse = null;
                oParamList = null;
            }
        }

        /// <summary>
        /// Sends "Services|SetMethodState". The service name is needed alongside the method name to
        /// say which service the method belongs to.
        /// </summary>
        protected void ChangeMethodStatus(string pszServiceName, string pszMethodName, bool pbActivate)
        {
            TalraNor.PDGSClient oClient;
            TalraNor.InvokeSimpleRequest oSimpleRequest = new TalraNor.InvokeSimpleRequest();
            TalraNor.InvokeResponse oResponse;
            ParamList oParamList = new ParamList();

            oSimpleRequest.MethodName = "Services|SetMethodState";
            oParamList.Add("ServiceName", pszServiceName);
            oParamList.Add("MethodName", pszMethodName);
            oParamList.Add("Activate", pbActivate);

            oSimpleRequest.ParamList = oParamList.ToString();
            oClient = new TalraNor.PDGSClient();

            try
            {
                // invoke web service
                oClient.Open();
                oResponse = oClient.Invoke(oSimpleRequest);
            }
            catch
            {
                throw;
            }
            finally
            {
                oClient.Close();
                oClient = null;
                oSimpleRequest = null;
                oResponse = null;
                oParamList = null;
            }
        }

        /// <summary>
        /// Toggles a service by asking the endpoint for the opposite of the button's current state,
        /// then swapping the icon and the attribute. For example, state "True" sends Activate
        /// false, shows the inactive icon and stores "False". Because ChangeServiceStatus runs
        /// first, an exception there leaves the icon and the attribute unchanged.
        /// </summary>
        protected void imgState_Click(object sender, ImageClickEventArgs e)
        {
            ImageButton oImg = sender as ImageButton;

            if (oImg != null)
            {
                if (oImg.Attributes["serviceName"] != null)
                {
                    string szServiceName = oImg.Attributes["serviceName"];

                    if (oImg.Attributes["state"] != null)
                    {
                        bool bState = bool.Parse(oImg.Attributes["state"]);
                        bool bActivate = !bState;

                        ChangeServiceStatus(szServiceName, bActivate);

                        if (bState)
                        {
                            oImg.ImageUrl = m_szInactiveImagePath;
                        }
                        else
                        {
                            oImg.ImageUrl = m_szActiveImagePath;
                        }

                        // Storing the new value lets the next click toggle again without
                        // refetching the grid.
                        oImg.Attributes["state"] = bActivate.ToString();
                    }
                }

                oImg = null;
            }
        }

        /// <summary>
        /// Toggles a method the same way imgState_Click toggles a service. It takes the service
        /// name from hidServiceName rather than from the button, so it relies on
        /// btnShowMethods_Click having stored the name of the service whose methods are shown.
        /// </summary>
        protected void imgMethodState_Click(object sender, ImageClickEventArgs e)
        {
            ImageButton oImg = sender as ImageButton;

            if (oImg != null)
            {
                if (oImg.Attributes["methodName"] != null)
                {
                    string szServiceName;
                    string szMethodName = oImg.Attributes["methodName"];

                    if (oImg.Attributes["state"] != null)
                    {
                        bool bState = bool.Parse(oImg.Attributes["state"]);
                        bool bActivate = !bState;

                        szServiceName = hidServiceName.Value;

                        ChangeMethodStatus(szServiceName, szMethodName, bActivate);

                        if (bState)
                        {
                            oImg.ImageUrl = m_szInactiveImagePath;
                        }
                        else
                        {
                            oImg.ImageUrl = m_szActiveImagePath;
                        }

                        // The "state" attribute now matches the icon, so a second click sends the
                        // opposite flag.
                        oImg.Attributes["state"] = bActivate.ToString();
                    }
                }

                oImg = null;
            }
        }

        #endregion
    }
}
