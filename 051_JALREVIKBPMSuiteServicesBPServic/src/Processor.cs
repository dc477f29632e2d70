/*
 * Polls a message queue on a timer and routes each JalrevikCQ message to the instance logic. Each
 * tick stops the timer, fetches up to m_iMsgTop messages, and processes them one by one. It then
 * restarts the timer, so batches never overlap. For each message a version id is resolved, from a
 * five-minute MemoryCache or from the existing instance. The message then either starts a
 * subprocess or ends an activity. A message that throws is logged and stored as XML in the
 * failed-message table.
 */
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using JALREVIK.BPMSuite.Utils.LogManager;
using Elrevio.LorneZa.Libraries.gMSGQ;
using Elrevio.LorneZa.Libraries.gMSGQ.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Caching;
using System.Text;
using System.Timers;
using System.Xml.Serialization;
using Exception = System.Exception;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
    public class Processor
    {
        /// <summary>
        /// The timer is created disabled; nothing is polled until Run starts it. Each GetMessages
        /// call takes at most 20 messages, with 200 ms between ticks.
        /// </summary>
        public Processor()
        {
            m_oMSQHeader = new EQueueHeader();
            m_oMSQHeader.Name = Properties.Resources.IDS_QUEUENAME;
            m_oMSQHeader.Description = Properties.Resources.IDS_QUEUEDESC;
            m_oMSQCore = new Core(m_oMSQHeader);
            m_iMsgTop = 20;
            m_dInterval = 200;
            m_oTimer = new Timer(m_dInterval);
            m_oTimer.Enabled = false;
            m_oTimer.Elapsed += m_oTimer_Elapsed;
        }

        public void Run()
        {
            m_oTimer.Start();
        }

        #region Queue Management

        private void m_oTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps a slow batch from overlapping the next tick. Restarting in
            // finally keeps polling alive after any exception.
            m_oTimer.Stop();
            try
            {
                List<EQueue> poMessages = null;
                poMessages = m_oMSQCore.GetMessages(m_oMSQHeader, m_iMsgTop);
                ProcessBatch(poMessages);
            }
            catch (Exception ex)
            {
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Business Process Engine"));
            }
            finally
            {
                m_oTimer.Start();
            }
        }

        /// <summary>
        /// Casts and forwards to the typed overload. An argument that is not a List&lt;EQueue&gt;
        /// throws InvalidCastException.
        /// </summary>
        private void ProcessBatch(object messages)
        {
            ProcessBatch((List<EQueue>)messages);
        }

        /// <summary>
        /// Returns the active VersionId for a PngId, cached for five minutes of absolute expiry.
        /// For example, pngId 7 and versionActive 1 use the key GetByPngIdVersionActive_7_1.
        /// </summary>
        public static int GetByPngIdVersionActiveFromCache(int pngId, int versionActive)
        {
            string cacheKey = string.Format("GetByPngIdVersionActive_{0}_{1}", pngId, versionActive);
            int cachedMinutes = 5;
            ObjectCache cache = MemoryCache.Default;
            object cachedVersionId;
            lock (Processor._sync)
            {
                cachedVersionId = cache[cacheKey];
            }
            // The database query runs outside the lock, so two threads missing together may both
            // query; each Set overwrites the entry. If the query returns no rows, indexing [0]
            // throws.
            if (cachedVersionId == null)
            {
                CacheItemPolicy cacheItemPolicy = new CacheItemPolicy();
                cacheItemPolicy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes((double)cachedMinutes);
                cachedVersionId = DataRepository.BprBusinessProcessProvider.GetByPngIdVersionActive(pngId, versionActive)[0].VersionId;
                lock (Processor._sync)
                {
                    cache.Set(cacheKey, cachedVersionId, cacheItemPolicy, null);
                }
            }
            return (int)cachedVersionId;
        }

        /// <summary>
        /// Only the first Data item is examined. Messages with no data, or whose first item is not
        /// exactly a JalrevikCQ, are logged and skipped.
        /// </summary>
        private void ProcessBatch(List<EQueue> messages)
        {
            foreach (EQueue current in messages)
            {
                if (current.Body.Data.Count > 0)
                {
                    if (MessagesHelper.ValidateMessage(current.Body.Data[0]))
                    {
                        int versionId = 0;
                        JalrevikCQ jalrevikCQ = MessagesHelper.GetJalrevikCQ(current.Body.Data[0]);
                        try
                        {
                            // A PngInsId of 0 means there is no parent instance, so the cached
                            // active version of the process is used. Otherwise the version is read
                            // from the instance row itself.
                            if (jalrevikCQ.PcqDefinition.PngInsId == 0)
                            {
                                versionId = Processor.GetByPngIdVersionActiveFromCache(jalrevikCQ.PcqDefinition.PngId, 1);
                            }
                            else
                            {
                                versionId = DataRepository.BprInstancesProvider.GetByInsId(jalrevikCQ.PcqDefinition.PngInsId).VersionId;
                            }
                            object poParams = new object[]
                            {
                                versionId,
                                jalrevikCQ
                            };
                            // InsId 0 starts a new subprocess; any other value ends the activity
                            // of that instance.
                            if (jalrevikCQ.PcqDefinition.InsId == 0)
                            {
                                Processor.InitInstance(poParams);
                            }
                            else
                            {
                                Processor.EndsInstance(poParams);
                            }
                        }
                        catch (Exception ex)
                        {
                            Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Business Process Engine"));
                            // The failed message is stored as UTF-16 XML with its date, TrxId and
                            // type. An exception raised here escapes the foreach, so the rest of
                            // the batch is skipped; the timer handler then logs it.
                            XmlSerializer xmlSerializer = new XmlSerializer(jalrevikCQ.GetType());
                            MemoryStream memoryStream = new MemoryStream();
                            StreamWriter streamWriter = new StreamWriter(memoryStream, Encoding.Unicode);
                            xmlSerializer.Serialize(streamWriter, jalrevikCQ);
                            JalrevikCqFaileds jalrevikCqFaileds = new JalrevikCqFaileds();
                            jalrevikCqFaileds.PcqDate = new DateTime?(DateTime.Now);
                            jalrevikCqFaileds.PcqDefinition = memoryStream.ToArray();
                            jalrevikCqFaileds.PcqTrxId = jalrevikCQ.TrxId;
                            jalrevikCqFaileds.PcqType = jalrevikCQ.PcqType;
                            DataRepository.JalrevikCqFailedsProvider.Insert(jalrevikCqFaileds);
                            memoryStream.Close();
                            memoryStream.Dispose();
                        }
                        finally
                        {
                            jalrevikCQ = null;
                        }
                    }
                    else
                    {
                        Engine.SendToMessageQueue(LogEntityHelper.Fill(new Exception("Mensaje no válido"), "JALREVIK Business Process Engine"));
                    }
                }
                else
                {
                    Engine.SendToMessageQueue(LogEntityHelper.Fill(new Exception("Mensaje sin datos"), "JALREVIK Business Process Engine"));
                }
            }
        }

        #endregion Queue Management

        #region Logic

        /// <summary>
        /// poParams is the two-element array built in ProcessBatch: the version id at index 0 and
        /// the message at index 1. Attribute values from the message are written before EndActivity
        /// runs.
        /// </summary>
        private static void EndsInstance(object poParams)
        {
            object[] array = (object[])poParams;
            JalrevikCQ jalrevikCQ = (JalrevikCQ)array[1];
            int versionId = (int)array[0];
            Attributes.SetAtrValues(jalrevikCQ.PcqDefinition);
            Activity.EndActivity(jalrevikCQ.PcqDefinition, jalrevikCQ.PcqDefinition.ActId, versionId, jalrevikCQ.PcqDefinition.InsId, jalrevikCQ.Guid);
        }

        private static void InitInstance(object poParams)
        {
            object[] array = (object[])poParams;
            JalrevikCQ jalrevikCQ = (JalrevikCQ)array[1];
            int versionId = (int)array[0];
            SubProcess.GenerateSubProcess(jalrevikCQ, versionId);
        }

        #endregion Logic

        #region Members

        #region Queue

        private Core m_oMSQCore;
        private EQueueHeader m_oMSQHeader;

        #endregion Queue

        #region Background

        private Timer m_oTimer;
        /// <summary>
        /// Maximum number of messages requested per GetMessages call.
        /// </summary>
        private int m_iMsgTop;
        /// <summary>
        /// Timer interval in milliseconds.
        /// </summary>
        private double m_dInterval;

        #endregion Background

        #endregion Members

        #region Business Logic Cache

        /// <summary>
        /// Serializes reads and writes of MemoryCache.Default in GetByPngIdVersionActiveFromCache.
        /// </summary>
        private static readonly object _sync = new object();

        #endregion Business Logic Cache
    }
}
