/*
 * Runs as a Windows service that, on start, configures a SQL data provider from a connection
 * string, registers it with the data repository, and then runs the Processor's Run loop on its own
 * thread. The Processor is created once in the constructor, the worker thread is created in
 * OnStart and aborted and cleared in OnStop, so OnStart must run before OnStop.
 */
using System;
using System.Configuration.Provider;
using System.ServiceProcess;
using JALREVIK.BPMSuite.Services.BPService.Components;
using JALREVIK.BPMSuite.Utils;
using System.Threading;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.SqlClient;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Elrevio.LorneZa.Helpers.Data;
using Configuration = JALREVIK.BPMSuite.Services.BPService.Properties.Resource;
using System.Collections.Specialized;

namespace JALREVIK.BPMSuite.Services.BPService
{
    public class MsmqProcessor: ServiceBase
    {
        private Processor m_oProcessor = null;
        private Thread m_oThreadProc = null;
        private System.ComponentModel.IContainer components = null;

        #region Constructor / Destructor

        public MsmqProcessor()
        {
            InitializeComponent();

            // Set after InitializeComponent, so the resource value replaces the "BPService" name
            // assigned there.
            this.ServiceName = Configuration.IDS_SERVICENAME;
            m_oProcessor = new Processor();
        }

        ~MsmqProcessor()
        {
            m_oProcessor = null;
            GC.Collect();
        }

        #endregion

        protected override void OnStart(string[] args)
        {

            SqlJalrevikProvider oSqlProv = new SqlJalrevikProvider();
            NameValueCollection oConfig = new NameValueCollection();
            //Get Connection String
            string strEService = DataHelper.GetConnectionString(EService.Jalrevik);

            // These settings reach the provider only through the Initialize call below, which
            // takes them together with the provider name.
            oConfig.Add("useStoredProcedure", "true");
            oConfig.Add("enableEntityTracking", "false");
            oConfig.Add("entityFactoryType", "JALREVIK.BPMSuite.Services.BPService.Entities.EntityFactory");
            oConfig.Add("useEntityFactory", "true");
            oConfig.Add("enableMethodAuthorization", "false");
            oConfig.Add("connectionString", strEService);
            oConfig.Add("providerInvariantName", "System.Data.SqlClient");

            oSqlProv.Initialize("SqlJalrevikProvider", oConfig);
            // The provider is registered before the worker thread starts, so it is already loaded
            // when Run begins.
            DataRepository.LoadProvider(oSqlProv, true);

            // Run executes on a separate thread so OnStart can return to the service controller
            // while processing continues.
            m_oThreadProc = new Thread(new ThreadStart(m_oProcessor.Run));
            m_oThreadProc.Start();
        }                        

        protected override void OnStop()
        {
            try
            {
                // Only a thread that is still alive is aborted.
                if (m_oThreadProc.IsAlive)
                {
                    m_oThreadProc.Abort();
                }
            }
            catch (ThreadAbortException ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Business Process Engine Service"));
            }
            m_oThreadProc = null;
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, when disposing is
            // true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "BPService";
        }
    }
}
