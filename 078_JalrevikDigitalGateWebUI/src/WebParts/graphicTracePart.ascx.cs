/*
 * Defines a web part whose Page_Load is empty, so this code-behind adds no server-side behaviour
 * beyond webPartBase.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;


namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public class graphicTracePart : webPartBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
