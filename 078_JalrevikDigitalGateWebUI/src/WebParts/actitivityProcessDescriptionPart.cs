/*
 * Shows which process version and activity the request refers to and, under the documentation
 * view, fetches the activity's documentation text. Page_Load copies query values from
 * QueryStringHelper into labels and fields. Only when Session["ViewProfilesUsers"] holds false
 * does it call CheckRights and then either ShowDocumentation or a redirect to the access-denied
 * page. Both helpers build an InvokeSimpleRequest with a method name and a ParamList, call the
 * PDGSClient proxy and read the response Body. Service failures go to
 * ExceptionRedirecter.HandleException, which logs them and redirects to error.htm.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
	/// <summary>
	///		Summary description for actitivityProcessDescriptionPart.
	/// </summary>
	public class actitivityProcessDescriptionPart : webPartBase
	{
		protected System.Web.UI.WebControls.Panel pnlInfo_Header;
		protected System.Web.UI.WebControls.Image imgMinusPlus; 
		protected System.Web.UI.WebControls.Label lblInformation; 

		protected System.Web.UI.WebControls.Panel pnlInfo_Content; 

		protected System.Web.UI.WebControls.Label lblProcessID; 
		protected System.Web.UI.WebControls.Label lblProcessIDInfo; 
		protected System.Web.UI.WebControls.Label lblProcessVersionInfo; 
		protected System.Web.UI.WebControls.Label lblProcessDescription; 
		protected System.Web.UI.WebControls.Label lblProcessDescriptionInfo; 

		protected System.Web.UI.WebControls.Label lblActivityID;
		protected System.Web.UI.WebControls.Label lblSubProcessInfo; 
		protected System.Web.UI.WebControls.Label lblActivityIDInfo;
		protected System.Web.UI.WebControls.Label lblActivityDescription;
		protected System.Web.UI.WebControls.Label lblActivityDescriptionInfo; 

		protected AjaxControlToolkit.CollapsiblePanelExtender cpeProcessInfo; 
		/// <summary>
		/// These ids are parsed from the query and stay 0 when their parameter is absent. A present
		/// but non-numeric value makes int.Parse throw FormatException.
		/// </summary>
		private int m_iPngID;
		private int m_iVersionID;
		private int m_iActID;
		/// <summary>
		/// The language comes from Lng, and falls back to the session Query's LanguageID when Lng
		/// is missing or blank. It stays empty if there is no session Query either. The profile id
		/// is what CheckRights asks the service about.
		/// </summary>
		private string m_szLanguageID = string.Empty;
		private string m_szProfileID = string.Empty;
		protected System.Web.UI.HtmlControls.HtmlGenericControl taActDoc;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper oQueryStringHelper = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString,Request["GUID"]);

			HeaderVisible = false;
			HeaderText = this.GetLocalResourceObject("zHeader").ToString();
		
			if (oQueryStringHelper.GetParam("PngId")!=null)
			{
				m_iPngID = int.Parse(oQueryStringHelper.GetParam("PngId"));
				lblProcessIDInfo.Text = m_iPngID.ToString();
			}
			if (oQueryStringHelper.GetParam("VersionId")!=null)
			{
				m_iVersionID = int.Parse(oQueryStringHelper.GetParam("VersionId"));
				lblProcessVersionInfo.Text = m_iVersionID.ToString();
			}
			if (oQueryStringHelper.GetParam("PngDesc")!=null)
			{
				// Free-text values are HTML-encoded because Label writes Text without encoding.
				// The numeric ones pass through int.Parse and ToString, so only a formatted
				// integer reaches their labels.
				lblProcessDescriptionInfo.Text = HttpUtility.HtmlEncode(oQueryStringHelper.GetParam("PngDesc"));
			}
			if (oQueryStringHelper.GetParam("SubProId")!=null)
			{
				lblSubProcessInfo.Text = HttpUtility.HtmlEncode(oQueryStringHelper.GetParam("SubProId"));
			}
			if (oQueryStringHelper.GetParam("ActId")!=null)
			{
				m_iActID = int.Parse(oQueryStringHelper.GetParam("ActId"));
				lblActivityIDInfo.Text = m_iActID.ToString();
			}
			if (oQueryStringHelper.GetParam("ActDesc")!=null)
			{
				lblActivityDescriptionInfo.Text = HttpUtility.HtmlEncode(oQueryStringHelper.GetParam("ActDesc"));
			}
			if (oQueryStringHelper.GetParam("Lng")!=null)
			{
				m_szLanguageID = oQueryStringHelper.GetParam("Lng");
			}
			if (m_szLanguageID.Trim()==string.Empty)
			{
				JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query oSQuery = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
				if (oSQuery!=null)
				{
					m_szLanguageID = oSQuery.LanguageID;
				}
			}
			if (oQueryStringHelper.GetParam("PId")!=null)
			{
				m_szProfileID = oQueryStringHelper.GetParam("PId");
			}

			// activityDocumentationPart sets this flag to false and activityProfilesUsersPart sets
			// it to true after loading its tree. So the documentation request and its rights check
			// run only under the former. When the flag was never set, only the labels are filled.
			if (Session["ViewProfilesUsers"]!=null && !(bool)Session["ViewProfilesUsers"])
			{
				//Check Rights ...
				if (this.CheckRights())
				{
					// Get Document...
					this.ShowDocumentation();

				}
				else
				{
					// Response.Redirect ends the response, so the rest of Page_Load does not run.
					// The access-denied page gets ExecuteAction=Yes along with the same GUID.
					Response.Redirect("cntAccessDeniedPart.aspx?ExecuteAction=Yes&GUID=" + Request["GUID"] + "&ToolId=DG");
				}
			}
			oQueryStringHelper=null;
		}

		#region Usefull Methods
		protected void ShowDocumentation()
		{
			// Web Service Proxy
			Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient oPDGSClient;

			Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeSimpleRequest
				= new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();

			//Init service request...
			oInvokeSimpleRequest.MethodName = "BusinessProcessActivityDocumentationGetRtf";

			JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters 
				= new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
			parameters.Add("PngId",m_iPngID);
			parameters.Add("VersionId",m_iVersionID);
			parameters.Add("ActId",m_iActID);
			parameters.Add("LanguageId",m_szLanguageID);

			oInvokeSimpleRequest.ParamList=parameters.ToString();

			Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = null;

			oPDGSClient = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();

			// Force the opening of connections...
			oPDGSClient.Open();

			// Any exception from Invoke or Close goes to HandleException, which logs it and
			// redirects to error.htm with a return link to the login page. The exception is then
			// rethrown.
			try
			{
				// Request ...
				oInvokeResponse=oPDGSClient.Invoke(oInvokeSimpleRequest);

				// or the closing 
				oPDGSClient.Close();
			}
			catch(Exception ex)
			{
				ExceptionRedirecter.HandleException(ex);
				throw;
			}

			// An empty or whitespace body leaves taActDoc unchanged. Otherwise the body must be
			// well-formed XML, or LoadXml throws XmlException.
			if (oInvokeResponse.Body.Trim() != string.Empty)
			{
				System.Xml.XmlDocument oXmlDocument = new System.Xml.XmlDocument();

				//Load result document...
				oXmlDocument.LoadXml(oInvokeResponse.Body.Trim());
				// Content...
				if (oXmlDocument.SelectSingleNode("string")!=null)
				{
					// Only a root element named string is read. Its text is assigned through
					// InnerText, which HTML-encodes it, so any markup in the documentation shows
					// as literal text.
					taActDoc.InnerText = oXmlDocument.SelectSingleNode("string").InnerText;
					oXmlDocument = null;
				}
			}
		}

		/// <summary>
		/// Asks the service whether the profile holds the ActDoc item of the BPW group. Only a body
		/// of exactly "0" after trimming denies access; "1", an empty body or any other text grants
		/// it. For example, " 0 " returns false and "" returns true.
		/// </summary>
		protected bool CheckRights()
		{
			Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient oPDGSClient = null;
			Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeSimpleRequest = null;
			JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters;
		
			bool bRights = true;				
		
			oInvokeSimpleRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
		
			oInvokeSimpleRequest.MethodName = "ProfileGetRight";
		
			parameters = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
			parameters.Add("ProfileID",m_szProfileID);
			parameters.Add("GroupID","BPW");
			parameters.Add("ItemID","ActDoc");

			oInvokeSimpleRequest.ParamList=parameters.ToString();

			oPDGSClient = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();

			// Force the opening of connections...
			oPDGSClient.Open();

			try
			{
				Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = oPDGSClient.Invoke(oInvokeSimpleRequest);
			
				// or the closing 
				oPDGSClient.Close();

				if (oInvokeResponse.Body.Trim() == "0")
				{
					bRights = false;				
				}
			}
			catch(Exception ex)
			{
				ExceptionRedirecter.HandleException(ex);
				throw;
			}
			return bRights;
		}

		#endregion
	}
}
