namespace BusinessLogic.Common.Properties
{
    /// <summary>
    /// Access to the string table Messages.resx (BaseBL.GetString).
    /// </summary>
    internal class Messages
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("BusinessLogic.Common.Properties.Messages", typeof(Messages).Assembly);
                return resourceMan;
            }
        }
    }
}
