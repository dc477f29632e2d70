/*
 * Implements the engine operations that the service dispatcher calls: closing an activity by
 * queuing a message to MSMQ, reading a process attribute, locking or unlocking an activity, and
 * deleting a package. Every public method first calls SetConnectionString, which builds a SQL data
 * provider and loads it into DataRepository. Most of them then fetch the package row by TrxId and
 * parse its stored instance definition. GetAtrValue is the shared lookup that pulls a named value
 * out of a parsed attribute array. Failures in ActivityEnd and SetConnectionString are logged to
 * the log queue and rethrown.
 */
using System;
using System.Xml.Serialization;
using Elrevio.LorneZa.Libraries.gMSGQ.Common;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.ValmeRo.Services;
using JALREVIK.BPMSuite.Services.ValmeRo.Properties;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Data.SqlClient;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Components;
using Exception = System.Exception;

namespace JALREVIK.BPMSuite.Services.ValmeRo.Components
{
    public class PESI
    {
        /*  Métodos privados. */
        private static string GetAtrValue(JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.InstDefinitionAttribute[] pList, string pszAtrId)
        { 
            foreach (JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.InstDefinitionAttribute item in pList)
            { 
                if (item.AtrId.Equals(pszAtrId))
                    return item.AtrValue;
            }
            return string.Empty;
        }

