namespace Jalrevik.UsrManager.FrontEnd.Properties
{
    /// <summary>The site's string resources (Recursos.resx).</summary>
    internal class Recursos
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Jalrevik.UsrManager.FrontEnd.Properties.Recursos", typeof(Recursos).Assembly);
                return resourceMan;
            }
        }

        internal static string altInvalidId
        {
            get { return ResourceManager.GetString("altInvalidId"); }
        }
    }
}
