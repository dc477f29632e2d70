/*
 * Persists a process through ProcesoDAC and then brings its activity and attribute rows in step
 * with what its XML definition declares. Update and AddNew both load the Definicion bytes into an
 * XmlDocument, hand its XML text to the Engine, and take activities from GetFrontActivities and
 * attributes from GetUserAttributes. AddNew inserts everything it finds, while Update inserts,
 * updates or deletes against the lists the caller supplies. Both return, through an out list, the
 * activities that belong to the process afterwards. The two readers map rows from
 * ProcesoDAC.GetByParam onto ProcesoBE objects.
 */
namespace Jalrevik.Forms.BackEnd.BC
{
    using Jalrevik.Forms.BackEnd.BE;
    using Jalrevik.Forms.BackEnd.DAC;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using Jalrevik.Forms.Utils.PbpInterface;
    using Jalrevik.Forms.Utils.PbpInterface.Entities;

    /// <summary>
    /// Keeps the database copy of a process's activities and Jalrevik user attributes in line with
    /// the activities and attributes read from its stored definition.
    /// </summary>
    public static class ProcesoBC
    {
        /// <summary>
        /// The caller must pass the activities and attributes already stored for this process,
        /// because matching uses only these lists: IdActividadJalrevik against ActId, and Nombre
        /// against AttrId. The process row is saved before the definition is parsed, so a
        /// definition that fails to load leaves the row updated but the activities and attributes
        /// unchanged.
        /// </summary>
        public static ProcesoBE Update(ProcesoBE pProcesoBE, ActividadList plstActividadsExistentes, AtributoList plstAtributosExistentes,
                                       out ActividadList plstActividades)
        {
            //Actualizo el proceso
            ProcesoDAC.Update(pProcesoBE);

            Engine woEnginePbpInterface;

            // Definicion must hold well-formed XML; a null array makes the MemoryStream
            // constructor throw, and malformed XML makes Load throw.
            MemoryStream woMemoryStream = new MemoryStream(pProcesoBE.Definicion);
            XmlDocument oXmlDocument = new XmlDocument();
            oXmlDocument.Load(woMemoryStream);
            woEnginePbpInterface = new Engine(oXmlDocument.OuterXml);

            List<Activity> wolstWorkflowActivities;
            List<JalrevikAttribute> wolstUserAttributes;
            ActividadList wolstActividadList = new ActividadList();

            wolstWorkflowActivities = ObtenerListaActividades(woEnginePbpInterface);

            //Actualizo las actividades
            foreach (Activity woActivity in wolstWorkflowActivities)
            {
                #region Inserto las actividades que no se encuentran actualmente en la BD
                ActividadBE woActividadBE = new ActividadBE();

                // If several Spanish entries exist, the last one wins; with none, the description
                // keeps its default.
                foreach (Language woLanguage in woActivity.Description)
                {
                    //Por el momento solo para que cargue la descripcion en espanol en la base del 
                    //Editor JALREVIK FORMS. 
                    if (woLanguage.LanguageId == "Spanish")
                    {
                        woActividadBE.DescripcionActividadJalrevik = woLanguage.Description;
                    }
                }
                woActividadBE.IdActividadJalrevik = woActivity.ActId;
                woActividadBE.IdProceso = pProcesoBE.IdProceso;

                // Only the first stored row with the same ActId is reused, and its IdActividad is
                // copied so that the update targets that row.
                IEnumerable<ActividadBE> wolstActividadSelect = plstActividadsExistentes.Where(p => p.IdActividadJalrevik == woActivity.ActId);
                //si existe la actividad
                if (wolstActividadSelect.Any())
                {
                    woActividadBE.IdActividad = wolstActividadSelect.First().IdActividad;
                    ActividadBC.Update(woActividadBE);
                }
                else
                {
                    ActividadBC.Insert(woActividadBE);
                    // New activities enter the output list here; stored ones still in the
                    // definition are added by the next loop, so the list holds the new ones first.
                    wolstActividadList.Add(woActividadBE);

                }
                #endregion
            }
            //Me recorro la lista de las actividades actuales en la base y me
            //fijo cuales ya no existen en la definicion del proceso y las borro
            foreach (ActividadBE woActivityBE in plstActividadsExistentes)
            {

                // A stored row missing from the definition is deleted only when its
                // IdActividadJalrevik is above zero; rows with zero or a negative id are neither
                // deleted nor returned in the output list.
                if (!wolstWorkflowActivities.Where(p => p.ActId == woActivityBE.IdActividadJalrevik).Any())
                {
                    //Y son actividades que no se crearon desde el editor
                    if (woActivityBE.IdActividadJalrevik > 0)
                    {
                        ActividadBC.Delete((int)woActivityBE.IdActividad);
                    }
                }
                else
                {
                    // The object added here is the caller's stored one, not woActividadBE, so it
                    // does not carry the Spanish description just written to the database.
                    wolstActividadList.Add(woActivityBE);
                }
            }
            plstActividades = wolstActividadList;
            wolstUserAttributes = woEnginePbpInterface.GetUserAttributes();

            //Agrego los atributos que no existen
            foreach (JalrevikAttribute woUserAttribute in wolstUserAttributes)
            {
                // Attributes are matched by name only, and each new one is stored with
                // TipoAtributo "Jalrevik".
                if (!plstAtributosExistentes.Where(p => p.Nombre == woUserAttribute.AttrId).Any())
                {
                    AtributoBE woAtributoBE = new AtributoBE();
                    woAtributoBE.IdProceso = pProcesoBE.IdProceso;
                    woAtributoBE.Nombre = woUserAttribute.AttrId;
                    woAtributoBE.TipoAtributo = "Jalrevik";
                    AtributoBC.Insert(woAtributoBE);
                }
            }

            //Elimino los atributos que ya no existen en la definicion de proceso
            foreach (AtributoBE woAtributo in plstAtributosExistentes)
            {
                // Every stored attribute whose Nombre is no longer in the definition is deleted,
                // whatever its TipoAtributo.
                if (!wolstUserAttributes.Where(p => p.AttrId == woAtributo.Nombre).Any())
                {
                    AtributoBC.Delete((int)woAtributo.IdAtributo);
                }
            }
            return pProcesoBE;
        }