        /* Métodos. */
        public static JalrevikCQ ActivityEnd(JalrevikCQ request)
        {
            JalrevikCQ oOut = null;
            // szStep is updated before each stage, so the log entry written in the catch names the
            // stage that failed.
            string szStep = string.Empty;

            try
            {
                szStep = "seteo de la cadena de coneccion a trabajar";
                PESI.SetConnectionString();

                szStep = "Obtencion del Package";
                // Loads the package stored under the request's TrxId and parses its
                // InstDefinition. Its JalrevikAttributes are the fallback source for every value
                // the request leaves out.
                JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.InstDefinition oDefinition = MessagesHelper.GetInstDefinitionDef(DataRepository.BprPackageRepositoryProvider.GetByTrxId(request.TrxId).InstDefinition);

                szStep = "Prepara la definición";
                oOut = new JalrevikCQ();
                oOut.PcqType = "ACE";
                oOut.PcqDate = DateTime.Now;
                oOut.TrxId = request.TrxId;
                oOut.TrxIdExt = request.TrxIdExt;
                oOut.PcqDefinition.TrxIdExt = request.TrxIdExt;
                oOut.PcqDefinition.InsIdOrigin = request.PcqDefinition.InsIdOrigin;
                oOut.Guid = System.Guid.NewGuid().ToString();
                oOut.PcqAttachmentsDocuments = request.PcqAttachmentsDocuments;
                bool bExistsUsr = false;
                bool bExistsUo = false;
                bool bExistsOrg = false;

                szStep = "Recorro los atributos";
                // All request attributes are copied in order, duplicates included, while the loop
                // notes whether UoId, UsrId or OrgId appeared. The match is exact and
                // case-sensitive.
                foreach (BPService.Entities.JalrevikCQ.Definition.Attribute item in request.PcqDefinition.Attributes)
                {
                    bExistsUo = bExistsUo || item.AtrId.Equals("UoId");
                    bExistsUsr = bExistsUsr || item.AtrId.Equals("UsrId");
                    bExistsOrg = bExistsOrg || item.AtrId.Equals("OrgId");
                    oOut.PcqDefinition.Attributes.Add(item);
                }

                szStep = "Agrega atributos";
                // Each of the three ids that the request lacks is appended with the definition's
                // value, which is an empty string when the definition lacks it too. For example, a
                // request carrying only UsrId gains UoId and OrgId entries.
                if (!bExistsUsr)
                {
                    JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition.Attribute oAtrUsr = new JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition.Attribute();
                    oAtrUsr.AtrId = "UsrId";
                    oAtrUsr.AtrValue = PESI.GetAtrValue(oDefinition.JalrevikAttributes, "UsrId");
                    oOut.PcqDefinition.Attributes.Add(oAtrUsr);
                    oAtrUsr = null;
                }
                if (!bExistsUo)
                { 
                    JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition.Attribute oAtrUo = new JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition.Attribute();
                    oAtrUo.AtrId = "UoId";
                    oAtrUo.AtrValue = PESI.GetAtrValue(oDefinition.JalrevikAttributes, "UoId");
                    oOut.PcqDefinition.Attributes.Add(oAtrUo);
                    oAtrUo = null;
                }
                if (!bExistsOrg)
                { 
                    JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition.Attribute oAtrOrg = new JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition.Attribute();
                    oAtrOrg.AtrId = "OrgId";
                    oAtrOrg.AtrValue = PESI.GetAtrValue(oDefinition.JalrevikAttributes, "OrgId");
                    oOut.PcqDefinition.Attributes.Add(oAtrOrg);
                    oAtrOrg = null;
                }
                // Each numeric id keeps the request's value unless it is 0, in which case the
                // definition's attribute is parsed. If that attribute is absent, GetAtrValue
                // returns an empty string and Convert.ToInt32 throws FormatException, which the
                // catch logs under this step.
                oOut.PcqDefinition.ActId = request.PcqDefinition.ActId;
                if (oOut.PcqDefinition.ActId == 0)
                    oOut.PcqDefinition.ActId = Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "ActId"));
                oOut.PcqDefinition.InsId = request.PcqDefinition.InsId;
                if (oOut.PcqDefinition.InsId == 0)
                    oOut.PcqDefinition.InsId = Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "InsId"));
                oOut.PcqDefinition.PngId = request.PcqDefinition.PngId;
                if (oOut.PcqDefinition.PngId == 0)
                    oOut.PcqDefinition.PngId = Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "PngId"));
                oOut.PcqDefinition.PngInsId = request.PcqDefinition.PngInsId;
                if (oOut.PcqDefinition.PngInsId == 0)
                    oOut.PcqDefinition.PngInsId = Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "PngInsId"));
                oOut.PcqDefinition.SubProId = request.PcqDefinition.SubProId;
                if (oOut.PcqDefinition.SubProId == 0)
                    oOut.PcqDefinition.SubProId = Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "SubProId"));
                // UsrId is a string, so the fallback is triggered by emptiness rather than by 0.
                oOut.PcqDefinition.UsrId = request.PcqDefinition.UsrId;
                if (string.IsNullOrEmpty(oOut.PcqDefinition.UsrId))
                    oOut.PcqDefinition.UsrId = PESI.GetAtrValue(oDefinition.JalrevikAttributes, "UsrId");
                oDefinition = null;

                szStep = "Insercion en MSMQ";
                // The queue header takes its name and description from resources and its priority
                // from the request.
                EQueue oQueue = new EQueue();
                oQueue.Header.Name = Resource.IDS_QUEUENAME;
                oQueue.Header.Description = Resource.IDS_QUEUEDESC;
                oQueue.Header.Priority = request.PcqPriority;
                // A fresh Guid replaces the one set earlier, just before the message is added to
                // the queue body. This same value keys the BpeInsState row below.
                oOut.Guid = System.Guid.NewGuid().ToString();
                oQueue.Body.AddData(oOut);
                
                szStep = "Agrego semilla en base de datos";
                // A seed row with BisState false is written for this Guid before the message is
                // sent.
                BpeInsState oState = new BpeInsState();
                oState.BisGuid = oOut.Guid;
                oState.BisState = false;
                // When the first Insert returns false, the insert is attempted a second time, and
                // only two failures in a row raise the exception. The short-circuit && keeps a
                // successful first insert from running the second one.
                if (!DataRepository.BpeInsStateProvider.Insert(oState) && !DataRepository.BpeInsStateProvider.Insert(oState))
                    throw new Exception("Error al intentar insertar un registro en la tabla 'BPE_InsState' para el GUID: " + oOut.Guid);
                oState.Dispose();
                // With an external transaction id, the instance is duplicated and oOut is pointed
                // at the copy: InsId and PngInsId both take the new instance id, TrxId takes a
                // newly obtained id for the user, and InsIdOrigin is rebuilt from PngInsId. With
                // InsId 0, only TrxId and InsIdOrigin change. These changes are made after AddData
                // and before sending.
                if (request.TrxIdExt > 0)
                {
                    if (oOut.PcqDefinition.InsId > 0)
                    { 
                        oOut.PcqDefinition.InsId = JALREVIK.BPMSuite.Services.BPService.Components.Instances.InstanceDuplicate(oOut.PcqDefinition.InsId);
                        oOut.PcqDefinition.PngInsId = oOut.PcqDefinition.InsId;
                    }
                    oOut.TrxId = DataRepository.BprPackageRepositoryProvider.GetTrxId(null, oOut.PcqDefinition.UsrId, "");
                    oOut.PcqDefinition.InsIdOrigin = JALREVIK.BPMSuite.Services.BPService.Components.Instances.InsOriginMake(oOut.PcqDefinition.PngInsId);
                }
                szStep = "Envio a MSMQ";
                Elrevio.LorneZa.Libraries.gMSGQ.Core oCore = new Elrevio.LorneZa.Libraries.gMSGQ.Core();
                // Sending is the last step, so a failure in any earlier stage leaves nothing sent,
                // though the seed row may already exist.
                oCore.SendMessages(oQueue);
                return oOut;
            }
            catch (Exception ex)
            {
                // throw; rethrows the original exception with its stack trace once it has been
                // logged.
                Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "Jalrevik Engine Service Interface (ActivityEnd) - " + szStep));
                throw ;
            }
        }

        /// <summary>
        /// Returns an attribute value for the package named by TrxId. It looks first in
        /// DataRiverAttributes and falls back to JalrevikAttributes when that lookup yields an
        /// empty string. An unknown TrxId leaves Result empty. For example, an AtrId present only
        /// in JalrevikAttributes with value 7 gives Result "7".
        /// </summary>
        public static InvokeSimpleResponse AttributeGetValue(ParamList poParams)
        {
            PESI.SetConnectionString();
            BprPackageRepository oRepository = DataRepository.BprPackageRepositoryProvider.GetByTrxId(Convert.ToInt32(poParams["TrxId"]));
            InvokeSimpleResponse oResponse = new InvokeSimpleResponse();
            oResponse.MethodName = Services.PESI.InvokeMethodName.AttributeGetValue;
            // ResultType carries the type name string "System.String" for the caller.
            oResponse.ResultType = typeof(string).ToString();
            oResponse.Result = string.Empty;
            if (oRepository != null)
            { 
                JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.InstDefinition oDefinition = MessagesHelper.GetInstDefinitionDef(oRepository.InstDefinition);
                oResponse.Result = PESI.GetAtrValue(oDefinition.DataRiverAttributes, poParams["AtrId"]);
                if (oResponse.Result.Length == 0)
                    oResponse.Result = PESI.GetAtrValue(oDefinition.JalrevikAttributes, poParams["AtrId"]);
                oDefinition = null;
            }
            oRepository = null;
            return oResponse;
        }
     
        /// <summary>
        /// Sets or clears the lock on the activity row identified by the definition's InsId, PngId,
        /// SubProId, ActId and VersionId. The definition's UsrId is recorded as the lock holder,
        /// and the Lock parameter, parsed as an integer, becomes the flag. Result echoes the Lock
        /// parameter whether or not a row was found and updated.
        /// </summary>
        public static InvokeSimpleResponse InstanceLockUnlock(ParamList poParams)
        {
            PESI.SetConnectionString();
            BprPackageRepository oRepository = DataRepository.BprPackageRepositoryProvider.GetByTrxId(Convert.ToInt32(poParams["TrxId"]));
            InvokeSimpleResponse oResponse = new InvokeSimpleResponse();
            oResponse.MethodName = Services.PESI.InvokeMethodName.InstanceLockUnlock;
            oResponse.ResultType = typeof(string).ToString();
            oResponse.Result = poParams["Lock"];
            if (oRepository != null)
            { 
                JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.InstDefinition oDefinition = MessagesHelper.GetInstDefinitionDef(oRepository.InstDefinition);
                JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity oSbPA = DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "InsId")), Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "PngId")), Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "SubProId")), Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "ActId")), Convert.ToInt32(PESI.GetAtrValue(oDefinition.JalrevikAttributes, "VersionId")));
                // When no activity row matches, nothing is written.
                if (oSbPA != null)
                {
                    oSbPA.IspaUsrIdLock = PESI.GetAtrValue(oDefinition.JalrevikAttributes, "UsrId");
                    oSbPA.IspaLock = Convert.ToInt32(poParams["Lock"]);
                    DataRepository.BprInstSubProActivityProvider.Update(oSbPA);
                }
                oSbPA = null;
                oDefinition = null;
            }
            oRepository = null;
            return oResponse;
        }
     
        /// <summary>
        /// Deletes the package row stored under the TrxId parameter. Nothing is returned, so the
        /// dispatcher builds its own response.
        /// </summary>
        public static void PackageDelOne(ParamList poParams)
        {
            PESI.SetConnectionString();
            DataRepository.BprPackageRepositoryProvider.Delete(Convert.ToInt32(poParams["TrxId"]));
        }

        /// <summary>
        /// Builds a new SqlJalrevikProvider set up for stored procedures and the BPService entity
        /// factory, using the connection string looked up for BpService, and loads it into
        /// DataRepository. Each public method runs this first, so the provider is rebuilt on every
        /// call before any repository access.
        /// </summary>
        private static void SetConnectionString()
        {
            System.Collections.Specialized.NameValueCollection oConfig = null;

            try
            {
                oConfig = new System.Collections.Specialized.NameValueCollection();
                SqlJalrevikProvider oProvider = new SqlJalrevikProvider();
                string tCnStrNet = DataHelper.GetConnectionStringNet(EService.BpService.ToString());
                oConfig.Add("useStoredProcedure", "true");
                oConfig.Add("enableEntityTracking", "false");
                oConfig.Add("entityFactoryType", "JALREVIK.BPMSuite.Services.BPService.Entities.EntityFactory");
                oConfig.Add("useEntityFactory", "true");
                oConfig.Add("enableMethodAuthorization", "false");
                oConfig.Add("connectionString", tCnStrNet);
                oConfig.Add("providerInvariantName", "System.Data.SqlClient");
                oProvider.Initialize("SqlJalrevikProvider", oConfig);
                DataRepository.LoadProvider(oProvider, true);
            }
            catch (Exception ex)
            {
                // The error is logged under a generic label and rethrown, so a calling catch may
                // log the same failure again under its own step.
                Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "Jalrevik Engine Service Interface"));
                throw ;
            }
            finally
            {
                oConfig = null;
            }
        }
    }
}
