/*
 * Streams a JPEG organisation chart of the profile positions. Each row from GetAllPosition becomes
 * a chart entry keyed by ProfId and linked to ProfParent, with the description shown in
 * parentheses. The row with an empty parent becomes the root. The chart is generated as a bitmap
 * and re-encoded to JPEG straight into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OrgChartGenerator;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;

using Jalrevik.ProfInterface;



public partial class Profiles_Profile_ProfOrgChartImage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Clear();
        Response.ContentType = "image/jpeg";

        OrgData.OrgDetailsDataTable m_dtDetails = new OrgData.OrgDetailsDataTable();
        Jalrevik.ProfInterface.Engine m_ProfInterface = new Jalrevik.ProfInterface.Engine ();
        DataTable dt_Hierarchy = new DataTable();

        dt_Hierarchy = m_ProfInterface.GetAllPosition();

        string strRootId = string.Empty;

        // With no positions nothing is written, so the response is empty apart from the JPEG
        // content type.
        if (dt_Hierarchy.Rows.Count > 0)
        {
            foreach (DataRow o_row in dt_Hierarchy.Rows)
            {
                // If several rows have no parent, the last one read becomes the root. For example,
                // rows A (no parent) and B (parent A) give root A with B beneath it.
                if (o_row["ProfParent"].ToString() == string.Empty)
                {
                    strRootId = o_row["ProfId"].ToString();
                }
                m_dtDetails.AddOrgDetailsRow(
                    o_row["ProfId"].ToString(),
                    string.Empty,
                    o_row["ProfParent"].ToString(),
                    "(" + o_row["ProfDescription"].ToString() + ")");
            }

            OrgChart m_Chart = new OrgChart(m_dtDetails);
            m_Chart.BoxFillColor = Color.FromArgb(244,219,139);
            m_Chart.FontColor = Color.Black;
            m_Chart.HorizontalSpace = 10;
            m_Chart.LineWidth = 2;

            System.Drawing.Image m_Img = System.Drawing.Image.FromStream(m_Chart.GenerateOrgChart(strRootId, ImageFormat.Bmp));

            m_Img.Save(Response.OutputStream, ImageFormat.Jpeg);
            m_Img.Dispose();
        }
    }
}