        /// <summary>
        /// Método agrega un nuevo proceso
        /// </summary>
        public static ProcesoBE AddNew(ProcesoBE pProcesoBE, out ActividadList plstActividades)
        {
            // The activities and attributes below are stored with pProcesoBE.IdProceso as it reads
            // after this insert.
            ProcesoDAC.Insert(pProcesoBE);
            Engine woEnginePbpInterface;

            MemoryStream woMemoryStream = new MemoryStream(pProcesoBE.Definicion);
            XmlDocument oXmlDocument = new XmlDocument();
            oXmlDocument.Load(woMemoryStream);
            woEnginePbpInterface = new Engine(oXmlDocument.OuterXml);

            ActividadList wolstActividadList = new ActividadList();

            foreach (Activity wolstActivity in ObtenerListaActividades(woEnginePbpInterface))
            {
                ActividadBE woActividadBE = new ActividadBE();

                foreach (Language woLanguage in wolstActivity.Description)
                {
                    //Por el momento solo para que cargue la descripcion en espanol en la base del 
                    //Editor JALREVIK FORMS.
                    if (woLanguage.LanguageId == "Spanish")
                    {
                        woActividadBE.DescripcionActividadJalrevik = woLanguage.Description;
                    }
                }

                woActividadBE.IdActividadJalrevik = wolstActivity.ActId;
                woActividadBE.IdProceso = pProcesoBE.IdProceso;

                // Each activity is inserted without any check for existing rows, and the output
                // list keeps the order GetFrontActivities returns.
                ActividadBC.Insert(woActividadBE);

                wolstActividadList.Add(woActividadBE);
            }

            plstActividades = wolstActividadList;

            // Every user attribute is inserted without checking for names already stored.
            foreach (JalrevikAttribute woUserAttribute in woEnginePbpInterface.GetUserAttributes())
            {
                AtributoBE woAtributoBE = new AtributoBE();

                woAtributoBE.IdProceso = pProcesoBE.IdProceso;
                woAtributoBE.Nombre = woUserAttribute.AttrId;
                woAtributoBE.TipoAtributo = "Jalrevik";

                AtributoBC.Insert(woAtributoBE);
            }
            return pProcesoBE;
        }

