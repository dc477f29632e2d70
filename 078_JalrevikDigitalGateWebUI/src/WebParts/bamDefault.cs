/*
 * Builds the URL of the BAM loading page from Application["JalrevikKPI"] and shows it in an
 * iframe. The organization, unit, profile, user and language values are passed on through
 * QueryStringHelper's encrypted query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
	/// <summary>
	///		Summary description for bamDefault.
	/// </summary>
	public class bamDefault : webPartBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl iFrameShowBAM;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			QueryStringHelper oQueryStringHelper = new QueryStringHelper(Request.QueryString,Request["GUID"]);

			string sOrganizationID = string.Empty;
			string sOrgUnitID = string.Empty;
			string sProfileID = string.Empty;
			string sUserID = string.Empty;
			string sLanguageID = string.Empty;

			// Each value is trimmed and defaults to an empty string when absent, so all five are
			// always added below.
			if (oQueryStringHelper.GetParam("OId")!=null)
			{
				sOrganizationID = oQueryStringHelper.GetParam("OId").Trim();
			}
			if (oQueryStringHelper.GetParam("UoId")!=null)
			{
				sOrgUnitID = oQueryStringHelper.GetParam("UoId").Trim();
			}
			if (oQueryStringHelper.GetParam("PId")!=null)
			{
				sProfileID = oQueryStringHelper.GetParam("PId").Trim();
			}
			if (oQueryStringHelper.GetParam("UId")!=null)
			{
				sUserID = oQueryStringHelper.GetParam("UId").Trim();
			}
			if (oQueryStringHelper.GetParam("Lng")!=null)
			{
				sLanguageID = oQueryStringHelper.GetParam("Lng").Trim();
			}

			//BAM loading page...
			string sUrl = Application["JalrevikKPI"].ToString() + "BAM_Loading.aspx";
			// The GUID travels outside the encrypted part, as an empty value when the request has
			// none.
			string sGuid = Request["GUID"] != null ? Request["GUID"] : string.Empty;

			//Parameters for BAM...
			oQueryStringHelper.AddParam("UId",sUserID);
			// ToolId=DG goes inside the encrypted string and is also appended in plain form after
			// it.
			oQueryStringHelper.AddParam("ToolId","DG");
			oQueryStringHelper.AddParam("Lng",sLanguageID);
			oQueryStringHelper.AddParam("UoId",sOrgUnitID);
			oQueryStringHelper.AddParam("OId",sOrganizationID);
			oQueryStringHelper.AddParam("PId",sProfileID);

			string sEncryptedQueryString = oQueryStringHelper.GetEncryptedQueryString();
			sUrl = sUrl + sEncryptedQueryString + "&GUID=" + sGuid + "&ToolId=DG";
			oQueryStringHelper = null;

			HeaderVisible = false;
			iFrameShowBAM.Attributes.Add("src",sUrl);
		}
	}
}
