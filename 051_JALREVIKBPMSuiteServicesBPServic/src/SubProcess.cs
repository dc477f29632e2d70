using System;
using System.Linq;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using JALREVIK.BPMSuite.Services.BPService.Data;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Caching;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using SubProcessEntity = JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.SubProcess;
using Exception = System.Exception;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
    /// <summary>
    /// Clase Perteneciente a la Capa del Negocio que maneja las instancias de subprocesos
    /// </summary>
    public class SubProcess
    {
        #region Define

        /// <summary>
        /// Guards only the individual cache reads and writes. The check-then-load is not atomic, so
        /// two callers that miss together both load from the database, and the last Set wins.
        /// </summary>
        private static readonly object _sync = new object();

        #endregion

        #region Methods

        /// <summary>
        /// MÃ©todo encargado de generar una Instancia de un Sub-Proceso
        /// </summary>
        /// <param name="poPCQ">Parametros de Iniciacion del Subproceso</param>
        public static int GenerateSubProcess(JalrevikCQ poPCQ, int piVersionId)
        {
            // Holds the current step's text so the catch block can report which stage failed.
            string lsParameter = "";
            try
            {
                //Crear la Instancia
                lsParameter = "Creando la nueva instancia";
                // The instance is created before anything else because every state and activity
                // record below takes its InsId.
                BprInstances loInstance = Instances.CreateNewInstance(poPCQ.PcqDefinition, piVersionId, DateTime.Now);
                //Si la instancia es 0
                lsParameter = "Verificando si la instancia es 0";
                // A PngInsId of zero is replaced by this instance's id, so the instance becomes
                // its own parent and later calls see the new value.
                if (poPCQ.PcqDefinition.PngInsId.Equals(0))
                {
                    //Asignarle el ID de la instancia padre
                    poPCQ.PcqDefinition.PngInsId = loInstance.InsId;
                }
                //Actualizar el estado del guid
                lsParameter = "Actualizando estado del GUID";
                // A null instance skips only this block. The later loInstance.InsId reads then
                // throw, and the catch logs the last step text.
                if (loInstance != null)
                {
                    //Cambiar estado al registro de control de instancias si es la instancia principal
                    BpeInsState loInsState = DataRepository.BpeInsStateProvider.GetByBisGuid(poPCQ.Guid);
                    // Links the start request's control record, found by its Guid, to the new
                    // instance and sets its state to true.
                    loInsState.BisInsId = loInstance.InsId;
                    loInsState.BisState = true;
                    DataRepository.BpeInsStateProvider.Update(loInsState);
                    loInsState = null;
                }
                //Creando los atributos de la instancia
                lsParameter = "Creando los atributos de la instancia";
                // Attributes are created before states and activities, so the starting activity or
                // token below can see them.
                Instances.AttributesCreateInstance(poPCQ.PcqDefinition, poPCQ.TrxId, piVersionId); 

                //Crear los estados
                lsParameter = "Creando los estados del subproceso";                
                //Obtener el subproceso
                lsParameter = "Obteniendo el subproceso";
                // Comes from a five-minute cache, so a definition changed in the database may not
                // show until the entry expires.
                SubProcessEntity loSubProcess = GetByPngIdProIdVersionIdFromCache(poPCQ.PcqDefinition.PngId, poPCQ.PcqDefinition.SubProId, piVersionId);
                //Recorrer los estados
                foreach (SubProcessState loState in loSubProcess.States)
                {
                    //Recorrer las condiciones
                    foreach (var loCondition in loState.Conditions)
                    {
                        //Crear un estado para cada condición
                        BprInstSubProState loInstState = new BprInstSubProState();
                        //Llenar datos del nuevo estado
                        loInstState.InsId = loInstance.InsId;
                        loInstState.PngId = poPCQ.PcqDefinition.PngId;
                        loInstState.ProId = poPCQ.PcqDefinition.SubProId;
                        loInstState.SttId = loState.SttId;
                        loInstState.SttCondition = loCondition.ConditionId;
                        loInstState.VersionId = piVersionId;
                        // Every condition row starts with no token. Only the initial state gets
                        // one, further down, when no activity is requested.
                        loInstState.SttToken = 0;
                        DataRepository.BprInstSubProStateProvider.Insert(loInstState);
                        loInstState = null;
                    }
                }

                //Crear la lista de las actividades
                lsParameter = "Creando las actividades del subproceso";
                //Recorrer todas las actividades
                foreach (SubProcessActivity loActivity in loSubProcess.Activities)
                {
                    //Crear una instancia de la actividad
                    BprInstSubProActivity loInstActivity = new BprInstSubProActivity();
                    //Llenar datos de la actividad
                    loInstActivity.InsId = loInstance.InsId;
                    loInstActivity.PngId = poPCQ.PcqDefinition.PngId;
                    loInstActivity.ProId = poPCQ.PcqDefinition.SubProId;
                    loInstActivity.ActId = loActivity.ActId;
                    loInstActivity.VersionId = piVersionId;
                    loInstActivity.UsrId = poPCQ.PcqDefinition.UsrId;
                    loInstActivity.IspaDate = DateTime.Now;
                    //Insertar la actividad de la instancia
                    DataRepository.BprInstSubProActivityProvider.Insert(loInstActivity);
                    loInstActivity = null;
                }

                //Si se solicitó una actividad específica
                if (poPCQ.PcqDefinition.ActId > 0)
                {
                    //Comenzar la actividad
                    lsParameter = "Comenzando la actividad inicial";
                    // A positive ActId starts that activity directly, and no token goes on the
                    // initial state. Zero or a negative ActId takes the token path.
                    Activity.InitActivity(poPCQ.PcqDefinition, poPCQ.PcqDefinition.ActId, piVersionId, loInstance.InsId, true, poPCQ.Guid, poPCQ.TrxId, poPCQ.PcqAttachmentsDocuments);
                }
                else
                {
                    //Adicionar un token
                    lsParameter = "Adicionando un token al estado inicial, SubProcessStateId=" + loSubProcess.SubProcessStateId.ToString();
                    // Tokens go only on the definition's SubProcessStateId. States created above
                    // for other ids stay at zero.
                    States.AddToken(poPCQ.PcqDefinition, loSubProcess.SubProcessStateId, piVersionId, loInstance.InsId, poPCQ.Guid);
                }

                //Devolver el ID de la instancia
                return loInstance.InsId;
            }
            catch(Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(new Exception(lsParameter, ex), "JALREVIK Business Process Engine (we)"));
                // The error is logged with the step text as the outer message and the original as
                // its inner exception, then rethrown with its stack trace kept.
                throw;
            }       
        }

        #endregion

        #region Cache
        /// <summary>
        /// Retrieves a sub-process definition from the cache or the database.
        /// </summary>
        /// <param name="pngId">The Process ID.</param>
        /// <param name="proId">The SubProcess ID.</param>
        /// <param name="versionId">The Version ID.</param>
        /// <returns>A sub-process definition.</returns>
        public static SubProcessEntity GetByPngIdProIdVersionIdFromCache(int pngId, int proId, int versionId) {
            var cacheKey = string.Format("SUBPROCESS_GetByPngIdProIdVersionId_{0}_{1}_{2}", pngId, proId, versionId);
            // Entries expire five minutes after insertion whether or not they are read (absolute,
            // not sliding).
            var expirationInMinutes = 5;
            var objCache = MemoryCache.Default;
            SubProcessEntity objInfo;

            lock (_sync) {
                objInfo = (SubProcessEntity)objCache[cacheKey];
            }

            // A missing key and an expired entry both read as null and trigger a reload.
            if (objInfo == null) {
                var policyCache = new CacheItemPolicy();
                policyCache.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(expirationInMinutes);

#pragma warning disable CS0618 // Type or member is obsolete
                // A null database result throws here before anything is cached, so nothing is
                // stored for that key.
                objInfo = MessagesHelper.GetSubProcessDef(DataRepository.BprSubProcessProvider.GetByPngIdProIdVersionId(pngId, proId, versionId).ProDefinition);
#pragma warning restore CS0618 // Type or member is obsolete

                lock (_sync) {
                    // Set overwrites any entry another caller stored meanwhile for the same key.
                    objCache.Set(cacheKey, objInfo, policyCache);
                }
            }
            return objInfo;
        }
        #endregion
    }
}
