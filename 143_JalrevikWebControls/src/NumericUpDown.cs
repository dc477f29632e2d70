using System.Web.UI;
using System.Web.UI.WebControls;

namespace Jalrevik.Web.Controls
{
    /// <summary>
    /// A text box holding a whole number, with up and down buttons that step it by one in the
    /// browser (the inbox's instances-per-page field, 078).
    /// </summary>
    public class NumericUpDown : TextBox
    {
        /// <summary>The number in Text; 0 when Text holds none.</summary>
        public int Value
        {
            get
            {
                int iValue;
                return int.TryParse(Text, out iValue) ? iValue : 0;
            }
            set { Text = value.ToString(); }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            foreach (string szStep in new[] { "1", "-1" })
            {
                writer.Write(string.Format(
                    "<input type=\"button\" value=\"{0}\" onclick=\"var t=document.getElementById('{1}');t.value=(parseInt(t.value,10)||0)+({2});\" />",
                    szStep == "1" ? "+" : "-", ClientID, szStep));
            }
        }
    }
}
