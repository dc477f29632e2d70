/*
 * Shows one status message in a web part, chosen from the request's query string. Page_Load builds
 * a QueryStringHelper from the query string and the GUID value. It then tests the Locked,
 * InsNotExist and FncId parameters in that order, and the first non-empty one wins. That branch
 * sets a header text when the header is visible, and builds a message from two localized strings
 * around the bolded, HTML-encoded parameter value. It also sets the restricted image. When none of
 * the three is present, the controls keep their markup defaults.
 */
using System;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
using System.Web.UI.WebControls;



namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class informationPart : webPartBase
    {

        #region HelperMembers

        /// <summary>
        /// Created anew on every load, and used only inside Page_Load.
        /// </summary>
        private JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper objQueryString;

        #endregion HelperMembers
        #region Events

        /// <summary>
        /// Page load
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //CreateQueryString
            objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);

            // Null and empty are both rejected, so a parameter that is present with an empty value
            // counts as absent and a later branch can still match.
            if (objQueryString.GetParam("Locked") != null && objQueryString.GetParam("Locked") != string.Empty)
            {
                if(HeaderVisible)
                    HeaderText = GetLocalResourceObject("zHeaderText").ToString();

                // HtmlDecode of the literal tags gives back the same tags, so the encoded value
                // appears in bold. The second resource string is decoded, so any entities in it
                // become literal characters in the label.
                lblMessage.Text = GetLocalResourceObject("zLockedInstance1").ToString()
                    + " " + Server.HtmlDecode("<b>") + Server.HtmlEncode(objQueryString.GetParam("Locked")) + Server.HtmlDecode("</b>") + " "
                    + Server.HtmlDecode(GetLocalResourceObject("zLockedInstance2").ToString());
                
                //Image setting
                imgMinusPlus.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/restricted.png";
            }
            else if (objQueryString.GetParam("InsNotExist") != null && objQueryString.GetParam("InsNotExist") != string.Empty)
            {
                if (HeaderVisible)
                    HeaderText = GetLocalResourceObject("zHeaderTextInsNotExist").ToString();

                lblMessage.Text = GetLocalResourceObject("zInsNotExist1").ToString()
                    + " " + Server.HtmlDecode("<b>") + Server.HtmlEncode(objQueryString.GetParam("InsNotExist")) + Server.HtmlDecode("</b>") + " "
                    + Server.HtmlDecode(GetLocalResourceObject("zInsNotExist2").ToString());

                //Image setting
                imgMinusPlus.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/restricted.png";
            }
            else if(objQueryString.GetParam("FncId") != null && objQueryString.GetParam("FncId") != string.Empty)
            {
                if (HeaderVisible)
                    HeaderText = GetLocalResourceObject("zHeaderTextConnector").ToString();

                // Unlike the two branches above, the second resource string here is appended as it
                // is, without HtmlDecode.
                lblMessage.Text = GetLocalResourceObject("zFunctionNotExist1").ToString()
                    + " " + Server.HtmlDecode("<b>") + Server.HtmlEncode(objQueryString.GetParam("FncId")) + Server.HtmlDecode("</b>") + " "
                    + GetLocalResourceObject("zFunctionNotExist2").ToString();

                //Image setting
                imgMinusPlus.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/restricted.png";
            }
        }

        #endregion Events
    }
}
