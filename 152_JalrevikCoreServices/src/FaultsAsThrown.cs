// Host adaptation for Mono's WCF (stands in for what .NET's dispatcher does by itself): Mono sends every
// FaultException a service throws without a fault contract as InternalServiceFault; .NET sends its own code
// and reason. This service behaviour (Web.config, behavior CoreServices) gives the client the fault thrown.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace JalrevikCoreServices
{
    public class FaultsAsThrown : BehaviorExtensionElement, IServiceBehavior, IErrorHandler
    {
        public override Type BehaviorType { get { return typeof(FaultsAsThrown); } }
        protected override object CreateBehavior() { return new FaultsAsThrown(); }

        public void ApplyDispatchBehavior(ServiceDescription poDescription, ServiceHostBase poHost)
        {
            foreach (ChannelDispatcherBase oDispatcher in poHost.ChannelDispatchers)
                ((ChannelDispatcher)oDispatcher).ErrorHandlers.Add(this);
        }
        public void AddBindingParameters(ServiceDescription poDescription, ServiceHostBase poHost, Collection<ServiceEndpoint> poEndpoints, BindingParameterCollection poParameters) { }
        public void Validate(ServiceDescription poDescription, ServiceHostBase poHost) { }

        public bool HandleError(Exception poError) { return false; }
        public void ProvideFault(Exception poError, MessageVersion poVersion, ref Message poFault)
        {
            FaultException oFault = poError as FaultException;
            if (oFault != null)
                poFault = Message.CreateMessage(poVersion, oFault.CreateMessageFault(), oFault.Action);
        }
    }
}
