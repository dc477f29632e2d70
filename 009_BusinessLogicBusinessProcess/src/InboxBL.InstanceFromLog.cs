/*
 * Builds an InstanceBE from a dynamic log row. It copies the log's action, date and ids, and turns
 * the row's XML attribute blob into AttributeBE entries. It then looks up the logging user with a
 * stored procedure, inside the caller's connection and transaction, and copies their profile when
 * a row is found.
 */
#region Using directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml;

using BusinessEntities.BusinessProcess.Inbox;

using BusinessLogic.Common;
using BusinessLogic.BusinessProcess.Exceptions;
using BusinessLogic.BusinessProcess.Interfaces;

using Dapper;

using JALREVIK.BPMSuite.Common.LantaNix;

using Elrevio.LorneZa.Helpers.Serialization;



#endregion
namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BaseBL,
        IInboxBL
    {
        /// <summary>
        /// Because iLog is dynamic, its members are resolved at run time, so a missing member
        /// throws then rather than at compile time.
        /// </summary>
        InstanceBE CreateInstance(IDbConnection cnn, IDbTransaction tran, dynamic iLog)
        {
            InstanceBE newInstance = new InstanceBE
            {
                Action = iLog.LogAction,
                Date = iLog.LogDate,
                SubProId = iLog.ProId,
                ActId = iLog.ActId
            };

            if (iLog.AtrLogs != null)
            {
                XmlDocument atrDocument = new XmlDocument();
                // The blob is read as UTF-16 text (Encoding.Unicode) before it is parsed.
                atrDocument.LoadXml(Encoding.Unicode.GetString((byte[])iLog.AtrLogs));

                XmlNodeList atrNodeList = atrDocument.SelectNodes("Attributes/Attribute");

                foreach (XmlNode atrNode in atrNodeList)
                {
                    // Each Attribute node needs AtrId and AtrValue children, or SelectSingleNode
                    // returns null and InnerText throws.
                    newInstance.AtrLogs.Add(new AttributeBE
                    {
                        AtrId = atrNode.SelectSingleNode("AtrId").InnerText,
                        AtrValue = atrNode.SelectSingleNode("AtrValue").InnerText
                    });
                }
            }

            // The query runs buffered, with no command timeout. When no row matches,
            // FirstOrDefault yields null and UsrProperties keeps its defaults.
            dynamic usr = cnn.Query("USR_DG_GetOneUsr",
                new
                {
                    pUsrId = iLog.UsrId
                },
                tran,
                true,
                null,
                CommandType.StoredProcedure
            ).FirstOrDefault();

            if (usr != null)
            {
                newInstance.UsrProperties.UsrId = usr.UsrId;
                newInstance.UsrProperties.FirstName = usr.UsrFirstName;
                newInstance.UsrProperties.LastName = usr.UsrLastName;
                newInstance.UsrProperties.Gender = usr.UsrGender;
                newInstance.UsrProperties.EMail = usr.UsrEMail;
            }
            return newInstance;
        }
    }
}
