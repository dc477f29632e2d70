/*
 * Serves a transaction's attachments through AdjuntosDAC as JSON listings, stored uploads and file
 * downloads.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;
using [NAMESPACE_BE];
using [NAMESPACE_DAC];

namespace [NAMESPACE].Controllers
{
    /// <summary>Uploads and downloads the attachments of a form's transaction (the _Attachments partial).</summary>
    public class _AttachmentsController : _BaseController
    {
        [HttpGet]
        public JsonResult List(string TrxId)
        {
            // Only the id and name are sent, not the content, and AllowGet is required for MVC to
            // return JSON to a GET.
            return Json(AdjuntosDAC.GetByTrxId(TrxId).ConvertAll(a => new { a.IdAdjunto, a.Nombre }), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult Upload(string TrxId, HttpPostedFileBase file)
        {
            // Path.GetFileName keeps only the file name and drops any client path.
            var oAdjunto = new AdjuntosBE { TrxId = TrxId, Nombre = Path.GetFileName(file.FileName) };
            using (var ms = new MemoryStream())
            {
                file.InputStream.CopyTo(ms);
                oAdjunto.Contenido = ms.ToArray();
            }
            oAdjunto.IdAdjunto = AdjuntosDAC.Insert(oAdjunto);
            return Json(new { oAdjunto.IdAdjunto, oAdjunto.Nombre });
        }

        public ActionResult Download(int id)
        {
            AdjuntosBE oAdjunto = AdjuntosDAC.GetById(id);
            if (oAdjunto == null)
                return HttpNotFound();
            // The content type is taken from the stored name's extension, and that name also
            // becomes the download's file name.
            return File(oAdjunto.Contenido, MimeMapping.GetMimeMapping(oAdjunto.Nombre), oAdjunto.Nombre);
        }
    }
}
