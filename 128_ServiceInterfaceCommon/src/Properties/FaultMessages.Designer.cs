namespace ServiceInterface.Common.Properties
{
    /// <summary>
    /// Access to the fault texts FaultMessages.resx (JalrevikServiceBase.GetString).
    /// </summary>
    internal class FaultMessages
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("ServiceInterface.Common.Properties.FaultMessages", typeof(FaultMessages).Assembly);
                return resourceMan;
            }
        }
    }
}
