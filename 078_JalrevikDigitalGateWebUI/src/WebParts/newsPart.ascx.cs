/*
 * Sends the user to the news feed page: Page_Load reads the organization, unit, profile, user and
 * language IDs from the query string, writes them back with ToolId DG, and redirects to
 * ReadRss.asp under the application-level DGNews root with the encrypted query string, the GUID
 * and ToolId appended.
 */
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
 using System;
 using System.Web;
 using System.Web.UI.WebControls;
 using JALREVIK.BPMSuite.Utils.DigitalGate;
 
 public class newsPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
 {
  #region Private Attributes
  /// <summary>
  /// Each stays null when its ID is missing from the query string and, unlike in launchPart, is not
  /// trimmed.
  /// </summary>
  private string m_szOrganizationID = null;
  private string m_szOperationalUnitID = null;
  private string m_szProfileID = null;
  private string m_szUserID = null;
  private string m_szLanguageID = null;
  #endregion

  protected void Page_Load(object sender, System.EventArgs e) {
   QueryStringHelper oQueryStringHelper = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

   #region Get Variables
   if (oQueryStringHelper.GetParam("OId") != null) {
    this.m_szOrganizationID = oQueryStringHelper.GetParam("OId");
   }
   if (oQueryStringHelper.GetParam("UoId") != null) {
    this.m_szOperationalUnitID = oQueryStringHelper.GetParam("UoId");
   }
   if (oQueryStringHelper.GetParam("PId") != null) {
    this.m_szProfileID = oQueryStringHelper.GetParam("PId");
   }
   if (oQueryStringHelper.GetParam("UId") != null) {
    this.m_szUserID = oQueryStringHelper.GetParam("UId");
   }
   if (oQueryStringHelper.GetParam("Lng") != null) {
    this.m_szLanguageID = oQueryStringHelper.GetParam("Lng");
   }
   #endregion

   oQueryStringHelper.AddParam("UId", this.m_szUserID);
   oQueryStringHelper.AddParam("ToolId", "DG");
   oQueryStringHelper.AddParam("Lng", this.m_szLanguageID);
   oQueryStringHelper.AddParam("UoId", this.m_szOperationalUnitID);
   oQueryStringHelper.AddParam("OId", this.m_szOrganizationID);
   oQueryStringHelper.AddParam("PId", this.m_szProfileID);

   string szQueryString;
   string szQueryParams = oQueryStringHelper.GetEncryptedQueryString();

   // The DGNews application value must be set, since ToString on a missing entry throws
   // NullReferenceException; it is concatenated directly, so it must end where ReadRss.asp can
   // follow.
   szQueryString = this.Application["DGNews"].ToString() + "ReadRss.asp" + szQueryParams + "&GUID=" + this.Request["GUID"] + "&ToolId=DG";

   this.Response.Redirect(szQueryString);
   return;
  }
 };
}
