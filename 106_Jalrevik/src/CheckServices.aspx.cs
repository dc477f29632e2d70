/*
 * Picks the page language from the session before translating the page. A "Lng" value of "Spanish"
 * selects Spanish, and any other value or a missing entry falls back to English. CultureHelper
 * then translates the page's controls in Page_Init.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JALREVIK.BPMSuite.Utils.Culture;
using Jalrevik.WebSettings;
using Jalrevik.Common.WebControls;

public partial class CheckServices : ObneDex
{
    Cultures m_eCulture;
    protected void Page_Init(object sender, System.EventArgs e)
    {
        #region ---Set culture----
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
            {
                m_eCulture = Cultures.Spanish;
            }
            else
            {
                m_eCulture = Cultures.English;
            }
        }
        else
        {
            m_eCulture = Cultures.English;
        }

        CultureHelper.TranslatePage(m_eCulture, this);
        #endregion
    }
}
