using System;
using System.ServiceModel;

namespace JalrevikForms.WebApplication.BackEnd.API.Helpers
{
    /// <summary>Opens a channel of the endpoint configuration, runs the call on it and closes it (aborts it on a fault).</summary>
    public class ClientProxyHelper<T>
    {
        public void Use(Action<T> pfnCall, string pszEndpointConfigurationName)
        {
            using (var oFactory = new ChannelFactory<T>(pszEndpointConfigurationName))
            {
                T oProxy = oFactory.CreateChannel();
                try
                {
                    pfnCall(oProxy);
                    ((IClientChannel)oProxy).Close();
                }
                catch
                {
                    ((IClientChannel)oProxy).Abort();
                    throw;
                }
            }
        }
    }
}
