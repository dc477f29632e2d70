namespace Elrevio.LorneZa.Libraries.gMSGQ.Common.Resources {
    /// <summary>Strongly-typed access to GlobalResources.resx (embedded as Elrevio.LorneZa.Libraries.gMSGQ.Common.Resources.GlobalResources.resources).</summary>
    public class GlobalResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Elrevio.LorneZa.Libraries.gMSGQ.Common.Resources.GlobalResources", typeof(GlobalResources).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string InvalidQueueObjectException_DefaultMessage {
            get { return ResourceManager.GetString("InvalidQueueObjectException_DefaultMessage", resourceCulture); }
        }

        public static string gMSGQanagerException_GenericMessage {
            get { return ResourceManager.GetString("gMSGQanagerException_GenericMessage", resourceCulture); }
        }
    }
}
