/*
 * Turns a form definition into generated source files on disk: a view model, MVC controller, main
 * view and one partial view per section under the web path, a Web API controller under a second
 * path, and, only when the form is marked mobile-compatible, a PWA controller and view under a
 * third path. Each file's text comes from a template object built around a WebFormModel and
 * rendered with TransformText. The preview method renders one template in memory and writes
 * nothing.
 */
using System;
using System.IO;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using Jalrevik.Forms.FrontCodeGenerator.BC.Templates;
using Jalrevik.Forms.BackEnd.BC;

namespace Jalrevik.Forms.FrontCodeGenerator.BC
{
    public static class Engine
    {
        public static void Generar(FormularioDef poFormularioDef, string pszPath, string pszWebAPIPath, string pszPWAPath)
        {
            // The backslash is appended before the WebFormModel is built, so the model receives
            // the adjusted path.
            if (!pszPath.EndsWith("\\"))
            {
                pszPath = pszPath + @"\";
            }

            if (!Directory.Exists(pszPath))
            {
                Directory.CreateDirectory(pszPath);
            }

            WebFormModel lFormModel = new WebFormModel(poFormularioDef, pszPath);

            // The valid file name is computed once, and spaces and hyphens are stripped again at
            // each use, so "Alta Cliente-2" yields folders and files based on "AltaCliente2".
            string lsFileName = DeployBC.MakeValidFileName(lFormModel.FileName);

            //Modelo
            string lszFilePath1 = Path.Combine(pszPath, @"Models", string.Format(@"{0}ViewModel.cs", lsFileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            FileInfo lFileInfo1 = new FileInfo(lszFilePath1);
            // Creates the Models folder and any missing parents, and does nothing if they already
            // exist.
            lFileInfo1.Directory.Create();
            FormModel lFormModel1 = new FormModel(lFormModel);
            // Encoding.Unicode writes UTF-16 little-endian with a byte order mark, and
            // WriteAllText replaces any existing file.
            File.WriteAllText(lszFilePath1, lFormModel1.TransformText(), System.Text.Encoding.Unicode);

            //Controlador
            string lszFilePath2 = Path.Combine(pszPath, @"Controllers", string.Format(@"{0}Controller.cs", lsFileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            FileInfo lFileInfo2 = new FileInfo(lszFilePath2);
            lFileInfo2.Directory.Create();
            FormController lFormModel2 = new FormController(lFormModel);
            File.WriteAllText(lszFilePath2, lFormModel2.TransformText(), System.Text.Encoding.Unicode);

            //Vista
            string lszFilePath3 = Path.Combine(pszPath, @"Views", lsFileName.Replace(" ", string.Empty).Replace("-", string.Empty), @"Index.cshtml");
            FileInfo lFileInfo3 = new FileInfo(lszFilePath3);
            lFileInfo3.Directory.Create();
            FormView lFormView = new FormView(lFormModel);
            File.WriteAllText(lszFilePath3, lFormView.TransformText(), System.Text.Encoding.Unicode);

            // The counter starts at 1 and goes both into the partial file name and into the
            // template, so sections whose cleaned names collide still get distinct files, e.g. the
            // first section "Datos" becomes _Datos1Partial.cshtml.
            int lnOrden = 1;
            //Vistas parciales
            foreach (SeccionEx loSeccionEx in lFormModel.FrmEx.Secciones)
            {
                // Besides spaces and hyphens, the section name loses the characters Windows
                // forbids in file names.
                string lszFilePath4 = Path.Combine(pszPath, @"Views", lsFileName.Replace(" ", string.Empty).Replace("-", string.Empty), string.Format(@"_{0}{1}Partial.cshtml", loSeccionEx.Nombre.Replace(" ", string.Empty).Replace("-", string.Empty).Replace(@"\", string.Empty).Replace("/", string.Empty).Replace(":", string.Empty).Replace("*", string.Empty).Replace("?", string.Empty).Replace(@"""", string.Empty).Replace(@"<", string.Empty).Replace(@">", string.Empty).Replace(@"|", string.Empty), lnOrden));
                FileInfo lFileInfo4 = new FileInfo(lszFilePath4);
                lFileInfo4.Directory.Create();
                FormViewPartial lFormModel4 = new FormViewPartial(lFormModel, loSeccionEx, lnOrden);
                File.WriteAllText(lszFilePath4, lFormModel4.TransformText(), System.Text.Encoding.Unicode);

                lnOrden++;
            }

            //Web API
            string lszWebAPIControllerPath = Path.Combine(pszWebAPIPath, @"Controllers");
            // The Web API path gets no trailing backslash because it is only used through
            // Path.Combine.
            if (!Directory.Exists(lszWebAPIControllerPath))
            {
                Directory.CreateDirectory(lszWebAPIControllerPath);
            }

            // The Controllers folder was created just above, so no FileInfo is needed to create
            // the directory here.
            string lszWebAPIControllerFilePath = Path.Combine(lszWebAPIControllerPath, lsFileName.Replace(" ", string.Empty).Replace("-", string.Empty) + "Controller.cs");
            APIController lWebAPIController = new APIController(lFormModel);
            File.WriteAllText(lszWebAPIControllerFilePath, lWebAPIController.TransformText(), System.Text.Encoding.Unicode);

            //PWA
            if (poFormularioDef.CompatibilidadMobile)
            {
                if (!pszPWAPath.EndsWith("\\"))
                {
                    pszPWAPath = pszPWAPath + @"\";
                }

                if (!Directory.Exists(pszPWAPath))
                {
                    Directory.CreateDirectory(pszPWAPath);
                }

                // A separate model is built with the PWA path instead of reusing the web one, and
                // the PWA file name is derived again from it.
                WebFormModel lPWAFormModel = new WebFormModel(poFormularioDef, pszPWAPath);

                string lsPWAFileName = DeployBC.MakeValidFileName(lPWAFormModel.FileName);

                //Controlador PWA
                string lszPWAFilePath2 = Path.Combine(pszPWAPath, @"Controllers", string.Format(@"{0}Controller.cs", lsPWAFileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
                FileInfo lPWAFileInfo2 = new FileInfo(lszPWAFilePath2);
                lPWAFileInfo2.Directory.Create();
                PWAFormController lPWAFormModel2 = new PWAFormController(lPWAFormModel);
                File.WriteAllText(lszPWAFilePath2, lPWAFormModel2.TransformText(), System.Text.Encoding.Unicode);

                //Vista PWA
                string lszPWAFilePath3 = Path.Combine(pszPWAPath, @"Views", lsPWAFileName.Replace(" ", string.Empty).Replace("-", string.Empty), @"Index.cshtml");
                FileInfo lPWAFileInfo3 = new FileInfo(lszPWAFilePath3);
                lPWAFileInfo3.Directory.Create();
                PWAFormView lPWAFormView = new PWAFormView(lPWAFormModel);
                File.WriteAllText(lszPWAFilePath3, lPWAFormView.TransformText(), System.Text.Encoding.Unicode);
            }
        }

        /// <summary>
        /// Builds the model with an empty path and returns the rendered preview text without
        /// creating any folder or file.
        /// </summary>
        public static string GenerarPreview(FormularioDef poFormularioDef)
        {
            WebFormModel lFormModel = new WebFormModel(poFormularioDef, "");

            PreviewWebFormASPX lFormModelPreview = new PreviewWebFormASPX(lFormModel);

            return lFormModelPreview.TransformText();
        }
    }
}
