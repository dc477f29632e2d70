using System;
using System.Diagnostics;
using System.Messaging;
using System.ServiceProcess;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Utils.LogManager;

namespace Jalrevik.Services.LogWriter
{
    public partial class MainService : ServiceBase
    {
        private MessageQueue msgQueue;
        private Engine      lmEngine;

        /// <summary>
        /// Opens the private queue, creating it on first run so the service needs no separate setup
        /// step.
        /// </summary>
        private static MessageQueue GetQueueReference()
        {
            MessageQueue mq;
            if (!MessageQueue.Exists(@".\private$\JalrevikLogManager"))
            {
                mq = MessageQueue.Create(@".\private$\JalrevikLogManager");
                // Only a newly created queue gets this grant; SYSTEM is the account the installer
                // runs the service under.
                // Mono's System.Messaging has no queue access lists: there the grant is left out.
                try { mq.SetPermissions("SYSTEM", MessageQueueAccessRights.FullControl, AccessControlEntryType.Allow); }
                catch (NotImplementedException) { }
            }
            else
            {
                mq = new MessageQueue(@".\private$\JalrevikLogManager");
            }
            return mq;
        }

        public MainService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            lmEngine = new Engine();

            msgQueue = GetQueueReference();
            // LogEntity must be listed here or msg.Body cannot be deserialized for the cast below.
            msgQueue.Formatter = new XmlMessageFormatter(new Type[] {typeof (LogEntity)});
            msgQueue.PeekCompleted += OnPeekCompleted;
            msgQueue.BeginPeek();
        }

        private  void OnPeekCompleted(object sender, PeekCompletedEventArgs asyncResult)
        {
        // Mono raises PeekCompleted with its internal queue as the sender: the service's own queue is meant.
        var mq = sender as MessageQueue ?? msgQueue;
            try
            {
                Message msg = mq.EndPeek(asyncResult.AsyncResult);
                if (msg != null)
                {
                    lmEngine.AddLog((LogEntity)msg.Body);
                    // The entry is removed only after AddLog returns, so an entry whose logging
                    // throws stays queued.
                    mq.ReceiveById(msg.Id);
                }

                // The next peek starts only after this message is handled, so entries are
                // processed one at a time.
                mq.BeginPeek();
            }
            catch(System.Exception ex)
            {
                lmEngine.GrabarEventViewer(ex.Message + ex.StackTrace,"Jalrevik Log Manager");
            }
            
        }

        protected override void OnStop()
        {
            msgQueue.PeekCompleted -= OnPeekCompleted;
            msgQueue.Close();
            msgQueue.Dispose();
        }
    }
}
