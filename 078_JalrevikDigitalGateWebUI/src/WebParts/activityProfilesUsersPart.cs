/*
 * Shows, as a tree, the profiles assigned to one activity of a process version and the users in
 * each profile. Page_Load reads the ids and profile id from QueryStringHelper and sets the print
 * button to call window.print without a postback. It then calls CheckRights. On success,
 * LoadProfilesUsers fills tvwProfilesUsers from the service's XML and Session["ViewProfilesUsers"]
 * becomes true; otherwise the user is redirected to the access-denied page. Service failures in
 * both helpers go to ExceptionRedirecter.HandleException.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
using JALREVIK.BPMSuite.Utils.DigitalGate;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using System.Xml;
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
	/// <summary>
	///		Summary description for activityProfilesUsersPart.
	/// </summary>
	public class activityProfilesUsersPart : webPartBase
	{
		protected actitivityProcessDescriptionPart ActitivityProcessDescriptionPart;
		protected System.Web.UI.WebControls.Panel pnlInfo_Header;
		protected System.Web.UI.WebControls.Image imgProfilesUsers; 
		protected System.Web.UI.WebControls.Label lblProfilesUsers; 
		protected System.Web.UI.WebControls.Button btnPrint; 

		protected System.Web.UI.WebControls.Panel pnlPreview_Content; 
		protected System.Web.UI.WebControls.TreeView tvwProfilesUsers; 
		
		/// <summary>
		/// These ids stay 0 when their parameter is absent. A present but non-numeric value makes
		/// int.Parse throw FormatException.
		/// </summary>
		private int m_iPngID;
		private int m_iVersionID;
		private int m_iActID;
		private string m_szProfileID=string.Empty;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper oQueryStringHelper 
				= new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString,Request["GUID"]);

			HeaderText=this.GetLocalResourceObject("zHeaderText").ToString();

			if (oQueryStringHelper.GetParam("PngId")!=null)
			{
				m_iPngID = int.Parse(oQueryStringHelper.GetParam("PngId"));
			}
			if (oQueryStringHelper.GetParam("VersionId")!=null)
			{
				m_iVersionID = int.Parse(oQueryStringHelper.GetParam("VersionId"));
			}
			if (oQueryStringHelper.GetParam("ActId")!=null)
			{
				m_iActID = int.Parse(oQueryStringHelper.GetParam("ActId"));
			}
			if (oQueryStringHelper.GetParam("PId")!=null)
			{
				m_szProfileID = oQueryStringHelper.GetParam("PId");
			}
		
			//Set Printable version ...
			btnPrint.OnClientClick = "javascript:window.print();return false;";

			//Check Rights ...
			if (this.CheckRights())
			{
				//Load Profiles and Users...
				this.LoadProfilesUsers();
				// Set only after the tree loads. actitivityProcessDescriptionPart reads this flag
				// and skips its documentation request and rights check when it is true.
				Session["ViewProfilesUsers"]=true;
			}
			else
			{
				// Response.Redirect ends the response here, so the flag is left untouched when
				// rights are denied.
				Response.Redirect("cntAccessDeniedPart.aspx?ExecuteAction=Yes&GUID=" + Request["GUID"] + "&ToolId=DG");
			}
			oQueryStringHelper=null;
		}

		#region Usefull Methods
		protected void LoadProfilesUsers()
		{
			// Web Service Proxy
			Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient oPDGSClient;

			Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeSimpleRequest
				= new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();

			//Init service request...
			oInvokeSimpleRequest.MethodName = "BusinessProcessActivityAssignedProfilesUsersGet";

			JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters 
				= new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
			parameters.Add("PngId",m_iPngID);
			parameters.Add("VersionId",m_iVersionID);
			parameters.Add("ActId",m_iActID);

			oInvokeSimpleRequest.ParamList=parameters.ToString();

			Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = null;

			oPDGSClient = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();

			// Force the opening of connections...
			oPDGSClient.Open();

			try
			{
				// Invoke web service ...
				oInvokeResponse =oPDGSClient.Invoke(oInvokeSimpleRequest);

				// or the closing 
				oPDGSClient.Close();
			}
			catch(Exception ex)
			{
				ExceptionRedirecter.HandleException(ex);
				throw;
			}

			// An empty body leaves the tree empty. A non-empty one must be well-formed XML, or
			// LoadXml throws.
			if (oInvokeResponse.Body.Trim() != string.Empty)
			{
				System.Xml.XmlDocument oXmlDocument = new System.Xml.XmlDocument();

				//Load Response Body...
				oXmlDocument.LoadXml(oInvokeResponse.Body.Trim());
				// The expected shape is a Profiles root with Profile children. Each Profile holds
				// Properties (ProfId, ProfDescription) and optionally
				// Users/UsrDefinition/UsrProperties (UsrId, LastName, FirstName, EMail). A
				// document without any Profile adds nothing.
				if (oXmlDocument.SelectSingleNode("Profiles") != null && oXmlDocument.SelectSingleNode("Profiles/Profile") != null)
				{
					foreach(System.Xml.XmlNode oXmlNodeProfile in oXmlDocument.SelectNodes("Profiles/Profile"))
					{
						System.Xml.XmlNode oXmlNodeProperties = oXmlNodeProfile.SelectSingleNode("Properties");
						// A Profile without Properties is skipped along with its users. If
						// Properties lacks ProfId or ProfDescription, SelectSingleNode returns
						// null and reading InnerText throws NullReferenceException.
						if (oXmlNodeProperties!=null)
						{
							string sProfileId = oXmlNodeProperties.SelectSingleNode("ProfId").InnerText.Trim();
							string sProfileDescription = oXmlNodeProperties.SelectSingleNode("ProfDescription").InnerText.Trim();
							TreeNode oTreeNodeProfile;

							// The description is added in brackets only when it differs from the
							// id, ignoring case. ADM with Administrators gives "ADM
							// [Administrators]", while adm with ADM gives just "adm". The node
							// value is always the id.
							if (sProfileId.ToUpper()==sProfileDescription.ToUpper()) 
							{
								oTreeNodeProfile = new TreeNode(sProfileId,sProfileId);
							}
							else
							{
								oTreeNodeProfile = new TreeNode(sProfileId + " [" + sProfileDescription + "]",sProfileId);
							}
							// Clicking a profile toggles it open or closed instead of selecting
							// it.
							oTreeNodeProfile.SelectAction=TreeNodeSelectAction.Expand;

							//Users of the Profile...
							if (oXmlNodeProfile.SelectSingleNode("Users")!=null && oXmlNodeProfile.SelectSingleNode("Users/UsrDefinition")!=null)
							{
								foreach(System.Xml.XmlNode oXmlNodeUsrDefinition in oXmlNodeProfile.SelectNodes("Users/UsrDefinition"))
								{
									// A UsrDefinition whose UsrProperties is missing or has no
									// child nodes is skipped. A present one must hold all four
									// fields, or InnerText throws on a null node.
									if (oXmlNodeUsrDefinition.SelectSingleNode("UsrProperties") != null && oXmlNodeUsrDefinition.SelectSingleNode("UsrProperties").HasChildNodes) 
									{
										System.Xml.XmlNode oXmlNodeUsrProperties = oXmlNodeUsrDefinition.SelectSingleNode("UsrProperties");
										string sUserID = oXmlNodeUsrProperties.SelectSingleNode("UsrId").InnerText.Trim();
										string sLastName = oXmlNodeUsrProperties.SelectSingleNode("LastName").InnerText.Trim();
										string sFirstName = oXmlNodeUsrProperties.SelectSingleNode("FirstName").InnerText.Trim();
										string sEMail = oXmlNodeUsrProperties.SelectSingleNode("EMail").InnerText.Trim();

										TreeNode oTreeNodeUser = new TreeNode();
										// The text reads "LastName, FirstName"; for example, Doe
										// and Jane give "Doe, Jane". The user id is the node
										// value, and the text links to a mailto address built from
										// EMail.
										oTreeNodeUser.Text = sLastName + ", " + sFirstName;
										oTreeNodeUser.Value = sUserID;
										oTreeNodeUser.NavigateUrl = "mailto:" + sEMail;
										oTreeNodeUser.ImageUrl="../App_Themes/" + Page.Theme + "/Images/entities/User.gif";
										oTreeNodeProfile.ChildNodes.Add(oTreeNodeUser);
										oTreeNodeUser =  null;
									}
								}
							}

							// A profile is added even when it has no users, so it then appears as
							// a leaf.
							tvwProfilesUsers.Nodes.Add(oTreeNodeProfile);
							oTreeNodeProfile = null;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Makes the same rights call as actitivityProcessDescriptionPart, but for the
		/// ActAssigPrfUsr item. Only a trimmed body of "0" returns false, so an empty body grants
		/// access.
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
			parameters.Add("ItemID","ActAssigPrfUsr");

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
