/*
 * Declares the server controls of a read-only job view: a collapsible information section with ID,
 * description, status image and update date, a collapsible process section with ID, version and
 * description, and an instances grid with paging and count labels. Page_Load is empty, so nothing
 * in the class fills these controls and they show only what their markup sets.
 */
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
 using System;
 using System.Drawing;
 using System.Web;
 using System.Web.UI.WebControls;
 using System.Web.UI.WebControls.WebParts;

 public class jobShowPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
 {
  /// <summary>
  /// ASP.NET assigns these protected fields from the controls with matching IDs in the user
  /// control's markup, so renaming a field without its control ID breaks that link.
  /// </summary>
  protected System.Web.UI.WebControls.Panel pnlDeepViewInfo_Header;
  protected System.Web.UI.WebControls.Image imgDeepViewMinusPlus;
  protected System.Web.UI.WebControls.Label lblDeepViewInformation;
  protected System.Web.UI.WebControls.Button btnDeepViewDocumentation;
  protected System.Web.UI.WebControls.Panel pnlDeepViewInfo_Content;
  protected System.Web.UI.WebControls.Label lblDeepViewID;
  protected System.Web.UI.WebControls.Label lblDeepViewIDInfo;
  protected System.Web.UI.WebControls.Label lblDeepViewDescription;
  protected System.Web.UI.WebControls.Label lblDeepViewDescriptionInfo;
  protected System.Web.UI.WebControls.Label lblDeepViewStatus;
  protected System.Web.UI.WebControls.Image imgDeepViewStatus;
  protected System.Web.UI.WebControls.Label lblDeepViewUpdateDate;
  protected System.Web.UI.WebControls.Label lblDeepViewUpdateDateInfo;
  /// <summary>
  /// AJAX Control Toolkit extender that collapses and expands a panel; which header and content
  /// panels it works on is set in markup, not in this class.
  /// </summary>
  protected AjaxControlToolkit.CollapsiblePanelExtender cpeDeepViewInformation;

  protected System.Web.UI.WebControls.Panel pnlProcessInfo_Header;
  protected System.Web.UI.WebControls.Image imgProcessMinusPlus;
  protected System.Web.UI.WebControls.Label lblProcessInformation;
  protected System.Web.UI.WebControls.Button btnProcessDocumentation;
  protected System.Web.UI.WebControls.Panel pnlProcessInfo_Content;
  protected System.Web.UI.WebControls.Label lblProcessID;
  protected System.Web.UI.WebControls.Label lblProcessIDInfo;
  protected System.Web.UI.WebControls.Label lblProcessVersionInfo;
  protected System.Web.UI.WebControls.Label lblProcessDescription;
  protected System.Web.UI.WebControls.Label lblProcessDescriptionInfo;
  protected AjaxControlToolkit.CollapsiblePanelExtender cpeProcessInfo;
  protected System.Web.UI.WebControls.Panel pnlInstances;
  protected System.Web.UI.WebControls.GridView gridInstances;
  protected System.Web.UI.WebControls.Panel pnlPaging;
  protected System.Web.UI.WebControls.Label lblQuantity;
  protected System.Web.UI.WebControls.Label lblTotalCount;
  protected System.Web.UI.WebControls.Label lblActivities;

  protected void Page_Load(object sender, System.EventArgs e) {
  }
 };
}
