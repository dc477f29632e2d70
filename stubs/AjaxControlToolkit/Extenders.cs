// Stand-in for the AjaxControlToolkit extenders the DigitalGate portal (078) declares
// (CollapsiblePanelExtender, CalendarExtender, DropDownExtender), which no package registry here
// serves. Only the members the portal uses, done on the server side: no client script library.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>An extender acts on the control named by TargetControlID.</summary>
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }

        protected Control FindTarget(string pszId)
        {
            return string.IsNullOrEmpty(pszId) || NamingContainer == null ? null : NamingContainer.FindControl(pszId);
        }
    }

    /// <summary>Shows or hides its target panel; Collapsed hides it.</summary>
    public class CollapsiblePanelExtender : ExtenderControlBase
    {
        public bool Collapsed { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            WebControl oTarget = FindTarget(TargetControlID) as WebControl;
            if (oTarget != null && Collapsed)
            {
                oTarget.Style["display"] = "none";
            }
        }
    }

    /// <summary>Puts the selected date, in Format, into its empty target text box.</summary>
    public class CalendarExtender : ExtenderControlBase
    {
        public string Format { get; set; } = "d";
        public DateTime? SelectedDate { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            TextBox oTarget = FindTarget(TargetControlID) as TextBox;
            if (oTarget != null && oTarget.Text.Length == 0 && SelectedDate.HasValue)
            {
                oTarget.Text = SelectedDate.Value.ToString(Format);
            }
        }
    }

    /// <summary>Opens the DropDownControlID panel when its target is clicked.</summary>
    public class DropDownExtender : ExtenderControlBase
    {
        public string DropDownControlID { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            WebControl oTarget = FindTarget(TargetControlID) as WebControl;
            WebControl oDropDown = FindTarget(DropDownControlID) as WebControl;
            if (oTarget != null && oDropDown != null)
            {
                oDropDown.Style["display"] = "none";
                oTarget.Attributes["onclick"] = string.Format(
                    "var d=document.getElementById('{0}');d.style.display=d.style.display=='none'?'':'none';", oDropDown.ClientID);
            }
        }
    }
}
