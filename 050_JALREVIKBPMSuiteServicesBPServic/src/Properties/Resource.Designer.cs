namespace JALREVIK.BPMSuite.Services.BPService.Properties {
    /// <summary>Strongly-typed access to Resource.resx (embedded as JALREVIK.BPMSuite.Services.BPService.Properties.Resource.resources).</summary>
    internal class Resource {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("JALREVIK.BPMSuite.Services.BPService.Properties.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string IDS_SERVICENAME {
            get { return ResourceManager.GetString("IDS_SERVICENAME", resourceCulture); }
        }
    }
}
