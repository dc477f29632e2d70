using System;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Utils.LogManager;

namespace Jalrevik.AuditInterface
{
    public class Engine
    {
        /// <summary>
        /// Passes one user audit record to TalnoTec.Engine; added, modified and deleted default to
        /// null and are forwarded unchanged.
        /// </summary>
        public void AddUsrAudit(string usrId, int serviceId, int entityId, int operationId, string added = null, string modified = null, string deleted = null)
        {
            try
            {
                // A new TalnoTec.Engine is created for each call, and the using block disposes it
                // even if AddUsrAudit throws.
                using (TalnoTec.Engine engine = new TalnoTec.Engine())
                {
                    engine.AddUsrAudit(usrId, serviceId, entityId, operationId, added, modified, deleted);
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged under the "UserManager" source through the message queue
                // and are not rethrown.
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
            }
        }
    }
}
