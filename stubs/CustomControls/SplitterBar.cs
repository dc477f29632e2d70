// Stand-in for the third-party SplitterBar web control (namespace CustomControls) of the
// DigitalGate master page (078), which resizes the tree view. No registry serves it: this renders
// the bar element only; its maker's client script is not held (see the README).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomControls
{
    public class SplitterBar : WebControl
    {
        public SplitterBar() : base(HtmlTextWriterTag.Div)
        {
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddStyleAttribute("cursor", "col-resize");
        }
    }
}
