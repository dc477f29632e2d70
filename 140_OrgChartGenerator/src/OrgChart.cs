/*
 * Lays out an organisation tree from a DataTable of ID, ParentID, Name and Description rows and
 * renders it as an image. GenerateOrgChart resets the layout state, and the recursive Place then
 * gives each reachable box a rectangle. The bitmap is sized from the resulting extent and depth,
 * and lines are drawn before the boxes and text. Leaves take slots left to right in row order, so
 * the table's row order shapes the chart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace OrgChartGenerator
{
    /// <summary>
    /// Draws the tree of an OrgDetails table below a root: a box a row, each parent centred over
    /// its children, lines from parent to child.
    /// </summary>
    public class OrgChart
    {
        private const int BOX_WIDTH = 160;
        private const int BOX_HEIGHT = 44;
        private const int VERTICAL_SPACE = 30;
        private const int MARGIN = 10;

        private readonly DataTable m_dtDetails;
        /// <summary>
        /// Boxes are keyed by ID text. Only IDs reached from the root get an entry, and both
        /// drawing passes skip rows without one.
        /// </summary>
        private readonly Dictionary<string, Rectangle> m_dicBoxes = new Dictionary<string, Rectangle>();
        /// <summary>
        /// This is the left edge for the next leaf, advanced by one box width plus HorizontalSpace
        /// per leaf.
        /// </summary>
        private int m_iNextLeft;
        private int m_iDepth;

        public Color BoxFillColor { get; set; } = Color.White;
        public Color FontColor { get; set; } = Color.Black;
        public int HorizontalSpace { get; set; } = 20;
        public int LineWidth { get; set; } = 1;

        public OrgChart(DataTable pdtDetails)
        {
            m_dtDetails = pdtDetails;
        }

        /// <summary>The chart of the tree below pszRootId, as an image stream in the given format.</summary>
        public Stream GenerateOrgChart(string pszRootId, ImageFormat poFormat)
        {
            m_dicBoxes.Clear();
            m_iNextLeft = MARGIN;
            m_iDepth = 0;
            Place(pszRootId, 0, new HashSet<string>());

            // The leaves end at m_iNextLeft minus the trailing gap. For example, three leaves
            // leave it at 10 + 3*180 = 550, which gives 550 - 20 + 10 = 540: the last box's right
            // edge at 530 plus the margin.
            int iWidth = Math.Max(m_iNextLeft - HorizontalSpace + MARGIN, BOX_WIDTH + 2 * MARGIN);
            // For example, depth 2 gives 20 + 3*44 + 2*30 = 212, which is the bottom of a level-2
            // box at 202 plus the margin.
            int iHeight = MARGIN * 2 + (m_iDepth + 1) * BOX_HEIGHT + m_iDepth * VERTICAL_SPACE;

            MemoryStream oStream = new MemoryStream();
            using (Bitmap oBitmap = new Bitmap(iWidth, iHeight))
            using (Graphics oGraphics = Graphics.FromImage(oBitmap))
            using (Pen oPen = new Pen(Color.Black, LineWidth))
            using (Brush oFill = new SolidBrush(BoxFillColor))
            using (Brush oText = new SolidBrush(FontColor))
            using (Font oFont = new Font(FontFamily.GenericSansSerif, 8))
            using (StringFormat oFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                oGraphics.Clear(Color.White);
                // Lines are drawn first so the filled boxes drawn afterwards cover their ends. A
                // line needs both the row's box and its parent's box.
                foreach (DataRow oRow in m_dtDetails.Rows)
                {
                    Rectangle oBox, oParent;
                    if (m_dicBoxes.TryGetValue(oRow["ID"].ToString(), out oBox) &&
                        m_dicBoxes.TryGetValue(oRow["ParentID"].ToString(), out oParent))
                    {
                        // Each connector turns halfway down the vertical gap. It runs down from
                        // the parent's centre, across to the child's centre, then down to the
                        // child's top.
                        int iMiddle = oParent.Bottom + VERTICAL_SPACE / 2;
                        int iParentX = oParent.Left + oParent.Width / 2, iChildX = oBox.Left + oBox.Width / 2;
                        oGraphics.DrawLine(oPen, iParentX, oParent.Bottom, iParentX, iMiddle);
                        oGraphics.DrawLine(oPen, iParentX, iMiddle, iChildX, iMiddle);
                        oGraphics.DrawLine(oPen, iChildX, iMiddle, iChildX, oBox.Top);
                    }
                }
                foreach (DataRow oRow in m_dtDetails.Rows)
                {
                    Rectangle oBox;
                    if (!m_dicBoxes.TryGetValue(oRow["ID"].ToString(), out oBox))
                        continue;
                    oGraphics.FillRectangle(oFill, oBox);
                    oGraphics.DrawRectangle(oPen, oBox);
                    string szText = (oRow["ID"] + " " + oRow["Name"]).Trim() + "\n" + oRow["Description"];
                    oGraphics.DrawString(szText, oFont, oText, oBox, oFormat);
                }
                oBitmap.Save(oStream, poFormat);
            }
            // Rewinding lets the caller read the image from the start. The stream is not disposed
            // here and passes to the caller.
            oStream.Position = 0;
            return oStream;
        }

        /// <summary>Places a box and its subtree; returns the box's left edge.</summary>
        private int Place(string pszId, int piLevel, HashSet<string> poSeen)
        {
            // Marking the ID before visiting its children stops a ParentID cycle, or a row reached
            // twice, from recursing forever or being placed again.
            poSeen.Add(pszId);
            m_iDepth = Math.Max(m_iDepth, piLevel);
            int iTop = MARGIN + piLevel * (BOX_HEIGHT + VERTICAL_SPACE);

            List<int> lstChildLefts = new List<int>();
            foreach (DataRow oRow in m_dtDetails.Rows)
            {
                string szChild = oRow["ID"].ToString();
                if (oRow["ParentID"].ToString() == pszId && !poSeen.Contains(szChild))
                    lstChildLefts.Add(Place(szChild, piLevel + 1, poSeen));
            }

            int iLeft;
            // A leaf takes the next free slot. A parent takes no slot and sits midway between its
            // first and last child's left edges; for example, children at 10 and 370 put it at
            // 190, centred over both because every box has the same width.
            if (lstChildLefts.Count == 0)
            {
                iLeft = m_iNextLeft;
                m_iNextLeft += BOX_WIDTH + HorizontalSpace;
            }
            else
                iLeft = (lstChildLefts[0] + lstChildLefts[lstChildLefts.Count - 1]) / 2;

            m_dicBoxes[pszId] = new Rectangle(iLeft, iTop, BOX_WIDTH, BOX_HEIGHT);
            return iLeft;
        }
    }
}
