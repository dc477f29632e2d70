/*
 * Picks a display culture from the session language and, on first load only, translates the page's
 * text into it; the page has no other logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Jalrevik.WebSettings;

using JALREVIK.BPMSuite.Utils.Culture;

public partial class AccessDenied : Jalrevik.Common.WebControls.ObneDex
{

	#region Attributes

	private Cultures m_eCulture;
	#endregion

	#region Events

	protected void Page_Init(object sender, EventArgs e)
	{
		if (Session["Lng"] != null)
		{
			// Only the exact string "Spanish" selects Spanish; any other stored value falls back
			// to English.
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

		if (!IsPostBack)
		{
			CultureHelper.TranslatePage(m_eCulture, this);

        }
	}

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	#endregion
}
