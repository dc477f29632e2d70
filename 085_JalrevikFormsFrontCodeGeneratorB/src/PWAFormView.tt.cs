namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    using System.Linq;    
    using System.Collections.Generic;
    using System.Diagnostics;
    using System;
    using Jalrevik.Forms.BackEnd.BC;
    using Jalrevik.Forms.BackEnd.BE;
    using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
    using Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones;
    using Jalrevik.Forms.FrontCodeGenerator.BC.Templates;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class PWAFormView : PWAFormViewBase
    {
        public WebFormModel model;
        
        public PWAFormView(WebFormModel pModel)
        {
            this.model = pModel;
        }
        
        public virtual string TransformText()
        {
            this.Write("@*------------------------------------------------------------------------------\r\n<" +
                    "auto-generated>\r\n    Este codigo fue generado por Jalrevik Forms\r\n\r\n    Cambios" +
                    " en este archivo pueden ocasionar un comportamiento incorrecto.\r\n</auto-generate" +
                    "d>\r\n------------------------------------------------------------------------------" +
                    "*@\r\n\r\n@section script {\r\n    ");
            
            this.ProcessFormScript(model.FrmEx.Controles, model);
            
            this.Write("}\r\n\r\n<div class=\"animated fadeIn form-container\">\r\n");

            foreach (var s in model.Entities)
            {
                foreach (var att in s.Fields)
                {
                    if (att.EsClavePrimaria.HasValue)
                    {
                        if (att.EsClavePrimaria.Value)
                        {
                            if (att.IdAtributoRelacionado.HasValue)
                            {
                                AtributoBE entityRelated = model.RdAttributes.FirstOrDefault(a => a.IdAtributo == att.IdAtributoRelacionado);
                                if (entityRelated != null)
                                {
                                    bool existControl = false;
                                    foreach (var ctrl in model.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == entityRelated.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\t<input type=\"hidden\" id=\"hdnJalrevikAttributes_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write("\">\r\n");
                                    }

                                    existControl = false;
                                    foreach (var ctrl in model.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == att.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\t<input type=\"hidden\" id=\"hdn");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write("_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write("\">\r\n");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            this.Write("    ");
            this.ProcessControls(model);
            this.Write("    <div class=\"text-center mt-4\">\r\n" +
                    "        <button id=\"btnAceptar\" class=\"btn btn-primary btn-md\" type=\"button\">\r\n" +
                    "            <i class=\"fa fa-check mr-1\"></i>\r\n" +
                    "            @Resources.Resource.FormButtonAccept\r\n" +
                    "        </button>\r\n" +
                    "        <button id=\"btnCancelar\" class=\"btn btn-outline-primary btn-md\" type=\"button\">\r\n" +
                    "            <i class=\"fa fa-times mr-1\"></i>\r\n" +
                    "            @Resources.Resource.FormButtonCancel\r\n" +
                    "        </button>\r\n" +
                    "    </div>\r\n" +
                    "</div>\r\n\r\n\r\n");
            this.Write(" \r\n");
            return this.GenerationEnvironment.ToString();
        }

        // HelperMethods 
        private string GetModelEntity(OrigenDeDatos pOrigenDeDatos)
        {
            if (!pOrigenDeDatos.IdOrigenDatos.HasValue)
                return "JalrevikAttributes";
            else
                return pOrigenDeDatos.OrigenDatos;
        }
	
        private void ProcessFormScript(List<ControlEx> lstControls, WebFormModel pModel)
        {
            this.Write("<script>\r\n" +
                    "    // intenta obtener el trxid si es que existe (en caso offline no existirá), luego lo elimina para que no pueda ser reutilizado\r\n" +
                    "    var jsonInstanceData = sessionStorage.getItem(CONST_InstanceData);\r\n" +
                    "    if (jsonInstanceData == null) {\r\n" +
                    "        console.log(\"jsonInstanceData is NULL\");\r\n" +
                    "        window.location.replace('Activities');\r\n" +
                    "    }\r\n\r\n" +
                    "    // parse el json con datos de la actividad a objeto\r\n" +
                    "    var instanceData = JSON.parse(jsonInstanceData);\r\n" +
                    "    if (instanceData == null) {\r\n" +
                    "        console.log(\"instanceData is NULL\");\r\n" +
                    "        window.location.replace('Activities');\r\n" +
                    "    }\r\n\r\n" +
                    "    // controls\r\n");

            foreach (var s in pModel.Entities)
            {
                foreach (var att in s.Fields)
                {
                    if (att.EsClavePrimaria.HasValue)
                    {
                        if (att.EsClavePrimaria.Value)
                        {
                            if (att.IdAtributoRelacionado.HasValue)
                            {
                                AtributoBE entityRelated = pModel.RdAttributes.FirstOrDefault(a => a.IdAtributo == att.IdAtributoRelacionado);
                                if (entityRelated != null)
                                {
                                    bool existControl = false;
                                    foreach (var ctrl in pModel.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == entityRelated.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\tvar hdnJalrevikAttributes_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write(" = $('#hdnJalrevikAttributes_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write("');\r\n");
                                    }

                                    existControl = false;
                                    foreach (var ctrl in pModel.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == att.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\tvar hdn");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write("_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write(" = $('#hdn");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write("_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write("');\r\n");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Label)
                || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox)
                || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)
                || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha))
                {
                    this.Write("    var ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                    this.Write(" = $('#");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                    this.Write("');\r\n");
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Busqueda) 
                || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ArchivoAdjunto) 
                || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.CheckBox))
                {
                    this.Write("    var hdn");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                    this.Write(" = $('#hdn");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                    this.Write("');\r\n");
                }
            }

            this.Write("\r\n    $(document).ready(function () {\r\n" +
                    "        // carga controles asincronicamente, por ejemplo un combo (cualquier llamada que no dependa de un trxid)\r\n\r\n");

            // find only combo control
            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                {
                    Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo pControl = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)control.Source;
                    if(pControl.ConfiguracionLista != null && (pControl.ConfiguracionLista.ListaDinamica != null
                    ? pControl.ConfiguracionLista.ListaDinamica.ParentComboKey == System.Guid.Empty : pControl.ConfiguracionLista.ListaFija != null))
                    {
                        this.Write("        get");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("Async();\r\n");
                    }
                }
                // fecha actual
                else if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha))
                {
                    Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha pControl = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha)control.Source;
                    if (!string.IsNullOrWhiteSpace(pControl.DefaultValue) && pControl.DefaultValue.Trim().ToUpper() == "HOY")
                    {
                        this.Write("        // set today\r\n        document.getElementById('");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("').valueAsDate = new Date();\r\n");
                    }
                }
            }

            this.Write("    \r\n\r\n" +
                    "        // verifica antes que nada si existe un trxid\r\n" +
                    "        if (instanceData.TrxId != null) {\r\n" +
                    "            // show waiting\r\n" +
                    "            waitingDialog.show('@Resources.Resource.WaitingMessage', {\r\n" +
                    "                onShow: function (dialog) {\r\n" +
                    "                    // get form definition\r\n" +
                    "                    getFormAsync(instanceData.TrxId);\r\n" +
                    "                }\r\n" +
                    "            });\r\n" +
                    "        } else {\r\n" +
                    "            // en caso de no existir un trxid se asume que se debe a que no se pudo obtener conexion en el paso previo que retorna un trxid valido cuando si existe conexion\r\n" +
                    "            showWarningNotNetwork();\r\n" +
                    "        }\r\n\r\n");

            // eventos
            var visibilityControls = new List<Guid>();
            foreach(var control in lstControls)
            {
                if(control.Source.VisibilidadCondicionada != null)
                {
                    if(control.Source.VisibilidadCondicionada.keyListaDesplegablePadre != Guid.Empty)
                    {
                        Guid keyControlVisibilityControl = control.Source.VisibilidadCondicionada.keyListaDesplegablePadre;
                        if(!visibilityControls.Contains(keyControlVisibilityControl))
                        {
                            foreach(var c in pModel.FrmEx.Controles)
                            {
                                if(c.Source.Key == keyControlVisibilityControl)
                                {
                                    this.Write("        ");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(c.Id));
                                    this.Write(".change(function() {\r\n            verifyControlsVisibility_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(c.Id));
                                    this.Write("(this.value);\r\n        });\r\n");

                                    visibilityControls.Add(keyControlVisibilityControl);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            this.Write("    });\r\n" +
                    "    \r\n" +
                    "    // Activity Cancel\r\n" +
                    "    $(\"#btnCancelar\").click(function () {\r\n" +
                    "        // no espera respuesta\r\n" +
                    "        postCancelAsync(instanceData.TrxId);\r\n\r\n" +
                    "        // remove session items and redirect (no history back)\r\n" +
                    "        removeSessionItems();\r\n" +
                    "        redirectToPage();\r\n" +
                    "    });\r\n\r\n" +
                    "    // Actvitity End\r\n" +
                    "    $(\"#btnAceptar\").click(function () {\r\n" +
                    "        // validations\r\n");

            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox) || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo) || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha))
                {
                    if (control.Source.Required())
                    {
                        string pCtrlName = string.Empty;
                        if (ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox))
                            pCtrlName = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox)(control.Source)).Descripcion;
                        if (ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                            pCtrlName = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)(control.Source)).Nombre;
                        if (ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha))
                            pCtrlName = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha)(control.Source)).Nombre;

                        this.Write("        if ($.trim(");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".val()) == '') {\r\n" +
                                "            var notificationDefaultOptions = CONST_NotificationDefaultOptions;\r\n" +
                                "            notificationDefaultOptions.preventDuplicates = true;\r\n\r\n" +
                                "            toastr.error('@string.Format(Resources.Resource.alertRequiredField, \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlName));
                        this.Write("\")', '', notificationDefaultOptions);\r\n            ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".focus();\r\n            return;\r\n        }\r\n");
                    }
                }
            }

            this.Write("\r\n        // set request\r\n        var objectToSend = new Object();\r\n");

            foreach (var s in pModel.Entities)
            {
                foreach (var att in s.Fields)
                {
                    if (att.EsClavePrimaria.HasValue)
                    {
                        if (att.EsClavePrimaria.Value)
                        {
                            if (att.IdAtributoRelacionado.HasValue)
                            {
                                AtributoBE entityRelated = pModel.RdAttributes.FirstOrDefault(a => a.IdAtributo == att.IdAtributoRelacionado);
                                if (entityRelated != null)
                                {
                                    bool existControl = false;
                                    foreach (var ctrl in pModel.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == entityRelated.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\t\tsetObjectToSend(objectToSend, 'JalrevikAttributes', '");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write("', hdnJalrevikAttributes_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write(".val());\r\n");
                                    }

                                    existControl = false;
                                    foreach (var ctrl in pModel.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == att.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\t\tsetObjectToSend(objectToSend, '");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write("', '");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write("', hdn");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write("_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write(".val());\r\n");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                OrigenDeDatos pOrigenDatos = null;
                bool hiddenControls = false;
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox)control.Source).OrigenDatos;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)control.Source).OrigenDatos;            
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha)control.Source).OrigenDatos;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Busqueda))
                {
                    hiddenControls = true;
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Busqueda)control.Source).OrigenDatos;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ArchivoAdjunto))
                {
                    hiddenControls = true;
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.ArchivoAdjunto)control.Source).OrigenDatos;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.CheckBox))
                {
                    hiddenControls = true;
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.CheckBox)control.Source).OrigenDatos;
                }

                if(pOrigenDatos != null)
                {
                    if(!hiddenControls)
                    {
                        this.Write("\t\tsetObjectToSend(objectToSend, '");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                        this.Write("', '");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                        this.Write("', ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".val());\r\n");
                    }
                    else
                    {
                        this.Write("\t\tsetObjectToSend(objectToSend, '");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                        this.Write("', '");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                        this.Write("', hdn");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".val());\r\n");
                    }
                }
            }

            if (!pModel.FrmDef.EvitaHacerActivityEnd)
            {
                this.Write("        objectToSend.ExecuteActivityEnd = true;\r\n");
            }
            else
            {
                this.Write("        objectToSend.ExecuteActivityEnd = false;\r\n");
            }

            this.Write("        objectToSend.Origin = '");
            this.Write(this.ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            this.Write("';\r\n" +
                    "        objectToSend.TrxId = instanceData.TrxId;\r\n" +
                    "        objectToSend.PngId = instanceData.PngId;\r\n" +
                    "        objectToSend.VersionId = instanceData.VersionId;\r\n" +
                    "        objectToSend.SubProId = instanceData.SubProId;\r\n" +
                    "        objectToSend.ActId = instanceData.ActId;\r\n" +
                    "        objectToSend.FunctionId = instanceData.FunctionId;\r\n" +
                    "        objectToSend.OrgId = instanceData.OrgId;\r\n" +
                    "        objectToSend.UoId = instanceData.UoId;\r\n" +
                    "        objectToSend.ProfId = instanceData.ProfId;\r\n\r\n" +
                    "        // show waiting\r\n" +
                    "        waitingDialog.show('@Resources.Resource.WaitingMessage', {\r\n" +
                    "            onShow: function (dialog) {\r\n" +
                    "                var jsonToSend = JSON.stringify(objectToSend);\r\n\r\n" +
                    "                // llama al servicio\r\n" +
                    "                postForm(jsonToSend);\r\n" +
                    "            }\r\n" +
                    "        });\r\n\r\n" +
                    "        // remove session items\r\n" +
                    "        removeSessionItems();\r\n" +
                    "    });\r\n\r\n" +
                    "    function guid() {\r\n" +
                    "        function s4() {\r\n" +
                    "            return Math.floor((1 + Math.random()) * 0x10000)\r\n" +
                    "                .toString(16)\r\n" +
                    "                .substring(1);\r\n" +
                    "        }\r\n" +
                    "        return s4() + s4() + '-' + s4() + '-' + s4() + '-' + s4() + '-' + s4() + s4() + s4();\r\n" +
                    "    }\r\n\r\n" +
                    "    // set the object to send to the api\r\n" +
                    "    function setObjectToSend(objectToSend, entityName, propertyName, propertyValue) {\r\n" +
                    "        if (objectToSend == null || objectToSend == undefined)\r\n" +
                    "            objectToSend = new Object();\r\n\r\n" +
                    "        if (objectToSend[entityName] == undefined)\r\n" +
                    "            objectToSend[entityName] = new Object();\r\n\r\n" +
                    "        objectToSend[entityName][propertyName] = propertyValue;\r\n" +
                    "    }\r\n" +
                    "    \r\n" +
                    "    // muestra un mensaje indicando que no existe conexion (modo offline)\r\n" +
                    "    function showWarningNotNetwork() {\r\n" +
                    "        toastr.warning(CONST_AlertWarningNotNetworkForm, '', CONST_NotificationDefaultOptions);\r\n" +
                    "    }\r\n\r\n" +
                    "    // elimina items de sesion\r\n" +
                    "    function removeSessionItems() {\r\n" +
                    "        var jsonInstanceData = sessionStorage.getItem(CONST_InstanceData);\r\n" +
                    "        if (jsonInstanceData != null) {\r\n" +
                    "            sessionStorage.removeItem(CONST_InstanceData);\r\n" +
                    "        }\r\n" +
                    "    }\r\n\r\n" +
                    "    // redirecciona\r\n" +
                    "    function redirectToPage() {\r\n" +
                    "        if (instanceData.InsId == 0)\r\n" +
                    "            window.location.replace('Activities');\r\n" +
                    "        else\r\n" +
                    "            window.location.replace('Inbox');\r\n" +
                    "    }\r\n" +
                    "    \r\n");

            // find only combo control
            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                {
                    Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo pControl = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)control.Source;
                    if(pControl.ConfiguracionLista != null && pControl.ConfiguracionLista.ListaDinamica != null 
                    && pControl.ConfiguracionLista.ListaDinamica.ParentComboKey != Guid.Empty)
                    {
                        foreach(var c in lstControls)
                        {
                            if(c.Source.Key == pControl.ConfiguracionLista.ListaDinamica.ParentComboKey)
                            {
                                // control padre
                                this.Write("    // control padre\r\n    ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(c.Id));
                                this.Write(".change(function () {\r\n" +
                                        "        var selectChange = this;\r\n\r\n" +
                                        "        // llama al servicio\r\n" +
                                        "        get");
                                this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                                this.Write("Async(selectChange);\r\n    });        \r\n");
                            }
                        }
                    }
                }
            }

            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                {
                    this.ProcessVisibilidadCondicionadaFunctionDefinition((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)control.Source, control.Id, pModel);
                }
            }

            this.Write("    \r\n" +
                    "    /* Api Calls */\r\n" +
                    "    function getFormAsync(trxId) {\r\n" +
                    "        $.ajax({\r\n" +
                    "            url: CONST_ApiUrl + '/");
            this.Write(this.ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            this.Write("/Get?trxId=' + trxId,\r\n" +
                    "            type: 'GET',\r\n" +
                    "            beforeSend: function (xhr) {\r\n" +
                    "                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());\r\n" +
                    "            },\r\n" +
                    "            success: function (data) {\r\n" +
                    "                // hide waiting\r\n" +
                    "                waitingDialog.hide();\r\n\r\n" +
                    "                // render response\r\n" +
                    "                if (data != null) {\r\n");

            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                OrigenDeDatos pOrigenDatos = null;
                bool isDatePickerControl = false;
                bool hiddenControls = false;
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox)control.Source).OrigenDatos;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)control.Source).OrigenDatos;            
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha)control.Source).OrigenDatos;
                    isDatePickerControl = true;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Busqueda))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Busqueda)control.Source).OrigenDatos;
                    hiddenControls = true;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ArchivoAdjunto))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.ArchivoAdjunto)control.Source).OrigenDatos;
                    hiddenControls = true;
                }
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.CheckBox))
                {
                    pOrigenDatos = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.CheckBox)control.Source).OrigenDatos;
                    hiddenControls = true;
                }

                if(pOrigenDatos != null)
                {
                    if(!isDatePickerControl)
                    {
                        if(!hiddenControls)
                        {
                            this.Write("                    if (data.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                            this.Write(" != null && data.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                            this.Write(".");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                            this.Write(" != null) {\r\n                        ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                            this.Write(".val(data.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                            this.Write(".");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                            this.Write(");\r\n                        ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                            this.Write(".change();\r\n                    }\r\n");
                        }
                        else
                        {
                            this.Write("                    if (data.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                            this.Write(" != null && data.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                            this.Write(".");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                            this.Write(" != null) {\r\n                        hdn");
                            this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                            this.Write(".val(data.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                            this.Write(".");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                            this.Write(");\r\n                    }\r\n");
                        }
                    }
                    else
                    {
                        // changes date format to yyyy-MM-dd
                        this.Write("                    if (data.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                        this.Write(" != null && data.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                        this.Write(".");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                        this.Write(" != null) {\r\n                        if (data.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                        this.Write(".");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                        this.Write(") {\r\n\t\t\t\t\t\t\tvar oDate = new Date(data.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                        this.Write(".");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                        this.Write(");\r\n\t\t\t\t\t\t\tif (isValidDate(oDate) == false) \r\n                                oDate = toDate(data.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelEntity(pOrigenDatos)));
                        this.Write(".");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pOrigenDatos.AtributoCampo));
                        this.Write(", \"DD/MM/YYYY\");\r\n" +
                                "                            if (isValidDate(oDate) == true) { \r\n" +
                                "                                if (oDate.getFullYear() != 1) {\r\n" +
                                "                                    ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".val(new Date(oDate.getTime() - oDate.getTimezoneOffset() * 60000).toISOString().substr(0, 10));\r\n                                    ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".change();\r\n" +
                                "                                }\r\n" +
                                "                            }\r\n" +
                                "\t\t\t\t\t\t}\r\n" +
                                "                    }\r\n");
                    }
                }
            }

            this.Write("    \r\n              \r\n");

            foreach (var s in pModel.Entities)
            {
                foreach (var att in s.Fields)
                {
                    if (att.EsClavePrimaria.HasValue)
                    {
                        if (att.EsClavePrimaria.Value)
                        {
                            if (att.IdAtributoRelacionado.HasValue)
                            {
                                AtributoBE entityRelated = pModel.RdAttributes.FirstOrDefault(a => a.IdAtributo == att.IdAtributoRelacionado);
                                if (entityRelated != null)
                                {
                                    bool existControl = false;
                                    foreach (var ctrl in pModel.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == entityRelated.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\t\t\t\t\tif (data.JalrevikAttributes != null && data.JalrevikAttributes.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write(" != null) {\r\n                        hdnJalrevikAttributes_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write(".val(data.JalrevikAttributes.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entityRelated.Nombre));
                                        this.Write(");\r\n                    }\r\n");
                                    }

                                    existControl = false;
                                    foreach (var ctrl in pModel.FrmEx.Controles)
                                    {
                                        if(ctrl.Source.OrigenDatos != null 
                                        && ctrl.Source.GetType() != typeof (ComboMultiSelect)
                                        && ctrl.Source.OrigenDatos.IdAtributoCampo == att.IdAtributo)
                                        {
                                            existControl = true;
                                            break;
                                        }
                                    }

                                    if (!existControl) 
                                    {
                                        this.Write("\t\t\t\t\tif (data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write(" != null && data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write(".");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write(" != null) {\r\n                        hdn");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write("_");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write(".val(data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(s.PropertyName));
                                        this.Write(".");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                        this.Write(");\r\n                    }\r\n");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            this.Write("\t\t\t\t}\r\n" +
                    "            },\r\n" +
                    "            error: function (jqXHR, textStatus, errorThrown) {\r\n" +
                    "                switch (jqXHR.status) {\r\n" +
                    "                    case 0:\r\n" +
                    "                        // hide waiting\r\n" +
                    "                        waitingDialog.hide();\r\n\r\n" +
                    "                        // se trata de un error de conexion (modo offline)\r\n" +
                    "                        showWarningNotNetwork();\r\n\r\n" +
                    "                        break;\r\n" +
                    "                    case 401:\r\n" +
                    "                        // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api\r\n" +
                    "                        loginAsync(null).then(function (statusCode) {\r\n" +
                    "\t\t\t\t\t\t\tif(statusCode == 200){\r\n" +
                    "\t\t\t\t\t\t\t\tgetFormAsync(trxId);\r\n" +
                    "\t\t\t\t\t\t\t}\r\n" +
                    "\t\t\t\t\t\t\telse{\r\n" +
                    "\t\t\t\t\t\t\t\t// hide waiting\r\n" +
                    "\t\t\t\t\t\t\t\twaitingDialog.hide();\r\n\r\n" +
                    "\t\t\t\t\t\t\t\t// abort and show error\r\n" +
                    "\t\t\t\t\t\t\t\tsessionStorage.setItem(CONST_ShowError, 'true');\r\n" +
                    "\t\t\t\t\t\t\t\tredirectToPage();\r\n" +
                    "\t\t\t\t\t\t\t}\t\t\r\n" +
                    "                        });\r\n\r\n" +
                    "                        break;\r\n" +
                    "                    case 404:\r\n" +
                    "                        // hide waiting\r\n" +
                    "                        waitingDialog.hide();\r\n\r\n" +
                    "                        // 404 => significa que no encontro nada en la red ni en cache por lo cual se debe cancelar la operación. Para ello se redirecciona al home y se le informa al usuario\r\n" +
                    "                        sessionStorage.setItem(CONST_ShowRequiredNetworkFirstTime, 'true');\r\n" +
                    "                        redirectToPage();\r\n\r\n" +
                    "                        break;\r\n" +
                    "                    default:\r\n" +
                    "                        // hide waiting\r\n" +
                    "                        waitingDialog.hide();\r\n\r\n" +
                    "                        // abort and show error\r\n" +
                    "                        sessionStorage.setItem(CONST_ShowError, 'true');\r\n" +
                    "                        redirectToPage();\r\n\r\n" +
                    "                        break;\r\n" +
                    "                }\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "    }\r\n\r\n" +
                    "    function postCancelAsync(trxId) {\r\n" +
                    "        $.ajax({\r\n");

            if (!pModel.FrmDef.EvitaHacerActivityEnd)
            {
                this.Write("            url: CONST_ApiUrl + '/");
                this.Write(this.ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
                this.Write("/Cancel',\r\n            data: \"'\" + trxId + \"'\",\r\n");
            }
            else
            {
                this.Write("            url: CONST_ApiUrl + '/TorvaTra/PackageDelOne',\r\n" +
                        "            data: \"{ \\\"trxId\\\": \\\"\" + trxId + \"\\\" }\",\r\n");
            }

            this.Write("            type: 'POST',\r\n" +
                    "            contentType: \"application/json\",\r\n" +
                    "            beforeSend: function (xhr) {\r\n" +
                    "                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());\r\n" +
                    "            },\r\n" +
                    "            error: function (jqXHR, textStatus, errorThrown) {\r\n" +
                    "                switch (jqXHR.status) {\r\n" +
                    "                    case 401:\r\n" +
                    "                        // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api\r\n" +
                    "                        loginAsync(null).then(function (statusCode) {\r\n" +
                    "\t\t\t\t\t\t\tif(statusCode == 200){\r\n" +
                    "\t\t\t\t\t\t\t\tpostCancelAsync(trxId);\r\n" +
                    "\t\t\t\t\t\t\t}\r\n" +
                    "                        });\r\n\r\n" +
                    "                        break;\r\n" +
                    "                }\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "    }\r\n\r\n" +
                    "    function postForm(jsonToSend) {\r\n" +
                    "        // llama al servicio\r\n" +
                    "        postFormAsync(jsonToSend).then(function (statusCode) {\r\n" +
                    "            switch (statusCode) {\r\n" +
                    "                case 200:\r\n" +
                    "                    // graba el estado para informar que la operacion se realizo con exito y redirecciona (sin historial de navegacion)\r\n" +
                    "                    sessionStorage.setItem(CONST_ShowSuccess, 'true');\r\n" +
                    "                    redirectToPage();\r\n\r\n" +
                    "                    break;\r\n" +
                    "                case 0:\r\n" +
                    "                    // hide waiting\r\n" +
                    "                    waitingDialog.hide();\r\n\r\n" +
                    "                    // se trata de un error de conexion (modo offline)\r\n" +
                    "                    localStorage.setItem(CONST_ActivityEndPendingKey + guid(), jsonToSend);\r\n\r\n" +
                    "                    // graba el estado para informar que la operacion estara pendiente hasta proxima conexion y redirecciona (sin historial de navegacion)\r\n" +
                    "                    sessionStorage.setItem(CONST_ShowAlertPendingActivityEnd, 'true');\r\n" +
                    "                    redirectToPage();\r\n\r\n" +
                    "                    break;\r\n" +
                    "                case 401:\r\n" +
                    "                    // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api\r\n" +
                    "                    loginAsync(null).then(function (statusCode) {\r\n" +
                    "\t\t\t\t\t\tif(statusCode == 200){\r\n" +
                    "\t\t\t\t\t\t\tpostForm(jsonToSend);\r\n" +
                    "\t\t\t\t\t\t}\r\n" +
                    "\t\t\t\t\t\telse{\r\n" +
                    "\t\t\t\t\t\t\t// hide waiting\r\n" +
                    "\t\t\t\t\t\t\twaitingDialog.hide();\r\n\r\n" +
                    "\t\t\t\t\t\t\t// show error\r\n" +
                    "\t\t\t\t\t\t\ttoastr.error(CONST_AlertErrorBody, '', CONST_NotificationDefaultOptions);\r\n" +
                    "\t\t\t\t\t\t}\r\n" +
                    "                    });\r\n\r\n" +
                    "                    break;\r\n" +
                    "                default:\r\n" +
                    "                    // hide waiting\r\n" +
                    "                    waitingDialog.hide();\r\n\r\n" +
                    "                    // show error\r\n" +
                    "                    toastr.error(CONST_AlertErrorBody, '', CONST_NotificationDefaultOptions);\r\n" +
                    "                    break;\r\n" +
                    "            }\r\n" +
                    "        });\r\n" +
                    "    }\r\n\r\n");

            // find only combo control
            foreach(var control in lstControls)
            {
                System.Type ctrlType = control.Source.GetType();
                if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                {
                    Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo pControl = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)control.Source;
			
                    if(pControl.ConfiguracionLista != null && pControl.ConfiguracionLista.ListaDinamica != null
                    && pControl.ConfiguracionLista.ListaDinamica.ParentComboKey != Guid.Empty)
                    {
                        // fill combo
                        this.Write("\r\n    // fill combo\r\n    function get");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("Async(selectChange) {\r\n        ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".empty();\r\n        \r\n        $.ajax({\r\n            url: CONST_ApiUrl + '/");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.Tabla));
                        this.Write("/GetByParam?filtro=");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoFiltro));
                        this.Write(":' + selectChange.value,\r\n" +
                                "            type: 'GET',\r\n" +
                                "            beforeSend: function (xhr) {\r\n" +
                                "                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());\r\n" +
                                "            },\r\n" +
                                "            success: function (data) {\r\n" +
                                "                // render\r\n" +
                                "                if (data != null && data.length > 0) {\r\n");

                        if(pControl.Ordenamiento == TipoOrdenamiento.Ascendente)
                        {
                            this.Write("                    data.sort(compareValues('");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoMostrar));
                            this.Write("', 'asc'));\r\n\r\n");
                        }
                        else if(pControl.Ordenamiento == TipoOrdenamiento.Descendente)
                        {
                            this.Write("                    data.sort(compareValues('");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoMostrar));
                            this.Write("', 'desc'));\r\n\r\n");
                        }

                        this.Write("                    $.each(data, function (index, element) {\r\n                        ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".append($(\"<option></option>\").attr(\"value\", element.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoValor));
                        this.Write(").text(element.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoMostrar));
                        this.Write("));\r\n                    });\r\n                }\r\n\r\n                ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".trigger(\"change\"); //update children combos\r\n" +
                                "            },\r\n" +
                                "            error: function (jqXHR, textStatus, errorThrown) {\r\n" +
                                "                switch (jqXHR.status) {\r\n" +
                                "                    case 401:\r\n" +
                                "                        // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api\r\n" +
                                "                        loginAsync(null).then(function (statusCode) {\r\n" +
                                "\t\t\t\t\t\t\tif(statusCode == 200){\r\n" +
                                "\t\t\t\t\t\t\t\tget");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("Async(selectChange);\r\n" +
                                "\t\t\t\t\t\t\t}\r\n" +
                                "\t\t\t\t\t\t\telse{\r\n" +
                                "\t\t\t\t\t\t\t\t// show error\r\n" +
                                "\t\t\t\t\t\t\t\ttoastr.error('@string.Format(Resources.Resource.alertErrorField, \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.Nombre));
                        this.Write("\")', '', CONST_NotificationDefaultOptions);\r\n" +
                                "\t\t\t\t\t\t\t}\r\n" +
                                "                        });\r\n\r\n" +
                                "                        break;\r\n" +
                                "                    case 404:\r\n" +
                                "                        // no se han obtenido datos desde red ni cache\r\n" +
                                "                        break;\r\n" +
                                "                    default:\r\n" +
                                "                        // show error\r\n" +
                                "                        toastr.error('@string.Format(Resources.Resource.alertErrorField, \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.Nombre));
                        this.Write("\")', '', CONST_NotificationDefaultOptions);\r\n\r\n" +
                                "                        break;\r\n" +
                                "                }\r\n" +
                                "            }\r\n" +
                                "        });\r\n" +
                                "    }\r\n");
                    }
                    else if(pControl.ConfiguracionLista != null && pControl.ConfiguracionLista.ListaDinamica != null 
                    && pControl.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty)
                    {
                        // fill combo
                        this.Write("\r\n    // fill combo\r\n    function get");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("Async() {\r\n        ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".empty();\r\n        \r\n        $.ajax({\r\n            url: CONST_ApiUrl + '/");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.Tabla));
                        this.Write("/GetAll',\r\n" +
                                "            type: 'GET',\r\n" +
                                "            beforeSend: function (xhr) {\r\n" +
                                "                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());\r\n" +
                                "            },\r\n" +
                                "            success: function (data) {\r\n" +
                                "                // render\r\n" +
                                "                if (data != null && data.length > 0) {\r\n");

                        if(pControl.Ordenamiento == TipoOrdenamiento.Ascendente)
                        {
                            this.Write("                    data.sort(compareValues('");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoMostrar));
                            this.Write("', 'asc'));\r\n\r\n");
                        }
                        else if(pControl.Ordenamiento == TipoOrdenamiento.Descendente)
                        {
                            this.Write("                    data.sort(compareValues('");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoMostrar));
                            this.Write("', 'desc'));\r\n\r\n");
                        }

                        this.Write("                    $.each(data, function (index, element) {\r\n                        ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".append($(\"<option></option>\").attr(\"value\", element.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoValor));
                        this.Write(").text(element.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.ConfiguracionLista.ListaDinamica.CampoMostrar));
                        this.Write("));\r\n                    });\r\n                }\r\n\r\n                ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".trigger(\"change\"); //update children combos\r\n" +
                                "            },\r\n" +
                                "            error: function (jqXHR, textStatus, errorThrown) {\r\n" +
                                "                switch (jqXHR.status) {\r\n" +
                                "                    case 401:\r\n" +
                                "                        // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api\r\n" +
                                "                        loginAsync(null).then(function (statusCode) {\r\n" +
                                "\t\t\t\t\t\t\tif(statusCode == 200){\r\n" +
                                "\t\t\t\t\t\t\t\tget");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("Async();\r\n" +
                                "\t\t\t\t\t\t\t}\r\n" +
                                "\t\t\t\t\t\t\telse{\r\n" +
                                "\t\t\t\t\t\t\t\t// show error\r\n" +
                                "\t\t\t\t\t\t\t\ttoastr.error('@string.Format(Resources.Resource.alertErrorField, \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.Nombre));
                        this.Write("\")', '', CONST_NotificationDefaultOptions);\r\n" +
                                "\t\t\t\t\t\t\t}\r\n" +
                                "                        });\r\n\r\n" +
                                "                        break;\r\n" +
                                "                    case 404:\r\n" +
                                "                        // no se han obtenido datos desde red ni cache\r\n" +
                                "                        break;\r\n" +
                                "                    default:\r\n" +
                                "                        // show error\r\n" +
                                "                        toastr.error('@string.Format(Resources.Resource.alertErrorField, \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.Nombre));
                        this.Write("\")', '', CONST_NotificationDefaultOptions);\r\n\r\n" +
                                "                        break;\r\n" +
                                "                }\r\n" +
                                "            }\r\n" +
                                "        });\r\n" +
                                "    }\r\n");
                    }
                    else if(pControl.ConfiguracionLista != null && pControl.ConfiguracionLista.ListaFija != null)
                    {
                        // fill combo
                        this.Write("\r\n    // fill combo\r\n    function get");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("Async() {\r\n        ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".empty();\r\n\r\n        $.ajax({\r\n            url: CONST_ApiUrl + '/");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
                        this.Write("/Get");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("',\r\n" +
                                "            type: 'GET',\r\n" +
                                "            beforeSend: function (xhr) {\r\n" +
                                "                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());\r\n" +
                                "            },\r\n" +
                                "            success: function (data) {\r\n" +
                                "                // render\r\n" +
                                "                if (data != null && data.length > 0) {\r\n" +
                                "                    $.each(data, function (index, element) {\r\n" +
                                "                        ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write(".append($(\"<option></option>\").attr(\"value\", element.Key).text(element.Value));\r\n" +
                                "                    });\r\n" +
                                "                }\r\n" +
                                "            },\r\n" +
                                "            error: function (jqXHR, textStatus, errorThrown) {\r\n" +
                                "                switch (jqXHR.status) {\r\n" +
                                "                    case 401:\r\n" +
                                "                        // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api\r\n" +
                                "\t\t\t\t\t\tloginAsync(null).then(function (statusCode) {\r\n" +
                                "\t\t\t\t\t\t\tif(statusCode == 200){\r\n" +
                                "\t\t\t\t\t\t\t\tget");
                        this.Write(this.ToStringHelper.ToStringWithCulture(control.Id));
                        this.Write("Async();\r\n" +
                                "\t\t\t\t\t\t\t}\r\n" +
                                "\t\t\t\t\t\t\telse{\r\n" +
                                "\t\t\t\t\t\t\t\t// show error\r\n" +
                                "\t\t\t\t\t\t\t\ttoastr.error('@string.Format(Resources.Resource.alertErrorField, \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.Nombre));
                        this.Write("\")', '', CONST_NotificationDefaultOptions);\r\n" +
                                "\t\t\t\t\t\t\t}\r\n" +
                                "                        });\r\n\r\n" +
                                "                        break;\r\n" +
                                "                    case 404:\r\n" +
                                "                        // no se han obtenido datos desde red ni cache\r\n" +
                                "                        break;\r\n" +
                                "                    default:\r\n" +
                                "                        // show error\r\n" +
                                "                        toastr.error('@string.Format(Resources.Resource.alertErrorField, \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pControl.Nombre));
                        this.Write("\")', '', CONST_NotificationDefaultOptions);\r\n\r\n" +
                                "                        break;\r\n" +
                                "                }\r\n" +
                                "            }\r\n" +
                                "        });\r\n" +
                                "    }\r\n");
                    }
                }
            }

            this.Write("</script>\r\n");
        }

        private void ProcessControls(WebFormModel pModel)
        {
            bool isfirst = true;
            foreach(var s in pModel.FrmEx.Secciones)
            {
                var classstr = string.Empty;
                if (!isfirst)
                    classstr = @"class=""section-margin fa-color""";
                else
                    classstr = @"class=""fa-color""";

                this.Write("    <h5 ");
                this.Write(this.ToStringHelper.ToStringWithCulture(classstr));
                this.Write(">");
                this.Write(this.ToStringHelper.ToStringWithCulture(s.Nombre));
                this.Write("</h5>\r\n");

                foreach(var c in s.Columnas)
                {
                    foreach(ControlEx control in c.Controles)
                    {
                        System.Type ctrlType = control.Source.GetType();
                        if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Label))
                            this.ProcessLabel((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Label)control.Source, control.Id);
                         if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox))
                            this.ProcessTextBox((Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox)control.Source, control);
                         if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                            this.ProcessCombo((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)control.Source, control);
                         if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha))
                            this.ProcessSelectorFecha((Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha)control.Source, control);
                         if(ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Busqueda) || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ArchivoAdjunto) || ctrlType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.CheckBox))
                            this.ProcessHidden(control);
                    }
                }
                isfirst = false;
            }       
        }
	
        private void ProcessHidden(ControlEx pCtrl)
        {
            this.Write("\t<input type=\"hidden\" id=\"hdn");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n");
        }
	
        private void ProcessLabel(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Label lbl, string pId)
        {
            this.Write("    <h6 data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(lbl.Descripcion));
            this.Write("</h6>\r\n");
        }
	
        private void ProcessTextBox(Jalrevik.Forms.BackEnd.BE.FormDefinicion.TextBox tbx, ControlEx pCtrl)
        {
            if (tbx.MultiLinea)
            {
                this.Write("    <div class=\"md-form\" data-group-key=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\">\r\n        <textarea type=\"text\" id=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\" class=\"form-control md-textarea\" rows=\"3\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture((tbx.MaxLength > 0 ? ("maxlength=\"" + tbx.MaxLength.ToString() + "\"") : string.Empty)));
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture((tbx.SoloLectura ? "disabled tabindex=\"-1\"" : string.Empty)));
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                this.Write("></textarea>\r\n        <label for=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture((tbx.SoloLectura ? "class=\"disabled\"" : string.Empty)));
                this.Write(">");
                this.Write(this.ToStringHelper.ToStringWithCulture(tbx.Descripcion));
                this.Write("</label>\r\n    </div>\r\n\t\t\t\t \r\n");
            }
            else
            {
                this.Write("    <div class=\"md-form\" data-group-key=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\">\r\n        <input type=\"text\" id=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\" class=\"form-control\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture((tbx.MaxLength > 0 ? ("maxlength=\"" + tbx.MaxLength.ToString() + "\"") : string.Empty)));
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture((tbx.SoloLectura ? "disabled tabindex=\"-1\"" : string.Empty)));
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                this.Write(">\r\n        <label for=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture((tbx.SoloLectura ? "class=\"disabled\"" : string.Empty)));
                this.Write(">");
                this.Write(this.ToStringHelper.ToStringWithCulture(tbx.Descripcion));
                this.Write("</label>\r\n    </div>                          \r\n");
            }
        }

        private void ProcessCombo(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo cmb, ControlEx pCtrl)
        {
            this.Write("    <label class=\"select-label ");
            this.Write(this.ToStringHelper.ToStringWithCulture((cmb.SoloLectura ? "disabled" : string.Empty)));
            this.Write("\" for=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Control)cmb).Nombre));
            this.Write("</label>\r\n    <div class=\"md-form select-div\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n        <select id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" class=\"browser-default custom-select\" ");
            this.Write(this.ToStringHelper.ToStringWithCulture((cmb.SoloLectura ? "disabled" : string.Empty)));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
            this.Write("></select>\r\n    </div>\r\n");
        }
	
        private void ProcessSelectorFecha(Jalrevik.Forms.BackEnd.BE.FormDefinicion.SelectorFecha dt, ControlEx pCtrl)
        {
            this.Write("    <div class=\"md-form\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n        <input type=\"date\" id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" class=\"form-control datepicker\" ");
            this.Write(this.ToStringHelper.ToStringWithCulture((dt.SoloLectura ? "disabled" : string.Empty)));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
            this.Write(">\r\n        <label for=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" class=\"active ");
            this.Write(this.ToStringHelper.ToStringWithCulture((dt.SoloLectura ? "disabled" : string.Empty)));
            this.Write("\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Control)dt).Nombre));
            this.Write("</label>\r\n    </div>\t\r\n");
        }

        private string GetValidationAttributes(ControlEx pCtrl)
        {
            string sValidation = string.Empty;
            if(pCtrl.Source.ValidacionControl != null)
            {
                Type ctrlValidacionType = pCtrl.Source.ValidacionControl.GetType();
                if(ctrlValidacionType == typeof(ValidacionComparacion))
                {
                    sValidation = string.Format("comparetype=\"{0}\" compareoperator=\"{1}\" comparevalue={2}", pCtrl.Validacion.comparetype, pCtrl.Validacion.compareoperator, pCtrl.Validacion.comparevalueSource);
                }
                else if(ctrlValidacionType == typeof(ValidacionRango))
                {
                    sValidation = string.Format("comparetype=\"{0}\" minvalue={1} maxvalue={2}", pCtrl.Validacion.comparetype, pCtrl.Validacion.minvalueSource, pCtrl.Validacion.maxvalueSource);
                }
            }
            return sValidation;
        }
	
        private void ProcessVisibilidadCondicionadaFunctionDefinition(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo pCombo, string pId, WebFormModel pModel)
        {
            bool firstcombo = true;
            foreach (var ct in pModel.FrmEx.Controles)
            {
                if (ct.Source.VisibilidadCondicionada != null && ct.Source.VisibilidadCondicionada.keyListaDesplegablePadre == pCombo.Key)
                {
                    // first
                    if (firstcombo)
                    {
                        this.Write("\r\n    function verifyControlsVisibility_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write("(pValue) {\r\n        var bShow;\r\n        var sValues = \"\";\r\n");
                        firstcombo = false;
                    }

                    this.Write("        // ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Id));
                    this.Write("\r\n        bShow = false;\r\n        sValues = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Source.VisibilidadCondicionada.ValorVisible));
                    this.Write("\";\r\n" +
                            "        if (sValues) {\r\n" +
                            "            var aValues = sValues.split('|');\r\n" +
                            "            for(var i = 0; i < aValues.length; i++) {\r\n" +
                            "                if (pValue == aValues[i]) {\r\n" +
                            "                    bShow = true;\r\n" +
                            "                    break;\r\n" +
                            "                }\r\n" +
                            "            }\r\n" +
                            "            if (bShow) {\r\n" +
                            "                $(\"div[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Id));
                    this.Write("']\").each(function() {\r\n                    $(this).show();\r\n                });\r\n                $(\"label[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Id));
                    this.Write("']\").each(function() {\r\n                    $(this).show();\r\n                });\r\n                $(\"h6[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Id));
                    this.Write("']\").each(function() {\r\n                    $(this).show();\r\n                });\r\n            } else {\r\n                $(\"div[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Id));
                    this.Write("']\").each(function() {\r\n                    $(this).hide();\r\n                });\r\n                $(\"label[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Id));
                    this.Write("']\").each(function() {\r\n                    $(this).hide();\r\n                });\r\n                $(\"h6[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ct.Id));
                    this.Write("']\").each(function() {\r\n                    $(this).hide();\r\n                });\r\n            }\r\n        }\r\n\r\n");
                }
            } 
		
            if (!firstcombo)
            {
                this.Write("    }\r\n");
            }
        }
    }
}
