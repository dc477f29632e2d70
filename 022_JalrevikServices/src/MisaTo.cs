/*
 * All of the scheduler's coordination runs through m_iPending, guarded by m_oLock. Buscar sets the
 * count to the number of engines it queues and does nothing while the count is above zero. Validar
 * lowers the count as each run ends, and the call that brings it to zero starts the next read.
 * Buscar runs on the UI thread when called from the timer or Load, and on whatever thread calls
 * Validar otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using Elrevio.LorneZa.Helpers.Data;
using LogEntityHelper = JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper;

namespace Jalrevik.Services
{
    /// <summary>
    /// The BAM scheduler's form: every minute, and again once the KPIs it queued have all ended
    /// (each engine calls Validar when its run ends), it reads the KPIs due
    /// (BAM_KPI_ObtenerKPIsAProcesar on the Services database), loads each one's definition and
    /// measures them on the thread pool (Engine.Procesar).
    /// </summary>
    public class MisaTo : Form
    {
        private readonly string m_CnnString = DataHelper.GetConnectionString(EService.Services);
        /// <summary>
        /// A Forms timer raises Tick on the UI thread, and 60000 ms gives one tick a minute.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer { Interval = 60000 };
        private readonly object m_oLock = new object();
        /// <summary>
        /// This counts the engines queued by the last Buscar that have not yet reported through
        /// Validar; zero means no batch is open.
        /// </summary>
        private int m_iPending;

        [STAThread]
        static void Main()
        {
            Application.Run(new MisaTo());
        }

        public MisaTo()
        {
            Text = "Jalrevik BAM";
            m_oTimer.Tick += (s, e) => Buscar();
            // Load starts the timer and also reads at once, so the first batch does not wait a
            // whole minute.
            Load += (s, e) => { m_oTimer.Start(); Buscar(); };
        }

        /// <summary>One KPI run has ended; when none is left running the due KPIs are read again.</summary>
        public void Validar()
        {
            lock (m_oLock)
            {
                // The count is only lowered while positive, so a Validar at zero goes straight to
                // Buscar. For example, with 3 queued, the calls bring it to 2, then 1, then 0, and
                // only the third call reads again.
                if (m_iPending > 0 && --m_iPending > 0)
                    return;
            }
            // This runs after the lock is released, and Buscar takes the lock again itself.
            Buscar();
        }

        private void Buscar()
        {
            var lstEngines = new List<Engine>();
            lock (m_oLock)
            {
                // While a batch is open, timer ticks return here, so one batch never starts on top
                // of another.
                if (m_iPending > 0)
                    return;
                try
                {
                    // This Engine only opens the reader of due KPIs, and the using block closes
                    // that reader after the loop.
                    using (SqlDataReader dr = new Engine(m_CnnString, m_CnnString, true).ObtenerKPIsAProcesar())
                    {
                        while (dr.Read())
                        {
                            var oEngine = new Engine(m_CnnString, m_CnnString, true);
                            oEngine.KPI_Id = Convert.ToInt32(dr["KPI_Id"]);
                            oEngine.sch_Due = Convert.ToDateTime(dr["sch_Due"]);
                            oEngine.sch_Active = Convert.ToBoolean(dr["sch_Active"]);
                            oEngine.sch_Tries = Convert.ToInt16(dr["sch_Tries"]);
                            oEngine.sch_ValuesProcess = Convert.ToInt16(dr["sch_ValuesProcess"]);
                            oEngine.def_KPIName = Convert.ToString(dr["def_KPIName"]);
                            oEngine.def_CnnString = Convert.ToString(dr["def_CnnString"]);
                            oEngine.def_Interval_Type = Convert.ToInt32(dr["def_Interval_Type"]);
                            oEngine.def_Interval_Value = Convert.ToInt64(dr["def_Interval_Value"]);
                            oEngine.def_FreeDefinition = Convert.ToString(dr["def_FreeDefinition"]);
                            oEngine.oForm = this;
                            // An engine whose definition fails to load is logged and left out, so
                            // it never counts toward m_iPending.
                            try
                            {
                                oEngine.CargarXML();
                                lstEngines.Add(oEngine);
                            }
                            catch (Exception ex)
                            {
                                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "Service BAM"));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "Service BAM"));
                }
                // The count is set inside the lock and before any engine is queued, so an engine
                // that ends quickly cannot bring it to zero early. With no engines, the count
                // stays zero and the next tick reads again.
                m_iPending = lstEngines.Count;
            }
            foreach (Engine oEngine in lstEngines)
                ThreadPool.QueueUserWorkItem(oEngine.Procesar);
        }
    }
}
