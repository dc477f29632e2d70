using System;
using System.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using BusinessEntities.BusinessProcess.Function;
using BusinessEntities.TorvaTra;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ResourceAccess.Common.Helpers;
using Elrevio.LorneZa.Helpers.Data;



namespace ResourceAccess.TorvaTra
{
    /// <summary>
    /// Gestión documental de JALREVIK
    /// </summary>
    public class DocumentDAC
    {
        /// <summary>
        /// Asocia un documento a un proceso
        /// </summary>
        /// <param name="poDocumentBE">Documento asociado al proceso</param>
        /// <param name="poPkgBE">Estructura del proceso</param>
        public static void PCS_GD_BprInstDocumentsAdd(DocumentBE poDocumentBE, PackageBE poPkgBE)
        {
            // Any failure is rethrown as a plain Exception whose message embeds the full text of
            // the inner exception, so callers cannot catch by the original type and get no
            // InnerException.
            try
            {
                // Links the document to the Jalrevik instance by transaction, package instance and
                // document id, and stores its path; the argument order must match the stored
                // procedure's parameter order.
                DataHelper.SPExecuteNonQuery(EService.Jalrevik, "PCS_GD_BprInstDocumentsAdd",
                                             poPkgBE.TrxId,
                                             poPkgBE.PngInsId,
                                             poDocumentBE.Id,
                                             poDocumentBE.Path);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al insertar en la BD de Jalrevik." + ex.ToString());
            }
        }

        /// <summary>
        /// Asocia un documento a un proceso
        /// </summary>
        /// <param name="poDocumentBE">Documento asociado al proceso</param>
        /// <param name="poPkgBE">Estructura del proceso</param>
        public static void PCS_GD_DocumentsAdd(DocumentBE poDocumentBE, PackageBE poPkgBE, string pszAccion)
        {
            try
            {
                // Writes to the Analize store, not Jalrevik, with the full process position plus
                // user, profile, document name and action; the twelve arguments are bound by
                // position.
                DataHelper.SPExecuteNonQuery(EService.Analize, "PCS_GD_DocumentsAdd",
                                             poPkgBE.TrxId,
                                             poPkgBE.PngId,
                                             poPkgBE.VersionId,
                                             poPkgBE.ActId,
                                             poPkgBE.PngInsId,
                                             poPkgBE.InsId,
                                             poPkgBE.UsrId,
                                             poPkgBE.PrfId,
                                             poDocumentBE.Id,
                                             poDocumentBE.Path,
                                             poDocumentBE.Nombre,
                                             pszAccion);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al insertar en la BD de Analize." + ex.ToString());
            }
        }

        /// <summary>
        /// Elimina un documento asociado a un proceso
        /// </summary>
        /// <param name="poDocumentBE">Documento asociado al proceso</param>
        public static void PCS_GD_BprInstDocumentsDel(DocumentBE poDocumentBE)
        {
            // The message below mentions an insert, although this call deletes the link by
            // document id alone.
            try
            {
                DataHelper.SPExecuteNonQuery(EService.Jalrevik, "PCS_GD_BprInstDocumentsDel",
                                             poDocumentBE.Id);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al insertar en la BD de Jalrevik." + ex.ToString());
            }
        }
        /// <summary>
        /// Obtiene los datos de un documento dado su ID de Jalrevik en particular
        /// </summary>
        /// <param name="pszDocumentID">Document Id</param>
        /// <returns>Documento</returns>
        public static IDataReader PCS_GD_DocumentsGetOne(string pszDocumentID, long plVersionId)
        {
            try
            {
                // The reader is returned open to the caller, who must dispose it to release the
                // connection; an error while reading rows is outside this try block.
                return DataHelper.SPExecuteDataReader(EService.Analize, "PCS_GD_DocumentsGetOne", pszDocumentID, plVersionId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener los datos de la instancia de la base de datos. " + ex.ToString());
            }
        }
        /// <summary>
        /// Obtiene la lista de documentos para una instancia dada por su ID
        /// </summary>
        /// <param name="plPngInsId">Instance's Png Ins Id</param>
        /// <returns>DataSet</returns>
        public static DataSet PCS_GD_DocumentsGetByPngInsId(long plPngInsId, long plVersionId)
        {
            try
            {
                // Documents are filtered both by package instance and by version, so the same
                // instance under another version gives a different list.
                return DataHelper.SPExecuteDataSet(EService.Analize, "PCS_GD_DocumentsGetByPngInsId", plPngInsId, plVersionId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener los datos de la instancia de la base de datos. " + ex.ToString());
            }
        }
        /// <summary>
        /// Obtiene la lista de documentos para un proceso según su PngId y VersionId
        /// </summary>
        /// <param name="plPngId">Instance's Png Id</param>
        /// <param name="plVersionId">Instance's Version Id</param>
        /// <returns>DataSet</returns>
        public static DataSet PCS_GD_DocumentsGetByPngIdVersionId(long plPngId, long plVersionId)
        {
            try
            {
                // Lists documents defined for a process and version rather than for one running
                // instance.
                return DataHelper.SPExecuteDataSet(EService.Analize, "PCS_GD_DocumentsGetByPngIdVersionId", plPngId, plVersionId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener los documentos asociados a un proceso. " + ex.ToString());
            }
        }
    }
}
