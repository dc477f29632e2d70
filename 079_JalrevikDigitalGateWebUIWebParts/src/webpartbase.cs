/*
 * Provides two base classes for the site's pages and web parts. The page base sets the title from
 * the application-title app setting, picks the request culture from the language on the session's
 * Query object, and on every load checks the request's GUID token, sending the user to the login
 * page when the check fails. The web part base wraps its child controls in a table, with an
 * optional header row holding an image and a label. Before rendering, it fills each plain Image in
 * its control tree with the current page theme.
 */
using System;
using System.Text;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;

namespace Jalrevik.DigitalGate.Web.UI.WebParts.Base
{
    public class pageBase : System.Web.UI.Page 
	{
        protected  override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
        }

        protected override  void OnInit(EventArgs e)
        {
            this.Title = System.Configuration.ConfigurationManager.AppSettings["application-title"];
            base.OnInit(e);
        }

		protected override void InitializeCulture()
        {
			JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query q;
			string szCulture = "es-ES";			
			// With no Query in session, the culture stays "es-ES".
			q = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
			if (q != null)
			{
				// Trim and ToUpper make " english " match as well. Only "ENGLISH" switches to
				// "en-US"; "SPANISH" and any other value keep "es-ES".
				switch (q.LanguageID.Trim().ToUpper())
				{
					case "SPANISH":
						break;
					case "ENGLISH":
						szCulture="en-US";
						break;
					default:
						szCulture="es-ES";
						break;
				}
			}

			Culture = szCulture;
			UICulture = szCulture;
			q = null;
			base.InitializeCulture();
		}

      protected override void OnLoad(EventArgs e)
      {
         // This check runs on every request to the page, postbacks included. The launch container page is
         // left out because it is matched by its generated class name.
         if(!this.ToString().ToUpper().Contains("CONTAINERS_CNTLAUNCH_ASPX"))
         {
            JALREVIK.BPMSuite.Utils.Sessions.SessionManager m_objSessionManager;
            string m_szGUID, m_szToolId;
             m_objSessionManager = new JALREVIK.BPMSuite.Utils.Sessions.SessionManager(System.Net.Sockets.Socket.OSSupportsIPv6 ? System.Net.IPAddress.IPv6Loopback.ToString() : System.Net.IPAddress.Loopback.ToString());
            // A missing GUID is still checked, as an empty string.
            m_szGUID = (Request["GUID"] != null) ? Request["GUID"] : string.Empty ;
            // ToolId defaults to "DG" and is only used to build the login URL below.
            m_szToolId = (Request["ToolId"] != null) ? Request["ToolId"] : "DG" ;

            bool bValidToken = false;
            // Any exception from CheckToken counts the same as an invalid token.
            try 
            {
               bValidToken = m_objSessionManager.CheckToken(m_szGUID);
            }
            catch
            {
               bValidToken = false;
            }
            finally
            {
               m_objSessionManager = null;
            }

            if(!bValidToken) 
            {
               // Response.Redirect(string) ends the response, so base.OnLoad is not reached after
               // a failed check.
               Response.Redirect(Application["SiteLocation"].ToString() + "Login/?ToolId=" + m_szToolId);
            }
         }
         base.OnLoad(e);
      }
   }

   public class webPartBase : UserControl
   {
      private const string C_HEADERIMGURL = @"{0}App_Themes/{1}/Images/jalrevikLogo.gif";

      /// <summary>
      /// Every web part sets the shared response to UTF-8 when it is constructed, using the Context
      /// that is current at that moment.
      /// </summary>
      public webPartBase()
      {
         Context.Response.Charset = "UTF-8";
         Context.Response.ContentEncoding = Encoding.UTF8;

      }

      private string m_szHeaderText = "JALREVIK WebPart";
      bool m_bHeaderVisible = true;

      [
      DefaultValue(C_HEADERIMGURL),
      Bindable(true),
      Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
      UrlProperty()
      ]
      public string HeaderImage
      {
         get { return (m_szHeaderImage); }
         set { m_szHeaderImage = value; }
      }
      /// <summary>
      /// Stays null until OnLoad supplies the themed default.
      /// </summary>
      private string m_szHeaderImage = null;

      [
      DefaultValue("JALREVIK WebPart"),
      Bindable(true),
      Browsable(true)
      ]
      public string HeaderText
      {
         get { return (m_szHeaderText); }
         set { m_szHeaderText = value; }
      }

      [
      DefaultValue(true),
      Bindable(true),
      Browsable(true)
      ]
      public bool HeaderVisible
      {
         get { return (m_bHeaderVisible); }
         set { m_bHeaderVisible = value; }
      }

      protected override void Render(HtmlTextWriter writer)
      {
         // Both branches open the table and the content cell, which RenderChildren closes after
         // the child output.
         if (this.HeaderVisible)
         {
            writer.WriteLine("<table class=\"main\" runat=\"server\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            writer.WriteLine("<tr><td class=\"header\">");
            HtmlImage img = new HtmlImage();
            img.Attributes.Add("alt", "");
            img.Attributes.Add("src", m_szHeaderImage);
            img.RenderControl(writer);
            img.Dispose();

            Label lbl = new Label();
            lbl.Text = m_szHeaderText;
            lbl.RenderControl(writer);
            lbl.Dispose();

            writer.WriteLine("</td></tr>");
            writer.WriteLine("<tr><td class=\"content\">");
         }
         else
         {
            writer.WriteLine("<table class=\"main\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            writer.WriteLine("<tr><td class=\"content\">");
         }
         // base.Render calls the RenderChildren override below, which writes the children and then
         // the closing tags.
         base.Render(writer);
      }

      protected override void RenderChildren(HtmlTextWriter writer)
      {
         base.RenderChildren(writer);
         writer.Write("</td></tr></table>");
      }

      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);
         if (m_szHeaderImage == null || m_szHeaderImage.Length == 0)
         {
            // With the site root and theme "Blue", the default becomes
            // "/App_Themes/Blue/Images/jalrevikLogo.gif".
            m_szHeaderImage = string.Format(C_HEADERIMGURL, @"/", this.Page.Theme);
         }
         // Runs after the default header image is set, so both use the same Page.Theme.
         UpdateImgRef(this.Controls);
      }

      /// <summary>
      /// Walks the control tree depth-first, handling children before their parent. It puts the
      /// theme into any "{0}" placeholder of an ImageUrl. For example, "~/App_Themes/{0}/a.gif"
      /// with theme "Blue" becomes "~/App_Themes/Blue/a.gif". A URL without a placeholder is left
      /// as it is.
      /// </summary>
      void UpdateImgRef(ControlCollection ctls)
      {
         foreach (System.Web.UI.Control ctl in ctls)
         {
            if (ctl.Controls.Count > 0)
            {
               UpdateImgRef(ctl.Controls);
            }
            // The exact type match skips subclasses of Image, such as ImageButton.
            if (ctl.GetType() == typeof(System.Web.UI.WebControls.Image))
            {
               ((System.Web.UI.WebControls.Image)ctl).ImageUrl = String.Format(((System.Web.UI.WebControls.Image)ctl).ImageUrl, this.Page.Theme);
            }
         }
      }
   }
}
