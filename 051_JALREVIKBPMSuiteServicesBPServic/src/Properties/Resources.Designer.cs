namespace JALREVIK.BPMSuite.Services.BPService.Components.Properties {
    /// <summary>Strongly-typed access to Resources.resx (embedded as JALREVIK.BPMSuite.Services.BPService.Components.Properties.Resources.resources).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("JALREVIK.BPMSuite.Services.BPService.Components.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string IDS_QUEUENAME {
            get { return ResourceManager.GetString("IDS_QUEUENAME", resourceCulture); }
        }

        internal static string IDS_QUEUEDESC {
            get { return ResourceManager.GetString("IDS_QUEUEDESC", resourceCulture); }
        }

        internal static string IDS_INVALIDACTIVITY {
            get { return ResourceManager.GetString("IDS_INVALIDACTIVITY", resourceCulture); }
        }

        internal static string SCR_DATARIVER_VB {
            get { return ResourceManager.GetString("SCR_DATARIVER_VB", resourceCulture); }
        }

        internal static string SCR_DATARIVER_JS {
            get { return ResourceManager.GetString("SCR_DATARIVER_JS", resourceCulture); }
        }
    }
}
