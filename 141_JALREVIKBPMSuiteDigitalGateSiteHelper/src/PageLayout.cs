using System;
using System.Collections.Generic;

namespace JALREVIK.BPMSuite.DigitalGate.SiteHelper
{
    /// <summary>The master page's layout kept in Session["PageLayout"] between pages.</summary>
    [Serializable]
    public class PageLayout
    {
        /// <summary>Value paths of the expanded tree nodes.</summary>
        public List<string> TreeViewState { get; set; }
        public int TreeViewWidth { get; set; }
        public int TreeViewScrollBarPosition { get; set; }
        public bool ServicePanelVisible { get; set; }
        public int BoundsHeight { get; set; }
    }
}
