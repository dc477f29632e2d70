using System;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
    public class Activity
    {
        #region GetActivity(...)

        /// <summary>
        /// Resolves the activity definition, first by process and subprocess, then by process only
        /// when no subprocess-specific row exists. The fallback requires exactly one row: none or
        /// more than one throws, so an activity id shared by several subprocesses of the same
        /// version cannot be resolved without SubProId.
        /// </summary>
        private static JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.Activity GetActivity(JalrevikCQ.Definition poDef, int piActId, int piVersionId)
        {
            //SE OBTIENE LA ACTIVIDAD
            BprActivity loBprActivity = DataRepository.BprActivityProvider.GetByPngIdProIdActIdVersionId(poDef.PngId, poDef.SubProId, piActId, piVersionId);
            //VERIFICO SI CONSEGUI LA ACTIVIDAD
            if (loBprActivity == null)
            {
                using (System.Data.IDataReader reader = DataHelper.SPExecuteDataReader(EService.BpRepository, "USP_BprActivity_GetByPngIdActIdVersionId", poDef.PngId, piActId, piVersionId))
                {
                    // Only ActDefinition is read from the fallback row; the rest of the
                    // BprActivity stays at its defaults, which is enough because only the
                    // definition bytes are returned.
                    if (reader.Read())
                    {
                        loBprActivity = new BprActivity();
                        loBprActivity.ActDefinition = (byte[])reader["ActDefinition"];
                        // A second Read is used purely to detect ambiguity; the reader is still
                        // open, so it costs no extra query.
                        if (reader.Read())
                            throw new System.Exception("Existe mas de un registro (mas de 1 subproceso) para la actividad: PngId=" + poDef.PngId.ToString() + ", ActId=" + piActId.ToString() + ", VersionId=" + piVersionId.ToString());
                    }
                    else
                        throw new System.Exception("No se pudo obtener la actividad para: PngId=" + poDef.PngId.ToString() + ", SubProId=" + poDef.SubProId.ToString() + ", ActId=" + piActId.ToString() + ", VersionId=" + piVersionId.ToString());
                }
            }

            //SE RETORNA LA ACTIVIDAD
            return Components.MessagesHelper.GetActivityDef(loBprActivity.ActDefinition);
        }

        #endregion

        #region EndActivity(...)

        /// <summary>
        /// Closes an activity: marks it finished, updates monitoring rows, issues tokens to the
        /// post-states, starts follow-up subprocesses, runs end actions, then flags the GUID as
        /// processed. Any failure is logged with the current step name and rethrown, so earlier
        /// steps stay applied.
        /// </summary>
        public static void EndActivity(JalrevikCQ.Definition poDef, int piActId, int piVersionId, int piInsId, string pszGuid)
        {
            string
                pszLocation = "";

            try
            {
                //SE OBTIENE LA ACTIVIDAD
                pszLocation = "Obteniendo actividad";
                JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.Activity loActivity = GetActivity(poDef, piActId, piVersionId);

                //ACTUALIZAR EL ESTADO DE LA INSTANCIA
                pszLocation = "Actualizando estado de la instancia";
                Activity.UpdateActivityState(poDef, piVersionId, piInsId, loActivity.ActId, 0);
                
                //ACTUALIZAR LAS BAM
                pszLocation = "Actualizando valores de las BAM";
                // With an external transaction id a fresh monitoring row is inserted before
                // copying and updating; otherwise only the copy and update run. The final state 0
                // means finished, as in UpdateActivityState.
                if (poDef.TrxIdExt > 0)
                {
                    BAMEngine.InsertOne(poDef, loActivity.ActId, piInsId, 1);
                    BAMEngine.SelectInsert(poDef);
                    BAMEngine.UpdateOneByScript(poDef, loActivity.ActId, piInsId, 0);
                }
                else
                {
                    BAMEngine.SelectInsert(poDef);
                    BAMEngine.UpdateOneByScript(poDef, loActivity.ActId, piInsId, 0);
                }

                //GENERAR LOS TOKENS PARA LAS POSTESTADO
                pszLocation = "Generando los tokens para los PostEstados";
                // Post-state tokens are added before the subprocesses and end actions, so anything
                // they trigger already sees the new tokens.
                States.AddToken(loActivity.PosStates, poDef, piVersionId, piInsId, pszGuid);

                //DISPARAR EL EVENTO DE FIN
                foreach (ActivitySubProcess item in loActivity.PosSubProcesses)
                {
                    // Each post-subprocess gets its own message with ActId and InsId at 0, sharing
                    // the caller's GUID, process instance and user.
                    pszLocation = "Iniciando PosSubProceso, SubProId=" + item.SubProId.ToString();
                    
                    //CREACION DE UN OBJETO JALREVIK
                    JalrevikCQ loJalrevikCQ = new JalrevikCQ();
                    loJalrevikCQ.Guid = pszGuid;
                    loJalrevikCQ.TrxId = 0;
                    loJalrevikCQ.PcqDate = DateTime.Now;
                    loJalrevikCQ.PcqType = "ACE";
                    loJalrevikCQ.PcqDefinition.ActId = 0;
                    loJalrevikCQ.PcqDefinition.InsId = 0;
                    loJalrevikCQ.PcqDefinition.PngId = poDef.PngId;
                    loJalrevikCQ.PcqDefinition.PngInsId = poDef.PngInsId;
                    loJalrevikCQ.PcqDefinition.SubProId = item.SubProId;
                    loJalrevikCQ.PcqDefinition.UsrId = poDef.UsrId;

                    //GENERAR UN SUBPROCESO DE DICHO JALREVIK
                    SubProcess.GenerateSubProcess(loJalrevikCQ, piVersionId);
                }

                //LANZAR ACCIONES (FIN)
                pszLocation = "Lanzando acciones asociadas al evento de fin";
                JALREVIK.BPMSuite.Services.BPService.Components.Dispatchers.DispatchEnd(poDef, loActivity, piVersionId, piInsId);

                //ACTUALIZAR ESTADO DEL GUID
                pszLocation = "Actualizando el estado del GUID";
                // The GUID state flips to true only once; a second end call with the same GUID
                // leaves BisInsId as first set. A missing row makes this throw after all earlier
                // steps have run.
                JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState oBpeInsState = DataRepository.BpeInsStateProvider.GetByBisGuid(pszGuid);
                if (oBpeInsState.BisState == false)
                {
                    //ACTUALIZAR EL ESTADO DEL GUID
                    oBpeInsState.BisInsId = piInsId;
                    oBpeInsState.BisState = true;
                    DataRepository.BpeInsStateProvider.Update(oBpeInsState);
                }

                //LIMPIAR VARIABLES CON CONSUMO DE MEMORIA
                oBpeInsState = null;
            }
            catch (System.Exception oException)
            {
                //ESCRIBIR EL LOG DE EXCEPCIONES
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(new System.Exception(pszLocation, oException), "JALREVIK Business Process Engine (we)"));

                //LANZAR LA EXCEPCION
                throw;
            }
        }

        #endregion

        #region InitActivity(...)

        /// <summary>
        /// Starts an activity only when every pre-state holds at least one token. Returning early
        /// with no pre-state update is the normal wait for the remaining branches, not an error.
        /// </summary>
        public static void InitActivity(JalrevikCQ.Definition poDef, int piActId, int piVersionId, int piInsId, bool pbInitial, string pszGuid, int piTrxId, bool pbAttachmentsDocuments)//agregado 08/01/2017: pbAttachmentsDocuments, guarda documento en BD
        {
            string
                pszLocation = "";

            try
            {
                //SE OBTIENE LA ACTIVIDAD
                pszLocation = "Obteniendo la actividad";
                JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.Activity loActivity = GetActivity(poDef, piActId, piVersionId);

                //SE VALIDA LOS PREESTADOS
                pszLocation = "Validando preestados";
                foreach (ActivityState item in loActivity.PreStates)
                {
                    //VERIFICO SI EL TOTAL DE TOKENS DEL K-ESIMO ESTADO ES CERO, 
                    //1. ESTO SIGNIFICA QUE TODAVIA FALTA QUE LLEGUE ALGUN EVENT O ENCARGADO PARA COMPLETAR EL ESATDO 
                    //2. EN EL CASO QUE AL MENOS UN PRE-ESTADO TENGA UN TOKEN IGUAL A CERO, ENTONCES NO SE DEBE INICIAR LA ACTIVIDAD
                    //CONVIERTO EL ESTADO EN ACTIVO Y LE RESTO UN TOKEN AL RESTO DE ACTIVIDAD.
                    //SI EN EL CASO EL TOKEN SEA MAYOR A CERO, ESTE YA NO SERIA UN PRE-ESTADO.
                    BprInstSubProState oBprInstSubProState = DataRepository.BprInstSubProStateProvider.GetByInsIdPngIdProIdSttIdSttConditionVersionId(piInsId, poDef.PngId, poDef.SubProId, item.SttId, item.ConditionId, piVersionId);
                    // A single empty pre-state stops the start. Checking all of them before
                    // consuming any keeps tokens from being taken when the activity cannot start
                    // yet.
                    if (oBprInstSubProState.SttToken == 0)
                    {
                        return;
                    }
                }

                //SE DECREMENTAN LOS TOKENS DE LOS PRE-ESTADOS
                pszLocation = "Actualizando preestados";
                // One token is consumed from each pre-state, only after the loop above found all
                // of them non-zero.
                foreach (ActivityState item in loActivity.PreStates)
                {
                    Components.States.UpdateToken(poDef, item.SttId, item.ConditionId, piVersionId, piInsId, 0);
                }
                
                //ACTUALIZAR EL ESTADO DE LA INSTANCIA
                pszLocation = "Iniciando la actividad";
                Activity.UpdateActivityState(poDef, piVersionId, piInsId, loActivity.ActId, 1);

                //ACTUALIZAR LAS BAM
                pszLocation = "Procesando las BAM";
                // The first activity of an instance inserts its monitoring row; later activities
                // copy the latest row and update it to state 1.
                if (pbInitial)
                {
                    BAMEngine.InsertOne(poDef, loActivity.ActId, piInsId, 1);
                }
                else
                {
                    BAMEngine.SelectInsert(poDef);
                    BAMEngine.UpdateOne(poDef, loActivity.ActId, piInsId, 1);
                }

                if (pbInitial)
                {
                    // Documents are linked to the instance only on the initial activity, using the
                    // transaction id from the caller.
                    if (pbAttachmentsDocuments)//agregado 08/01/2017: pbAttachmentsDocuments, guarda documento en BD
                    {
                        //ACTUALIZA RELACION INSTANCIA CON DOCUMENTOS.
                        pszLocation = "Actualizando relacion Instancia-Documentos";
                        JALREVIK.BPMSuite.Services.BPService.Components.Documents.UpdatePngInsIdJalrevikBPMSuite(piTrxId, poDef.PngInsId);
                        JALREVIK.BPMSuite.Services.BPService.Components.Documents.UpdatePngInsIdJalrevikAnalyze(piTrxId, poDef.PngInsId, piInsId);
                    }
                }

                //LANZAR ACCIONES (INIT)
                pszLocation = "Lanzando acciones asociadas al evento de inicio";
                Dispatchers.DispatchInit(poDef, loActivity, piVersionId, piInsId);

                //LANZAR ACCIONES (DUE)
                pszLocation = "Lanzando acciones asociadas al evento de vencimiento";
                // Due actions are dispatched only when a positive due time is set; zero or
                // negative means no deadline.
                if (loActivity.Due.DueTime > 0)
                {
                    Dispatchers.DispatchDue(poDef, loActivity, piVersionId, piInsId);
                }

                //LA ACTIVIDAD ES AUTOMATICA
                pszLocation = "Verificando si es una actividad automática";
                // An automatic activity ends right here, after its init and due actions are
                // dispatched, so those actions run before the end actions and post-state tokens.
                if (loActivity.ExecutionType.Trim().ToUpper().Equals("A"))
                {
                    JALREVIK.BPMSuite.Services.BPService.Components.Activity.EndActivity(poDef, loActivity.ActId, piVersionId, piInsId, pszGuid);
                }

                //LIMPIAR VARIABLES CON CONSUMO DE MEMORIA
                loActivity = null;
            }
            catch (System.Exception oException)
            {
                //ESCRIBIR EL LOG DE EXCEPCIONES
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(new System.Exception(pszLocation, oException), "JALREVIK Business Process Engine (we)"));

                //LANZAR LA EXCEPCION
                throw;
            }
        }

        #endregion

        #region UpdateActivityState(...)

        /// <summary>
        /// Writes the activity's state (1 started, 0 finished) with the acting user and time,
        /// always clears the lock, and appends a log row. The log keeps an attribute snapshot and
        /// the origin instance, encoded as UTF-16 bytes.
        /// </summary>
        public static void UpdateActivityState(JalrevikCQ.Definition poDef, int piVersionId, int piInsId, int piActId, int piState)
        {
            //OBTENER EL USUARIO Y LOS ESTADOS DE LA ACTIVIDAD
            BprInstSubProActivity oBprInstSubProActivity = DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(piInsId, poDef.PngId, poDef.SubProId, piActId, piVersionId);

            //ACTUALIZAR EL USUARIO Y EL ESTADO
            oBprInstSubProActivity.IspaState = piState; // 1 = Iniciado, 0 = Finalizado
            oBprInstSubProActivity.UsrId = poDef.UsrId;
            oBprInstSubProActivity.IspaDate = DateTime.Now;

            //ACTUALIZAR EL LOCK
            oBprInstSubProActivity.IspaLock = 0;
            // The lock is released on every state change, both start and end.
            oBprInstSubProActivity.IspaUsrIdLock = string.Empty;

            //ACTUALIZAR LA BASE DE DATOS
            DataRepository.BprInstSubProActivityProvider.Update(oBprInstSubProActivity);

            //LIMPIAR VARIABLES CON CONSUMO DE MEMORIA
            oBprInstSubProActivity = null;

            //CREAR UN NUEVO REGISTRO DE LOG DE LA ACTIVIDAD
            BprLogsActivity oBprLogsActivity = new BprLogsActivity();
            // Activity log rows carry no state id; state changes are logged elsewhere.
            oBprLogsActivity.SttId = 0;
            oBprLogsActivity.UsrId = poDef.UsrId;
            oBprLogsActivity.PngId = poDef.PngId;
            oBprLogsActivity.ProId = poDef.SubProId;
            oBprLogsActivity.ActId = piActId;
            oBprLogsActivity.VersionId = piVersionId;
            oBprLogsActivity.InsId = piInsId;
            oBprLogsActivity.PngInsId = poDef.PngInsId;
            oBprLogsActivity.LogAction = piState;
            oBprLogsActivity.LogDate = DateTime.Now;
            oBprLogsActivity.AtrLogs = System.Text.Encoding.Unicode.GetBytes(Attributes.GetAtrLogs(poDef, piVersionId));
            // A null origin is stored as empty bytes so the column always gets a value.
            string pszInsOrigin = string.Empty;
            if (poDef.InsIdOrigin != null)
                pszInsOrigin = poDef.InsIdOrigin;
            oBprLogsActivity.InsOrigin = System.Text.Encoding.Unicode.GetBytes(pszInsOrigin);
            
            //INSERTAR EN LA BASE DE DATOS
            DataRepository.BprLogsActivityProvider.Insert(oBprLogsActivity);

            //LIMPIAR VARIABLES CON CONSUMO DE MEMORIA
            oBprLogsActivity = null;
        }

        #endregion
    }
}