        /// <summary>
        /// GetFrontActivities is the only source of activities for both Update and AddNew.
        /// </summary>
        private static List<Activity> ObtenerListaActividades(Engine woEnginePbpInterface)
        {
            return woEnginePbpInterface.GetFrontActivities();
        }

        public static ProcesoBE GetProcesoById(int pIdProceso)
        {
            ProcesoBE oProcesoBE = new ProcesoBE();
            oProcesoBE.IdProceso = pIdProceso;
            // The filter carries only IdProceso, which is never read back from the rows. When
            // several rows match, the last one wins. With no tables the result is null, and with
            // an empty table the result is an object with only IdProceso set.
            DataSet oDataSet = ProcesoDAC.GetByParam(oProcesoBE);

            if (oDataSet.Tables.Count == 0)
                return null;

            foreach (DataRow oDataRow in oDataSet.Tables[0].Rows)
            {
                if (!oDataRow.IsNull("Descripcion"))
                    oProcesoBE.Descripcion = oDataRow["Descripcion"].ToString();

                if (!oDataRow.IsNull("IdProyecto"))
                    oProcesoBE.IdProyecto = int.Parse(oDataRow["IdProyecto"].ToString());

                if (!oDataRow.IsNull("Nombre"))
                    oProcesoBE.Nombre = oDataRow["Nombre"].ToString();

                if (!oDataRow.IsNull("NombreArchivo"))
                    oProcesoBE.NombreArchivo = oDataRow["NombreArchivo"].ToString();

                if (!oDataRow.IsNull("Definicion"))
                    oProcesoBE.Definicion = (Byte[])oDataRow["Definicion"];
            }

            return oProcesoBE;
        }

        public static List<ProcesoBE> GetByParam(ProcesoBE poProceso)
        {
            DataSet oDataSet = ProcesoDAC.GetByParam(poProceso);

            // Returns null when there are no tables, but an empty list when the first table has no
            // rows.
            if (oDataSet.Tables.Count == 0)
                return null;

            List<ProcesoBE> oProcesoBEList = new List<ProcesoBE>();

            foreach (DataRow oDataRow in oDataSet.Tables[0].Rows)
            {
                ProcesoBE oProcesoBE = new ProcesoBE();

                // IdProceso is parsed without a null check, so a null or non-numeric value throws;
                // the other columns keep their defaults when null.
                oProcesoBE.IdProceso = int.Parse(oDataRow["IdProceso"].ToString());

                if (!oDataRow.IsNull("Descripcion"))
                    oProcesoBE.Descripcion = oDataRow["Descripcion"].ToString();

                if (!oDataRow.IsNull("IdProyecto"))
                    oProcesoBE.IdProyecto = int.Parse(oDataRow["IdProyecto"].ToString());

                if (!oDataRow.IsNull("Nombre"))
                    oProcesoBE.Nombre = oDataRow["Nombre"].ToString();

                if (!oDataRow.IsNull("NombreArchivo"))
                    oProcesoBE.NombreArchivo = oDataRow["NombreArchivo"].ToString();

                if (!oDataRow.IsNull("Definicion"))
                    oProcesoBE.Definicion = (Byte[])oDataRow["Definicion"];

                oProcesoBEList.Add(oProcesoBE);
            }

            return oProcesoBEList;
        }
    }
}
