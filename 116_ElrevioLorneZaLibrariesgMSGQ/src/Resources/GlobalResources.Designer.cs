namespace Elrevio.LorneZa.Libraries.gMSGQ.Resources {
    /// <summary>Strongly-typed access to GlobalResources.resx (embedded as Elrevio.LorneZa.Libraries.gMSGQ.Resources.GlobalResources.resources).</summary>
    internal class GlobalResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Elrevio.LorneZa.Libraries.gMSGQ.Resources.GlobalResources", typeof(GlobalResources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string gMSGQanagerException_CanotCreateMessage {
            get { return ResourceManager.GetString("gMSGQanagerException_CanotCreateMessage", resourceCulture); }
        }
    }
}
