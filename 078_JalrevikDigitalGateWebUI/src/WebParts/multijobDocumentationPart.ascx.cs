/*
 * Declares the controls of one collapsible job information section, showing a job ID and
 * description under a header with a plus/minus image. Page_Load is empty, so nothing in the class
 * sets their values; ASP.NET binds the fields to controls by matching ID.
 */
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
 using System;
 using System.Drawing;
 using System.Web;
 using System.Web.UI.WebControls;

 public class multijobDocumentationPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
 {
  protected System.Web.UI.WebControls.Panel pnlInfo_Header;
  protected System.Web.UI.WebControls.Image imgMinusPlus;
  protected System.Web.UI.WebControls.Label lblInformation;
  protected System.Web.UI.WebControls.Panel pnlInfo_Content;
  protected System.Web.UI.WebControls.Label lblJobID;
  protected System.Web.UI.WebControls.Label lblJobIDInfo;
  protected System.Web.UI.WebControls.Label lblJobDescription;
  protected System.Web.UI.WebControls.Label lblJobDescriptionInfo;
  protected AjaxControlToolkit.CollapsiblePanelExtender cpeJobInfo;

  protected void Page_Load(object sender, System.EventArgs e) {
  }
 };
}
