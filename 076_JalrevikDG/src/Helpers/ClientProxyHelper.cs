/*
 * Runs a caller's delegate over a WCF channel built from a named endpoint configuration. It reuses
 * one ChannelFactory per endpoint name from a static pool that every instance with the same T
 * shares. Use creates, opens and closes the channel around the delegate. On any exception it
 * aborts the channel and drops the pooled factory. Session-expiry faults sign the user out and
 * become SessionException, other faults are rethrown unchanged, and any other failure is logged
 * through Elmah and replaced by a plain Exception that carries only a message.
 */
using Jalrevik.DG.Exceptions;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
namespace Jalrevik.DG.Helpers
{
    public class ClientProxyHelper<T>
    {
        private IClientChannel proxy;

        /// <summary>
        /// Static, so each closed generic type has its own pool, keyed by endpoint configuration
        /// name.
        /// </summary>
        private static ConcurrentDictionary<string, ChannelFactory<T>> channelPool
            = new ConcurrentDictionary<string, ChannelFactory<T>>();


        private ChannelFactory<T> GetChannelFactory(string WCFEndPoint)
        {
            ChannelFactory<T> result = null;

            if (!channelPool.TryGetValue(WCFEndPoint, out result))
            {
                result = new ChannelFactory<T>(WCFEndPoint);

                channelPool.TryAdd(WCFEndPoint, result);
            }

            return result;
        }


        /// <summary>
        /// Aborts the channel. Mono's channel aborts its factory's inner channel factory with it, so
        /// the pooled factory is dropped and the next call builds a new one.
        /// </summary>
        private void Abort(string WCFEndPoint)
        {
            proxy.Abort();
            ChannelFactory<T> aborted;
            channelPool.TryRemove(WCFEndPoint, out aborted);
        }

        public void Use(UseServiceDelegate<T> codeBlock, HttpContextBase context, string WCFEndPoint)
        {
            try
            {


                // If the created channel is not an IClientChannel, the as cast yields null and the
                // delegate is skipped without error.
                proxy = GetChannelFactory(WCFEndPoint).CreateChannel() as IClientChannel;
                if (proxy != null)
                {
                    proxy.Open();
                    codeBlock((T)proxy);
                    // Reached only when the delegate returns; if it throws, Close is skipped and
                    // the handlers below abort the channel instead.
                    proxy.Close();
                }

            }
            catch (FaultException fe)
            {
                // FaultException derives from CommunicationException, so this handler must stay
                // above that one to be reached.
                if (proxy != null)
                {
                    Abort(WCFEndPoint);
                }

                if (fe.Code.Name=="ExpiredSession" || fe.Code.Name=="InvalidSession")
                {
                    if (context.User.Identity is
                            System.Security.Principal.WindowsIdentity)
                    {
                        //User FORM       
                        FormsAuthentication.SignOut();
                    }
                    else
                    {
                        //USER CLAIM
                        var authenticationManager = context.GetOwinContext()
                            .Authentication;
                        authenticationManager.SignOut(
                          authenticationManager.GetAuthenticationTypes()
                            .Select(o => o.AuthenticationType).ToArray());
                    }
                    // An exception thrown inside a catch clause is not caught by the sibling
                    // handlers below, so this SessionException reaches the caller as is.
                    throw new SessionException("Sesión no válida");
                }
                

                
                throw;


            }
            catch (CommunicationException ce)
            {
                if (proxy != null)
                {
                    Abort(WCFEndPoint);
                }

                Elmah.ErrorSignal.FromCurrentContext().Raise(ce);


                // The original exception goes only to the Elmah log; the caller gets just this
                // message, with no inner exception.
                throw new Exception("Error de comunicación");
            }
            catch (TimeoutException te)
            {
                if (proxy != null)
                {
                    Abort(WCFEndPoint);

                }

                Elmah.ErrorSignal.FromCurrentContext().Raise(te);


                throw new Exception("Error de timeout");
            }
            catch (Exception ex)
            {
                if (proxy != null)
                {
                    Abort(WCFEndPoint);

                }

                Elmah.ErrorSignal.FromCurrentContext().Raise(ex);

                throw new Exception("Error general");
            }
        }

    }
}
