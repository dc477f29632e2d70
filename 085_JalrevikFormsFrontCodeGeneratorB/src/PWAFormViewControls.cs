using System;
using System.Linq;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
	public class PWAFormViewControls : PWAFormViewControlsBase
	{
		public virtual string TransformText()
		{
			this.Write(" \r\n");
			return this.GenerationEnvironment.ToString();
		}
		
        #region Metodos Accesorios
        private string GetModelEntity(Jalrevik.Forms.BackEnd.BE.FormDefinicion.OrigenDeDatos pOrigenDeDatos)
        {
            if (pOrigenDeDatos.IdOrigenDatos.HasValue == false)
                return "JalrevikAttributes";
            else
                return pOrigenDeDatos.OrigenDatos;
        }
        #endregion
        #region Metodos Comunes
        private void ProcessFormScript(List<ControlEx> lstControls, WebFormModel pModel)
        {
    
            Write(@"<script>
    // intenta obtener el trxid si es que existe (en caso offline no existirá), luego lo elimina para que no pueda ser reutilizado
    var jsonInstanceData = sessionStorage.getItem(CONST_InstanceData);
    if (jsonInstanceData == null) {
        console.log(""jsonInstanceData is NULL"");
        window.location.replace('Activities');
    }

    // parse el json con datos de la actividad a objeto
    var instanceData = JSON.parse(jsonInstanceData);
    if (instanceData == null) {
        console.log(""instanceData is NULL"");
        window.location.replace('Activities');
    }

    // controls
");

            
            #line 44 "PWAFormViewControls.tt"
 Type t; 
            
            #line default
            #line hidden
              
                foreach (Entity ent in pModel.Entities)
                {
                        foreach (AtributoBE att in ent.Fields)
                        {
                                if (att.EsClavePrimaria.HasValue && att.EsClavePrimaria.Value && att.IdAtributoRelacionado.HasValue)
                                {
                                        AtributoBE attR = pModel.RdAttributes.FirstOrDefault(a => a.IdAtributo == att.IdAtributoRelacionado);
                                        if (attR != null )
                                        {
                                            bool bEnc = false;
                                            foreach (ControlEx c in pModel.FrmEx.Controles)
                                            {
                                            
            
            #line default
            #line hidden
            #line 51 "PWAFormViewControls.tt"
             if (c.Source.OrigenDatos != null && c.Source.GetType() != typeof(ComboMultiSelect))
		              		 {
                                                    if (c.Source.OrigenDatos.IdAtributoCampo == attR.IdAtributo)
                                                    {
                                                        bEnc = true;
                                                        break;
                                                    }
                                         }
                                            
            
            #line default
            #line hidden
            #line 58 "PWAFormViewControls.tt"
                }
                                            if (bEnc == false)
                                            {
                                            
            
            #line default
            #line hidden
            Write("\tvar hdnJalrevikAttributes_");
            Write(ToStringHelper.ToStringWithCulture(attR.Nombre));
            Write(" = $(\'#hdnJalrevikAttributes_");
            Write(ToStringHelper.ToStringWithCulture(attR.Nombre));
            Write("\');\r\n");
            
            #line default
            #line hidden
            #line 64 "PWAFormViewControls.tt"
            
                                            }
                                            bEnc = false;
                                            foreach (ControlEx c in pModel.FrmEx.Controles)
                                            {
                                            
            
            #line default
            #line hidden
            #line 67 "PWAFormViewControls.tt"
             if (c.Source.OrigenDatos != null && c.Source.GetType() != typeof(ComboMultiSelect))
		              		 {
                                                    if (c.Source.OrigenDatos.IdAtributoCampo == att.IdAtributo)
                                                    {
                                                        bEnc = true;
                                                        break;
                                                    }
                                         }
                                            
            
            #line default
            #line hidden
            #line 74 "PWAFormViewControls.tt"
                }
                                            if (bEnc == false)
                                            {
                                             
            
            #line default
            #line hidden
            Write("\tvar hdn");
            Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            Write("_");
            Write(ToStringHelper.ToStringWithCulture(att.Nombre));
            Write(" = $(\'#hdn");
            Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            Write("_");
            Write(ToStringHelper.ToStringWithCulture(att.Nombre));
            Write("\');\r\n");
            
            #line default
            #line hidden
            #line 80 "PWAFormViewControls.tt"
            
                                            }
                                        }
                                }
                        }
                }
            
            #line default
            #line hidden
            #line 85 "PWAFormViewControls.tt"
       foreach (ControlEx ctrl in lstControls)
            {
                t = ctrl.Source.GetType();
                if (t == typeof(Label) || t == typeof(TextBox) || t == typeof(Combo) || t == typeof(SelectorFecha))
                {
            
            
            #line default
            #line hidden
            Write("    var ");
            Write(ToStringHelper.ToStringWithCulture(ctrl.Id));
            Write(" = $(\'#");
            Write(ToStringHelper.ToStringWithCulture(ctrl.Id));
            Write("\');\r\n");
            
            #line default
            #line hidden
            #line 90 "PWAFormViewControls.tt"
   }
                if (t == typeof(Busqueda) || t == typeof(ArchivoAdjunto) || t == typeof(CheckBox))
                {
            
            
            #line default
            #line hidden
            Write("    var hdn");
            Write(ToStringHelper.ToStringWithCulture(ctrl.Id));
            Write(" = $(\'#hdn");
            Write(ToStringHelper.ToStringWithCulture(ctrl.Id));
            Write("\');\r\n");
            
            #line default
            #line hidden
            #line 93 "PWAFormViewControls.tt"
   }
            }
            
            #line default
            #line hidden
            Write("\r\n    $(document).ready(function () {\r\n        // carga controles asincronicamente, por" +
                    " ejemplo un combo (cualquier llamada que no dependa de un trxid)\r\n\r\n");
            
            #line 98 "PWAFormViewControls.tt"
        foreach (ControlEx c in lstControls)
            {
                t = c.Source.GetType();
                if (t == typeof(Combo))
                {
                    Combo cmb = (Combo)c.Source;
                    if (cmb.ConfiguracionLista != null && (cmb.ConfiguracionLista.ListaDinamica != null ? cmb.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty : cmb.ConfiguracionLista.ListaFija != null))
                    {
            
            
            #line default
            #line hidden
            Write("        get");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write("Async();\r\n");
            
            #line default
            #line hidden
            #line 107 "PWAFormViewControls.tt"
  
                    }
                }
                else if (t == typeof(SelectorFecha))
                {

                    SelectorFecha dt = (SelectorFecha)c.Source;
                    if (string.IsNullOrWhiteSpace(dt.DefaultValue) == false && dt.DefaultValue.Trim().ToUpper() == "HOY")
                    {
            
            
            #line default
            #line hidden
            Write("        // set today\r\n        document.getElementById(\'");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write("\').valueAsDate = new Date();\r\n");
            
            #line default
            #line hidden
            #line 114 "PWAFormViewControls.tt"
   
                    }
                }
            }
            
            #line default
            #line hidden
            Write("    \r\n\r\n        // verifica antes que nada si existe un trxid\r\n        if (instance" +
                    "Data.TrxId != null) {\r\n            // show waiting\r\n            waitingDialog" +
                    ".show(\'@Resources.Resource.WaitingMessage\', {\r\n                onShow: function" +
                    " (dialog) {\r\n                    // get form definition\r\n                    getF" +
                    "ormAsync(instanceData.TrxId);\r\n                }\r\n            });\r\n        } el" +
                    "se {\r\n            // en caso de no existir un trxid se asume que se debe a que no " +
                    "se pudo obtener conexion en el paso previo que retorna un trxid valido cuando si e" +
                    "xiste conexion\r\n            showWarningNotNetwork();\r\n        }\r\n\r\n");
            
            #line default
            #line hidden
             
                List<Guid> lstParentes = new List<Guid>();
                foreach (ControlEx ctrl in lstControls)
                {
                    if (ctrl.Source.VisibilidadCondicionada != null && ctrl.Source.VisibilidadCondicionada.keyListaDesplegablePadre != Guid.Empty)
                    {
                        Guid k = ctrl.Source.VisibilidadCondicionada.keyListaDesplegablePadre;
                        if (lstParentes.Contains(k) == false)
                        {
                            foreach (ControlEx c in pModel.FrmEx.Controles)
                            {
                                 if (c.Source.Key == k)
                                 {
            
            
            #line default
            #line hidden
            Write("        ");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write(".change(function() {\r\n            verifyControlsVisibility_");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write("(this.value);\r\n        });\r\n");
            
            #line default
            #line hidden
            #line 147 "PWAFormViewControls.tt"
     
                                        lstParentes.Add(k);
                                        break;
                                 }
                            }
                        }
                    }
                }
            
            #line default
            #line hidden
            Write("    });\r\n    \r\n    // Activity Cancel\r\n    $(\"#btnCancelar\").click(function () {\r\n" +
                    "        // no espera respuesta\r\n        postCancelAsync(instanceData.TrxId);\r\n\r" +
                    "\n        // remove session items and redirect (no history back)\r\n        removeSe" +
                    "ssionItems();\r\n        redirectToPage();\r\n    });\r\n\r\n    // Actvitity End\r\n    $" +
                    "(\"#btnAceptar\").click(function () {\r\n        // validations\r\n");
            
            #line default
            #line hidden
             
            foreach (ControlEx c in lstControls)
            {
                t = c.Source.GetType();
                if (t == typeof(TextBox) || t == typeof(Combo) || t == typeof(SelectorFecha))
                {
                    if (c.Source.Required())
                    {
                        string fieldDescr = string.Empty;
                        if (t == typeof(TextBox))
                        {
                            fieldDescr = ((TextBox)c.Source).Descripcion;
                        }
                        if (t == typeof(Combo))
                        {
                            fieldDescr = ((Combo)c.Source).Nombre;
                        }
                        if (t == typeof(SelectorFecha))
                        {
                            fieldDescr = ((SelectorFecha)c.Source).Nombre;
                        }
            
            
            #line default
            #line hidden
            Write("        if ($.trim(");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write(".val()) == \'\') {\r\n            var notificationDefaultOptions = CONST_Notificatio" +
                    "nDefaultOptions;\r\n            notificationDefaultOptions.preventDuplicates = t" +
                    "rue;\r\n\r\n            toastr.error(\'@string.Format(Resources.Resource.alertReq" +
                    "uiredField, \"");
            Write(ToStringHelper.ToStringWithCulture(fieldDescr));
            Write("\")\', \'\', notificationDefaultOptions);\r\n            ");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write(".focus();\r\n            return;\r\n        }\r\n");
             
                    }
                }
            }
            
            #line default
            #line hidden
            Write("\r\n        // set request\r\n        var objectToSend = new Object();\r\n");
            
            #line 189 "PWAFormViewControls.tt"
            
               foreach (Entity ent in pModel.Entities)
                {
                        foreach (AtributoBE att in ent.Fields)
                        {
                                if (att.EsClavePrimaria.HasValue && att.EsClavePrimaria.Value && att.IdAtributoRelacionado.HasValue)
                                {
                                        AtributoBE attR = pModel.RdAttributes.FirstOrDefault(a => a.IdAtributo == att.IdAtributoRelacionado);
                                        if (attR != null )
                                        {
                                            bool bEnc = false;
                                            foreach (ControlEx c in pModel.FrmEx.Controles)
                                            {
                                            
            
            #line default
            #line hidden
            #line 195 "PWAFormViewControls.tt"
             if (c.Source.OrigenDatos != null && c.Source.GetType() != typeof(ComboMultiSelect))
		              		 {
                                                    if (c.Source.OrigenDatos.IdAtributoCampo == attR.IdAtributo)
                                                    {
                                                        bEnc = true;
                                                        break;
                                                    }
                                         }
                                            
            
            #line default
            #line hidden
            #line 202 "PWAFormViewControls.tt"
                }
                                            if (bEnc == false)
                                            {
                                            
            
            #line default
            #line hidden
            #line 204 "PWAFormViewControls.tt"
                                    Write("\t\tsetObjectToSend(objectToSend, 'JalrevikAttributes', \'");
            
            #line default
            #line hidden
            #line 204 "PWAFormViewControls.tt"
                                                               Write(ToStringHelper.ToStringWithCulture(attR.Nombre));
            
            #line default
            #line hidden
            #line 204 "PWAFormViewControls.tt"
                                                                         Write("\', hdnJalrevikAttributes_");
            
            #line default
            #line hidden
            #line 204 "PWAFormViewControls.tt"
                                                                                                Write(ToStringHelper.ToStringWithCulture(attR.Nombre));
            
            #line default
            #line hidden
            #line 204 "PWAFormViewControls.tt"
                                                                                                          Write(".val());\r\n");
            
            #line default
            #line hidden
            #line 205 "PWAFormViewControls.tt"
                                            }
                                            bEnc = false;
                                            foreach (ControlEx c in pModel.FrmEx.Controles)
                                            {
                                            
            
            #line default
            #line hidden
            #line 208 "PWAFormViewControls.tt"
             if (c.Source.OrigenDatos != null && c.Source.GetType() != typeof(ComboMultiSelect))
		              		 {
                                                    if (c.Source.OrigenDatos.IdAtributoCampo == att.IdAtributo)
                                                    {
                                                        bEnc = true;
                                                        break;
                                                    }
                                         }
                                            
            
            #line default
            #line hidden
            #line 215 "PWAFormViewControls.tt"
                }
                                            if (bEnc == false)
                                            {
                                             
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                    Write("\t\tsetObjectToSend(objectToSend, \'");
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                             Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                                               Write("\', \'");
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                                                     Write(ToStringHelper.ToStringWithCulture(att.Nombre));
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                                                               Write("\', hdn");
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                                                                        Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                                                                                           Write("_");
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                                                                                                 Write(ToStringHelper.ToStringWithCulture(att.Nombre));
            
            #line default
            #line hidden
            #line 217 "PWAFormViewControls.tt"
                                                                                                                           Write(".val());\r\n");
            
            #line default
            #line hidden
            #line 218 "PWAFormViewControls.tt"
                                            }
                                        }
                                }
                        }
                }
            
            #line default
            #line hidden
            #line 222 "PWAFormViewControls.tt"
  
                 foreach (ControlEx c in lstControls)
                {
                    t = c.Source.GetType();
                    OrigenDeDatos oDatos = null;
                    bool bHidden = false;
                    if (t == typeof(TextBox))
                    {
                        oDatos = ((TextBox)c.Source).OrigenDatos;
                    }
                    if (t == typeof(Combo))
                    {
                        oDatos = ((Combo)c.Source).OrigenDatos;
                    }
                    if (t == typeof(SelectorFecha))
                    {
                        oDatos = ((SelectorFecha)c.Source).OrigenDatos;
                    }
                    if (t == typeof(Busqueda))
                    {
                        bHidden = true;
                        oDatos = ((Busqueda)c.Source).OrigenDatos;
                    }
                    if (t == typeof(ArchivoAdjunto))
                    {
                        bHidden = true;
                        oDatos = ((ArchivoAdjunto)c.Source).OrigenDatos;
                    }
                    if (t == typeof(CheckBox))
                    {
                        bHidden = true;
                        oDatos = ((CheckBox)c.Source).OrigenDatos;
                    }
                    if (oDatos != null)
                    {
                        if (bHidden == false)
                        {
            
            
            #line default
            #line hidden
            Write("\t\tsetObjectToSend(objectToSend, \'");
            
            #line default
            #line hidden
            #line 262 "PWAFormViewControls.tt"
                    Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write("\', \'");
            
            #line default
            #line hidden
            #line 262 "PWAFormViewControls.tt"
                                           Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write("\', ");
            
            #line default
            #line hidden
            #line 262 "PWAFormViewControls.tt"
                                                               Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".val());\r\n");
            
            #line default
            #line hidden
            #line 263 "PWAFormViewControls.tt"
             }
                        else
                        {
            
            
            #line default
            #line hidden
            Write("\t\tsetObjectToSend(objectToSend, \'");
            
            #line default
            #line hidden
            #line 267 "PWAFormViewControls.tt"
                Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write("\', \'");
            
            #line default
            #line hidden
            #line 267 "PWAFormViewControls.tt"
                                       Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write("\', hdn");
            
            #line default
            #line hidden
            #line 267 "PWAFormViewControls.tt"
                                                                    Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".val());\r\n");
            
            #line default
            #line hidden
            #line 268 "PWAFormViewControls.tt"
             }
                    }
                }            
                if( !pModel.FrmDef.EvitaHacerActivityEnd ) {
            
            
            #line default
            #line hidden
            Write("        objectToSend.ExecuteActivityEnd = true;\r\n");
            
            #line default
            #line hidden
            #line 272 "PWAFormViewControls.tt"
 
                } else {
            
            
            #line default
            #line hidden
            Write("        objectToSend.ExecuteActivityEnd = false;\r\n");
            
            #line default
            #line hidden
            #line 274 "PWAFormViewControls.tt"
 
                }
            
            
            #line default
            #line hidden
            Write("        objectToSend.Origin = \'");
            
            #line default
            #line hidden
            #line 281 "PWAFormViewControls.tt"
                    Write(ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            
            #line default
            #line hidden
            Write("\';\r\n        objectToSend.TrxId = instanceData.TrxId;\r\n        objectToSend.PngId" +
                    " = instanceData.PngId;\r\n        objectToSend.VersionId = instanceData.VersionId" +
                    ";\r\n        objectToSend.SubProId = instanceData.SubProId;\r\n        objectToSen" +
                    "d.ActId = instanceData.ActId;\r\n        objectToSend.FunctionId = instanceData.Fun" +
                    "ctionId;\r\n        objectToSend.OrgId = instanceData.OrgId;\r\n        objectToSend" +
                    ".UoId = instanceData.UoId;\r\n        objectToSend.ProfId = instanceData.ProfId;\r\n" +
                    "\r\n        // show waiting\r\n        waitingDialog.show(\'@Resources.Resource.Waitin" +
                    "gMessage\', {\r\n            onShow: function (dialog) {\r\n                var jsonToSend" +
                    " = JSON.stringify(objectToSend);\r\n\r\n                // llama al servicio\r\n       " +
                    "         postForm(jsonToSend);\r\n            }\r\n        });\r\n\r\n        // remove" +
                    " session items\r\n        removeSessionItems();\r\n    });\r\n\r\n    function guid() {\r" +
                    "\n        function s4() {\r\n            return Math.floor((1 + Math.random()) * 0x1" +
                    "0000)\r\n                .toString(16)\r\n                .substring(1);\r\n        }" +
                    "\r\n        return s4() + s4() + \'-\' + s4() + \'-\' + s4() + \'-\' + s4() + \'-\' + s4(" +
                    ") + s4() + s4();\r\n    }\r\n\r\n    // set the object to send to the api\r\n    funct" +
                    "ion setObjectToSend(objectToSend, entityName, propertyName, propertyValue) {\r\n  " +
                    "      if (objectToSend == null || objectToSend == undefined)\r\n            objec" +
                    "tToSend = new Object();\r\n\r\n        if (objectToSend[entityName] == undefined)\r\n" +
                    "            objectToSend[entityName] = new Object();\r\n\r\n        objectToSend[" +
                    "entityName][propertyName] = propertyValue;\r\n    }\r\n    \r\n    // muestra un mensaj" +
                    "e indicando que no existe conexion (modo offline)\r\n    function showWarningNotNet" +
                    "work() {\r\n        toastr.warning(CONST_AlertWarningNotNetworkForm, \'\', CONST_Notif" +
                    "icationDefaultOptions);\r\n    }\r\n\r\n    // elimina items de sesion\r\n    function r" +
                    "emoveSessionItems() {\r\n        var jsonInstanceData = sessionStorage.getItem(CONS" +
                    "T_InstanceData);\r\n        if (jsonInstanceData != null) {\r\n            sessionS" +
                    "torage.removeItem(CONST_InstanceData);\r\n        }\r\n    }\r\n\r\n    // redirecciona" +
                    "\r\n    function redirectToPage() {\r\n        if (instanceData.InsId == 0)\r\n      " +
                    "      window.location.replace(\'Activities\');\r\n        else\r\n            windo" +
                    "w.location.replace(\'Inbox\');\r\n    }\r\n    \r\n");
            
            #line default
            #line hidden
              
                foreach (ControlEx c in lstControls)
                {
                    t = c.Source.GetType();
                    if (t == typeof(Combo))
                    {
                        Combo cmb = (Combo)c.Source;
                        if (cmb.ConfiguracionLista != null && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey != Guid.Empty)
                        {
                                foreach (ControlEx ctrl in lstControls)
                                {
                                    if (ctrl.Source.Key == cmb.ConfiguracionLista.ListaDinamica.ParentComboKey)
                                    {
                
            
            #line default
            #line hidden
            Write("    // control padre\r\n    ");
            
            #line default
            #line hidden
            #line 338 "PWAFormViewControls.tt"
             Write(ToStringHelper.ToStringWithCulture(ctrl.Id));
            
            #line default
            #line hidden
            Write(".change(function () {\r\n        var selectChange = this;\r\n\r\n        // llama al ser" +
                    "vicio\r\n        get");
            
            #line default
            #line hidden
            #line 341 "PWAFormViewControls.tt"
                                 Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write("Async(selectChange);\r\n    });        \r\n");
            
            #line default
            #line hidden
            #line 343 "PWAFormViewControls.tt"
     
                                    }
                                }
                        }
                    }
                }
                foreach (ControlEx c in lstControls)
                {
                    t = c.Source.GetType();
                    if (t == typeof(Combo))
                    {
                        ProcessVisibilidadCondicionadaFunctionDefinition((Combo)c.Source, c.Id, pModel);
                    }
                }
            
            
            #line default
            #line hidden
            Write("    \r\n    /* Api Calls */\r\n    function getFormAsync(trxId) {\r\n        $.ajax({\r\n    " +
                    "        url: CONST_ApiUrl + \'/");
            
            #line default
            #line hidden
            #line 355 "PWAFormViewControls.tt"
           Write(ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            
            #line default
            #line hidden
            Write(@"/Get?trxId=' + trxId,
            type: 'GET',
            beforeSend: function (xhr) {
                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());
            },
            success: function (data) {
                // hide waiting
                waitingDialog.hide();

                // render response
                if (data != null) {
");
            
            #line default
            #line hidden
            #line 370 "PWAFormViewControls.tt"
 
                     foreach (ControlEx c in lstControls)
                    {
                        t = c.Source.GetType();
                        OrigenDeDatos oDatos = null;
                        bool bDate = false, bHidden = false;
                        if (t == typeof(TextBox))
                        {
                            oDatos = ((TextBox)c.Source).OrigenDatos;
                        }
                        if (t == typeof(Combo))
                        {
                            oDatos = ((Combo)c.Source).OrigenDatos;
                        }
                        if (t == typeof(SelectorFecha))
                        {
                            oDatos = ((SelectorFecha)c.Source).OrigenDatos;
                            bDate = true;
                        }
                        if (t == typeof(Busqueda))
                        {
                            oDatos = ((Busqueda)c.Source).OrigenDatos;
                            bHidden = true;
                        }
                        if (t == typeof(ArchivoAdjunto))
                        {
                            oDatos = ((ArchivoAdjunto)c.Source).OrigenDatos;
                            bHidden = true;
                        }
                        if (t == typeof(CheckBox))
                        {
                            oDatos = ((CheckBox)c.Source).OrigenDatos;
                            bHidden = true;
                        }
                        if (oDatos != null)
                        {
                            if (bDate == false)
                            {
                                if (bHidden == false)
                                {
            
            
            #line default
            #line hidden
            Write("                    if (data.");
            
            #line default
            #line hidden
            #line 407 "PWAFormViewControls.tt"
                       Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(" != null && data.");
            
            #line default
            #line hidden
            #line 407 "PWAFormViewControls.tt"
                                                                      Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 407 "PWAFormViewControls.tt"
                                                                                              Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(" != null) {\r\n                        ");
            
            #line default
            #line hidden
            #line 408 "PWAFormViewControls.tt"
                   Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".val(data.");
            
            #line default
            #line hidden
            #line 408 "PWAFormViewControls.tt"
                                     Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 408 "PWAFormViewControls.tt"
                                                              Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(");\r\n                        ");
            
            #line default
            #line hidden
            #line 409 "PWAFormViewControls.tt"
                   Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".change();\r\n                    }\r\n");
            
            #line default
            #line hidden
            #line 411 "PWAFormViewControls.tt"
            
                                }
                                else
                                {
            
            
            #line default
            #line hidden
            Write("                    if (data.");
            
            #line default
            #line hidden
            #line 414 "PWAFormViewControls.tt"
                       Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(" != null && data.");
            
            #line default
            #line hidden
            #line 414 "PWAFormViewControls.tt"
                                                                      Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 414 "PWAFormViewControls.tt"
                                                                                              Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(" != null) {\r\n                        hdn");
            
            #line default
            #line hidden
            #line 415 "PWAFormViewControls.tt"
                      Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".val(data.");
            
            #line default
            #line hidden
            #line 415 "PWAFormViewControls.tt"
                                        Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 415 "PWAFormViewControls.tt"
                                                                 Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(");\r\n                    }\r\n");
            
            #line default
            #line hidden
            #line 417 "PWAFormViewControls.tt"
                                }
                            }
                            else
                            {
            
            
            #line default
            #line hidden
            Write("                    if (data.");
            
            #line default
            #line hidden
            #line 420 "PWAFormViewControls.tt"
                       Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(" != null && data.");
            
            #line default
            #line hidden
            #line 420 "PWAFormViewControls.tt"
                                                                      Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 420 "PWAFormViewControls.tt"
                                                                                              Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(" != null) {\r\n                        if (data.");
            
            #line default
            #line hidden
            #line 421 "PWAFormViewControls.tt"
                          Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 421 "PWAFormViewControls.tt"
                                                                      Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(") {\r\n\t\t\t\t\t\t\tvar oDate = new Date(data.");
            
            #line default
            #line hidden
            #line 422 "PWAFormViewControls.tt"
                                      Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 422 "PWAFormViewControls.tt"
                                                               Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(");\r\n\t\t\t\t\t\t\tif (isValidDate(oDate) == false) \r\n                                " +
                    "oDate = toDate(data.");
            
            #line default
            #line hidden
            #line 424 "PWAFormViewControls.tt"
                                                      Write(ToStringHelper.ToStringWithCulture(GetModelEntity(oDatos)));
            
            #line default
            #line hidden
            Write(".");
            
            #line default
            #line hidden
            #line 424 "PWAFormViewControls.tt"
                                                               Write(ToStringHelper.ToStringWithCulture(oDatos.AtributoCampo));
            
            #line default
            #line hidden
            Write(", \"DD/MM/YYYY\");\r\n                            if (isValidDate(oDate) == true) { " +
                    "\r\n                                if (oDate.getFullYear() != 1) {\r\n             " +
                    "                       ");
            
            #line default
            #line hidden
            #line 426 "PWAFormViewControls.tt"
                                   Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".val(new Date(oDate.getTime() - oDate.getTimezoneOffset() * 60000).toISOString().substr(0, 10));\r\n                                    ");
            
            #line default
            #line hidden
            #line 427 "PWAFormViewControls.tt"
                                   Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".change();\r\n                                }\r\n                            }\r\n\t\t" +
                    "\t\t\t\t}\r\n                    }\r\n");
            
            #line default
            #line hidden
            #line 432 "PWAFormViewControls.tt"
                            }
                        }
                    }
            
            
            #line default
            #line hidden
            Write("    \r\n              \r\n");
            
            #line 436 "PWAFormViewControls.tt"
                foreach (Entity ent in pModel.Entities)
                {
                        foreach (AtributoBE att in ent.Fields)
                        {
                                if (att.EsClavePrimaria.HasValue && att.EsClavePrimaria.Value && att.IdAtributoRelacionado.HasValue)
                                {
                                        AtributoBE attR = pModel.RdAttributes.FirstOrDefault(a => a.IdAtributo == att.IdAtributoRelacionado);
                                        if (attR != null )
                                        {
                                            bool bEnc = false;
                                            foreach (ControlEx c in pModel.FrmEx.Controles)
                                            {
                                            
            
            #line default
            #line hidden
            #line 442 "PWAFormViewControls.tt"
             if (c.Source.OrigenDatos != null && c.Source.GetType() != typeof(ComboMultiSelect))
		              		 {
                                                    if (c.Source.OrigenDatos.IdAtributoCampo == attR.IdAtributo)
                                                    {
                                                        bEnc = true;
                                                        break;
                                                    }
                                         }
                                            
            
            #line default
            #line hidden
            #line 449 "PWAFormViewControls.tt"
                }
                                             if (bEnc == false)
                                            {
            
            
            #line default
            #line hidden
            Write("\t\t\t\t\tif (data.JalrevikAttributes != null && data.JalrevikAttributes.");
            
            #line default
            #line hidden
            #line 451 "PWAFormViewControls.tt"
                                                                                       Write(ToStringHelper.ToStringWithCulture(attR.Nombre));
            
            #line default
            #line hidden
            Write(" != null) {\r\n                        hdnJalrevikAttributes_");
            
            #line default
            #line hidden
            #line 452 "PWAFormViewControls.tt"
                                   Write(ToStringHelper.ToStringWithCulture(attR.Nombre));
            
            #line default
            #line hidden
            Write(".val(data.JalrevikAttributes.");
            
            #line default
            #line hidden
            #line 452 "PWAFormViewControls.tt"
                                                                        Write(ToStringHelper.ToStringWithCulture(attR.Nombre));
            
            #line default
            #line hidden
            Write(");\r\n                    }\r\n");
            
            #line default
            #line hidden
            #line 454 "PWAFormViewControls.tt"
             }
                                            bEnc = false;
                                            foreach (ControlEx c in pModel.FrmEx.Controles)
                                            {
                                            
            
            #line default
            #line hidden
            #line 457 "PWAFormViewControls.tt"
             if (c.Source.OrigenDatos != null && c.Source.GetType() != typeof(ComboMultiSelect))
		              		 {
                                                    if (c.Source.OrigenDatos.IdAtributoCampo == att.IdAtributo)
                                                    {
                                                        bEnc = true;
                                                        break;
                                                    }
                                         }
                                            
            
            #line default
            #line hidden
            #line 464 "PWAFormViewControls.tt"
                }
                                            if (bEnc == false)
                                            {
            
            
            #line default
            #line hidden
            #line 466 "PWAFormViewControls.tt"
                                        Write("\t\t\t\t\tif (data.");
            
            #line default
            #line hidden
            #line 466 "PWAFormViewControls.tt"
                                     Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            
            #line default
            #line hidden
            #line 466 "PWAFormViewControls.tt"
                                                       Write(" != null && data.");
            
            #line default
            #line hidden
            #line 466 "PWAFormViewControls.tt"
                                                                             Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            
            #line default
            #line hidden
            #line 466 "PWAFormViewControls.tt"
                                                                                              Write(".");
            
            #line default
            #line hidden
            #line 466 "PWAFormViewControls.tt"
                                                                                                 Write(ToStringHelper.ToStringWithCulture(att.Nombre));
            
            #line default
            #line hidden
            #line 466 "PWAFormViewControls.tt"
                                                                                                           Write(" != null) {\r\n                        hdn");
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                  Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                                    Write("_");
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                                          Write(ToStringHelper.ToStringWithCulture(att.Nombre));
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                                                   Write(".val(data.");
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                                                                    Write(ToStringHelper.ToStringWithCulture(ent.PropertyName));
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                                                                                      Write(".");
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                                                                                         Write(ToStringHelper.ToStringWithCulture(att.Nombre));
            
            #line default
            #line hidden
            #line 467 "PWAFormViewControls.tt"
                                                                                                                   Write(");\r\n                    }\r\n");
            
            #line default
            #line hidden
            #line 469 "PWAFormViewControls.tt"
             }
                                        }
                                }
                        }
                }
            
            #line default
            #line hidden
            Write(@"				}
            },
            error: function (jqXHR, textStatus, errorThrown) {
                switch (jqXHR.status) {
                    case 0:
                        // hide waiting
                        waitingDialog.hide();

                        // se trata de un error de conexion (modo offline)
                        showWarningNotNetwork();

                        break;
                    case 401:
                        // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api
                        loginAsync(null).then(function (statusCode) {
							if(statusCode == 200){
								getFormAsync(trxId);
							}
							else{
								// hide waiting
								waitingDialog.hide();

								// abort and show error
								sessionStorage.setItem(CONST_ShowError, 'true');
								redirectToPage();
							}		
                        });

                        break;
                    case 404:
                        // hide waiting
                        waitingDialog.hide();

                        // 404 => significa que no encontro nada en la red ni en cache por lo cual se debe cancelar la operación. Para ello se redirecciona al home y se le informa al usuario
                        sessionStorage.setItem(CONST_ShowRequiredNetworkFirstTime, 'true');
                        redirectToPage();

                        break;
                    default:
                        // hide waiting
                        waitingDialog.hide();

                        // abort and show error
                        sessionStorage.setItem(CONST_ShowError, 'true');
                        redirectToPage();

                        break;
                }
            }
        });
    }

    function postCancelAsync(trxId) {
        $.ajax({
");
            
            #line default
            #line hidden
            #line 535 "PWAFormViewControls.tt"
 if( !pModel.FrmDef.EvitaHacerActivityEnd ) { 
            
            
            #line default
            #line hidden
            Write("            url: CONST_ApiUrl + \'/");
            
            #line default
            #line hidden
            #line 536 "PWAFormViewControls.tt"
                           Write(ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            
            #line default
            #line hidden
            Write("/Cancel\',\r\n            data: \"\'\" + trxId + \"\'\",\r\n");
            
            #line default
            #line hidden
            #line 538 "PWAFormViewControls.tt"
 } else { 
            
            
            #line default
            #line hidden
            Write("            url: CONST_ApiUrl + \'/TorvaTra/PackageDelOne\',\r\n            data: \"{ " +
                    "\\\"trxId\\\": \\\"\" + trxId + \"\\\" }\",\r\n");
            
            #line default
            #line hidden
            #line 540 "PWAFormViewControls.tt"
 } 
            
            
            #line default
            #line hidden
            Write(@"            type: 'POST',
            contentType: ""application/json"",
            beforeSend: function (xhr) {
                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());
            },
            error: function (jqXHR, textStatus, errorThrown) {
                switch (jqXHR.status) {
                    case 401:
                        // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api
                        loginAsync(null).then(function (statusCode) {
							if(statusCode == 200){
								postCancelAsync(trxId);
							}
                        });

                        break;
                }
            }
        });
    }

    function postForm(jsonToSend) {
        // llama al servicio
        postFormAsync(jsonToSend).then(function (statusCode) {
            switch (statusCode) {
                case 200:
                    // graba el estado para informar que la operacion se realizo con exito y redirecciona (sin historial de navegacion)
                    sessionStorage.setItem(CONST_ShowSuccess, 'true');
                    redirectToPage();

                    break;
                case 0:
                    // hide waiting
                    waitingDialog.hide();

                    // se trata de un error de conexion (modo offline)
                    localStorage.setItem(CONST_ActivityEndPendingKey + guid(), jsonToSend);

                    // graba el estado para informar que la operacion estara pendiente hasta proxima conexion y redirecciona (sin historial de navegacion)
                    sessionStorage.setItem(CONST_ShowAlertPendingActivityEnd, 'true');
                    redirectToPage();

                    break;
                case 401:
                    // significa que el token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la api
                    loginAsync(null).then(function (statusCode) {
						if(statusCode == 200){
							postForm(jsonToSend);
						}
						else{
							// hide waiting
							waitingDialog.hide();

							// show error
							toastr.error(CONST_AlertErrorBody, '', CONST_NotificationDefaultOptions);
						}
                    });

                    break;
                default:
                    // hide waiting
                    waitingDialog.hide();

                    // show error
                    toastr.error(CONST_AlertErrorBody, '', CONST_NotificationDefaultOptions);
                    break;
            }
        });
    }

");
            
            #line default
            #line hidden
                 foreach (ControlEx c in lstControls)
                {
                    t = c.Source.GetType();
                    if (t == typeof(Combo))
                    {
                        Combo cmb = (Combo)c.Source;
                        if (cmb.ConfiguracionLista != null && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey != Guid.Empty)
                        {
            
            
            #line default
            #line hidden
            Write("\r\n    // fill combo\r\n    function get");
            
            #line default
            #line hidden
            #line 615 "PWAFormViewControls.tt"
         Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write("Async(selectChange) {\r\n        ");
            
            #line default
            #line hidden
            #line 616 "PWAFormViewControls.tt"
      Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".empty();\r\n        \r\n        $.ajax({\r\n            url: CONST_ApiUrl + \'/");
            
            #line default
            #line hidden
            #line 618 "PWAFormViewControls.tt"
           Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));
            
            #line default
            #line hidden
            Write("/GetByParam?filtro=");
            
            #line default
            #line hidden
            #line 618 "PWAFormViewControls.tt"
                                                                                                  Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoFiltro));
            
            #line default
            #line hidden
            Write(@":' + selectChange.value,
            type: 'GET',
            beforeSend: function (xhr) {
                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());
            },
            success: function (data) {
                // render
                if (data != null && data.length > 0) {
");
            
            #line 625 "PWAFormViewControls.tt"
             
                                    if (cmb.Ordenamiento == TipoOrdenamiento.Ascendente)
                                    {
                
            
            #line default
            #line hidden
            Write("                    data.sort(compareValues(\'");
            
            #line default
            #line hidden
            #line 627 "PWAFormViewControls.tt"
                                         Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            
            #line default
            #line hidden
            Write("\', \'asc\'));\r\n\r\n");
            
            #line 629 "PWAFormViewControls.tt"
                                   }
                                   else if (cmb.Ordenamiento == TipoOrdenamiento.Descendente)
                                   {
                
            
            #line default
            #line hidden
            Write("                    data.sort(compareValues(\'");
            
            #line default
            #line hidden
            #line 631 "PWAFormViewControls.tt"
                                         Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            
            #line default
            #line hidden
            Write("\', \'desc\'));\r\n\r\n");
            
            #line 633 "PWAFormViewControls.tt"
                                   }
                
            
            #line default
            #line hidden
            Write("                    $.each(data, function (index, element) {\r\n                       " +
                    " ");
            
            #line default
            #line hidden
            #line 635 "PWAFormViewControls.tt"
                       Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".append($(\"<option></option>\").attr(\"value\", element.");
            
            #line default
            #line hidden
            #line 635 "PWAFormViewControls.tt"
                                                                                                Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoValor));
            
            #line default
            #line hidden
            Write(").text(element.");
            
            #line default
            #line hidden
            #line 635 "PWAFormViewControls.tt"
                                                                                                                                                      Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            
            #line default
            #line hidden
            Write("));\r\n                    });\r\n                }\r\n\r\n                ");
            
            #line default
            #line hidden
            #line 639 "PWAFormViewControls.tt"
           Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".trigger(\"change\"); //update children combos\r\n            },\r\n            error: fu" +
                    "nction (jqXHR, textStatus, errorThrown) {\r\n                switch (jqXHR.status) " +
                    "{\r\n                    case 401:\r\n                        // significa que el t" +
                    "oken actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la ap" +
                    "i\r\n                        loginAsync(null).then(function (statusCode) {\r\n\t\t\t\t\t\t\tif" +
                    "(statusCode == 200){\r\n\t\t\t\t\t\t\t\tget");
            
            #line default
            #line hidden
            #line 647 "PWAFormViewControls.tt"
                         Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write("Async(selectChange);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse{\r\n\t\t\t\t\t\t\t\t// show error\r\n" +
                    "\t\t\t\t\t\t\t\ttoastr.error(\'@string.Format(Resources.Resource.alertErrorField, \"");
            
            #line default
            #line hidden
            #line 651 "PWAFormViewControls.tt"
                                                                                 Write(ToStringHelper.ToStringWithCulture(cmb.Nombre));
            
            #line default
            #line hidden
            Write("\")\', \'\', CONST_NotificationDefaultOptions);\r\n\t\t\t\t\t\t\t}\r\n                     " +
                    "   });\r\n\r\n                        break;\r\n                    case 404:\r\n    " +
                    "                    // no se han obtenido datos desde red ni cache\r\n               " +
                    "         break;\r\n                    default:\r\n                        // show er" +
                    "ror\r\n                        toastr.error(\'@string.Format(Resources.Resource.ale" +
                    "rtErrorField, \"");
            
            #line default
            #line hidden
            #line 661 "PWAFormViewControls.tt"
                               Write(ToStringHelper.ToStringWithCulture(cmb.Nombre));
            
            #line default
            #line hidden
            Write("\")\', \'\', CONST_NotificationDefaultOptions);\r\n\r\n                        break;\r\n     " +
                    "           }\r\n            }\r\n        });\r\n    }\r\n");
            
            #line default
            #line hidden
            #line 670 "PWAFormViewControls.tt"
                        }
                        else if (cmb.ConfiguracionLista != null && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty)
                        {
            
            
            #line default
            #line hidden
            Write("\r\n    // fill combo\r\n    function get");
            
            #line default
            #line hidden
            #line 673 "PWAFormViewControls.tt"
         Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write("Async() {\r\n        ");
            
            #line default
            #line hidden
            #line 674 "PWAFormViewControls.tt"
      Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".empty();\r\n        \r\n        $.ajax({\r\n            url: CONST_ApiUrl + \'/");
            
            #line default
            #line hidden
            #line 676 "PWAFormViewControls.tt"
           Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));
            
            #line default
            #line hidden
            Write(@"/GetAll',
            type: 'GET',
            beforeSend: function (xhr) {
                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());
            },
            success: function (data) {
                // render
                if (data != null && data.length > 0) {
");
            
            #line 683 "PWAFormViewControls.tt"
 
                                    if (cmb.Ordenamiento == TipoOrdenamiento.Ascendente)
                                    {
                
            
            #line default
            #line hidden
            Write("                    data.sort(compareValues(\'");
            
            #line default
            #line hidden
            #line 685 "PWAFormViewControls.tt"
                                         Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            
            #line default
            #line hidden
            Write("\', \'asc\'));\r\n\r\n");
            
            #line 687 "PWAFormViewControls.tt"
                                   }
                                   else if (cmb.Ordenamiento == TipoOrdenamiento.Descendente)
                                   {
                
            
            #line default
            #line hidden
            Write("                    data.sort(compareValues(\'");
            
            #line default
            #line hidden
            #line 689 "PWAFormViewControls.tt"
                                         Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            
            #line default
            #line hidden
            Write("\', \'desc\'));\r\n\r\n");
            
            #line 691 "PWAFormViewControls.tt"
                                   }
                
            
            #line default
            #line hidden
            Write("                    $.each(data, function (index, element) {\r\n                       " +
                    " ");
            
            #line default
            #line hidden
            #line 693 "PWAFormViewControls.tt"
                       Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".append($(\"<option></option>\").attr(\"value\", element.");
            
            #line default
            #line hidden
            #line 693 "PWAFormViewControls.tt"
                                                                                                Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoValor));
            
            #line default
            #line hidden
            Write(").text(element.");
            
            #line default
            #line hidden
            #line 693 "PWAFormViewControls.tt"
                                                                                                                                                      Write(ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            
            #line default
            #line hidden
            Write("));\r\n                    });\r\n                }\r\n\r\n                ");
            
            #line default
            #line hidden
            #line 697 "PWAFormViewControls.tt"
           Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".trigger(\"change\"); //update children combos\r\n            },\r\n            error: fu" +
                    "nction (jqXHR, textStatus, errorThrown) {\r\n                switch (jqXHR.status) " +
                    "{\r\n                    case 401:\r\n                        // significa que el t" +
                    "oken actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la ap" +
                    "i\r\n                        loginAsync(null).then(function (statusCode) {\r\n\t\t\t\t\t\t\tif" +
                    "(statusCode == 200){\r\n\t\t\t\t\t\t\t\tget");
            
            #line default
            #line hidden
            #line 705 "PWAFormViewControls.tt"
                         Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write("Async();\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse{\r\n\t\t\t\t\t\t\t\t// show error\r\n" +
                    "\t\t\t\t\t\t\t\ttoastr.error(\'@string.Format(Resources.Resource.alertErrorField, \"");
            
            #line default
            #line hidden
            #line 709 "PWAFormViewControls.tt"
                                                                                 Write(ToStringHelper.ToStringWithCulture(cmb.Nombre));
            
            #line default
            #line hidden
            Write("\")\', \'\', CONST_NotificationDefaultOptions);\r\n\t\t\t\t\t\t\t}\r\n                     " +
                    "   });\r\n\r\n                        break;\r\n                    case 404:\r\n    " +
                    "                    // no se han obtenido datos desde red ni cache\r\n               " +
                    "         break;\r\n                    default:\r\n                        // show er" +
                    "ror\r\n                        toastr.error(\'@string.Format(Resources.Resource.ale" +
                    "rtErrorField, \"");
            
            #line default
            #line hidden
            #line 719 "PWAFormViewControls.tt"
                               Write(ToStringHelper.ToStringWithCulture(cmb.Nombre));
            
            #line default
            #line hidden
            Write("\")\', \'\', CONST_NotificationDefaultOptions);\r\n\r\n                        break;\r\n     " +
                    "           }\r\n            }\r\n        });\r\n    }\r\n");
            
            #line default
            #line hidden
            #line 728 "PWAFormViewControls.tt"
                        }
                        else if (cmb.ConfiguracionLista != null && cmb.ConfiguracionLista.ListaFija != null)
                        {
                        
            
            #line default
            #line hidden
            Write("\r\n    // fill combo\r\n    function get");
            
            #line default
            #line hidden
            #line 731 "PWAFormViewControls.tt"
         Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write("Async() {\r\n        ");
            
            #line default
            #line hidden
            #line 732 "PWAFormViewControls.tt"
      Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".empty();\r\n\r\n        $.ajax({\r\n            url: CONST_ApiUrl + \'/");
            
            #line default
            #line hidden
            #line 734 "PWAFormViewControls.tt"
           Write(ToStringHelper.ToStringWithCulture(pModel.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            
            #line default
            #line hidden
            Write("/Get");
            
            #line default
            #line hidden
            #line 734 "PWAFormViewControls.tt"
                                                                                                 Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(@"',
            type: 'GET',
            beforeSend: function (xhr) {
                xhr.setRequestHeader('Authorization', 'Bearer ' + getAccessToken());
            },
            success: function (data) {
                // render
                if (data != null && data.length > 0) {
                    $.each(data, function (index, element) {
                        ");
            
            #line default
            #line hidden
            #line 742 "PWAFormViewControls.tt"
                   Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write(".append($(\"<option></option>\").attr(\"value\", element.Key).text(element.Value));\r\n  " +
                    "                  });\r\n                }\r\n            },\r\n            error: " +
                    "function (jqXHR, textStatus, errorThrown) {\r\n                switch (jqXHR.status)" +
                    " {\r\n                    case 401:\r\n                        // significa que el " +
                    "token actual ha caducado. Obtiene un nuevo token valido y rehace la llamada a la a" +
                    "pi\r\n\t\t\t\t\t\tloginAsync(null).then(function (statusCode) {\r\n\t\t\t\t\t\t\tif(statusCode == " +
                    "200){\r\n\t\t\t\t\t\t\t\tget");
            
            #line default
            #line hidden
            #line 750 "PWAFormViewControls.tt"
                         Write(ToStringHelper.ToStringWithCulture(c.Id));
            
            #line default
            #line hidden
            Write("Async();\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse{\r\n\t\t\t\t\t\t\t\t// show error\r\n" +
                    "\t\t\t\t\t\t\t\ttoastr.error(\'@string.Format(Resources.Resource.alertErrorField, \"");
            
            #line default
            #line hidden
            #line 754 "PWAFormViewControls.tt"
                                                                                 Write(ToStringHelper.ToStringWithCulture(cmb.Nombre));
            
            #line default
            #line hidden
            Write("\")\', \'\', CONST_NotificationDefaultOptions);\r\n\t\t\t\t\t\t\t}\r\n                     " +
                    "   });\r\n\r\n                        break;\r\n                    case 404:\r\n    " +
                    "                    // no se han obtenido datos desde red ni cache\r\n               " +
                    "         break;\r\n                    default:\r\n                        // show er" +
                    "ror\r\n                        toastr.error(\'@string.Format(Resources.Resource.ale" +
                    "rtErrorField, \"");
            
            #line default
            #line hidden
            #line 764 "PWAFormViewControls.tt"
                               Write(ToStringHelper.ToStringWithCulture(cmb.Nombre));
            
            #line default
            #line hidden
            Write("\")\', \'\', CONST_NotificationDefaultOptions);\r\n\r\n                        break;\r\n     " +
                    "           }\r\n            }\r\n        });\r\n    }\r\n");
            
            #line default
            #line hidden
            #line 773 "PWAFormViewControls.tt"
                        }
                    }
                }
            
            #line default
            #line hidden
            Write("</script>\r\n");
        }

        private void ProcessControls(WebFormModel pModel)
        {
            bool bFirstSection = true;
            foreach (SeccionEx sec in pModel.FrmEx.Secciones)
            {
                string sCss = string.Empty;
                if (bFirstSection == false)
                    sCss = "class=\"section-margin fa-color\"";
                else
                    sCss = "class=\"fa-color\"";
            
            
            #line default
            #line hidden
            Write("    <h5 ");
            
            #line default
            #line hidden
            #line 802 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(sCss));
            
            #line default
            #line hidden
            Write(">");
            
            #line default
            #line hidden
            #line 802 "PWAFormViewControls.tt"
                   Write(ToStringHelper.ToStringWithCulture(sec.Nombre));
            
            #line default
            #line hidden
            Write("</h5>\r\n");
            
            #line default
            #line hidden
             
                    foreach (ColumnaEx col in sec.Columnas)
                    {
                        foreach (ControlEx ctrl in col.Controles)
                        {
                                 Type t = ctrl.Source.GetType();
                                 if (t == typeof(Label))
                                 {
                                     ProcessLabel((Label)ctrl.Source, ctrl.Id);
                                 }
                                 else if (t == typeof(TextBox))
                                 {
                                     ProcessTextBox((TextBox)ctrl.Source, ctrl);
                                 }
                                 else if (t == typeof(Combo))
                                 {
                                     ProcessCombo((Combo)ctrl.Source, ctrl);
                                 }
                                 else if (t == typeof(SelectorFecha))
                                 {
                                     ProcessSelectorFecha((SelectorFecha)ctrl.Source, ctrl);
                                 }
                                 else if (t == typeof(Busqueda) || t == typeof(ArchivoAdjunto) || t == typeof(CheckBox))
                                 {
                                     ProcessHidden(ctrl);
                                 }
                        }
                    }
                    bFirstSection = false;
                }
            
        }
        
        #region Metodos Campo
        private void ProcessHidden(ControlEx pCtrl)
        {
            
            #line default
            #line hidden
            Write("\t<input type=\"hidden\" id=\"hdn");
            
            #line default
            #line hidden
            #line 833 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\">\r\n");

        }

        private void ProcessLabel(Label lbl, string pId)
        {
            
            #line default
            #line hidden
            Write("    <h6 data-group-key=\"");
            
            #line default
            #line hidden
            #line 839 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pId));
            
            #line default
            #line hidden
            Write("\">");
            
            #line default
            #line hidden
            #line 839 "PWAFormViewControls.tt"
                                 Write(ToStringHelper.ToStringWithCulture(lbl.Descripcion));
            
            #line default
            #line hidden
            Write("</h6>\r\n");
        }

        private void ProcessTextBox(TextBox tbx, ControlEx pCtrl)
        {
            if (tbx.MultiLinea == true)
            {
            
            
            #line default
            #line hidden
            Write("    <div class=\"md-form\" data-group-key=\"");
            
            #line default
            #line hidden
            #line 844 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\">\r\n        <textarea type=\"text\" id=\"");
            
            #line default
            #line hidden
            #line 845 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" class=\"form-control md-textarea\" rows=\"3\" ");
            
            #line default
            #line hidden
            #line 845 "PWAFormViewControls.tt"
                                                                                        Write(ToStringHelper.ToStringWithCulture(tbx.MaxLength > 0 ? "maxlength=\"" + tbx.MaxLength.ToString() + "\"" : string.Empty));
            
            #line default
            #line hidden
            Write(" ");
            
            #line default
            #line hidden
            #line 845 "PWAFormViewControls.tt"
                                                                                                                                                       Write(ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? "disabled tabindex=\"-1\"" : string.Empty));
            
            #line default
            #line hidden
            Write(" ");
            
            #line default
            #line hidden
            #line 845 "PWAFormViewControls.tt"
                                                                                                                                                                                                   Write(ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
            
            #line default
            #line hidden
            Write("></textarea>\r\n        <label for=\"");
            
            #line default
            #line hidden
            #line 846 "PWAFormViewControls.tt"
            Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" ");
            
            #line default
            #line hidden
            #line 846 "PWAFormViewControls.tt"
                                            Write(ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? "class=\"disabled\"" : string.Empty));
            
            #line default
            #line hidden
            Write(">");
            
            #line default
            #line hidden
            #line 846 "PWAFormViewControls.tt"
                                                                                      Write(ToStringHelper.ToStringWithCulture(tbx.Descripcion));
            
            #line default
            #line hidden
            Write("</label>\r\n    </div>\r\n\t\t\t\t \r\n");
            
            #line default
            #line hidden
            #line 848 "PWAFormViewControls.tt"
 
            }
            else
            {
            
            
            #line default
            #line hidden
            Write("    <div class=\"md-form\" data-group-key=\"");
            
            #line default
            #line hidden
            #line 850 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\">\r\n        <input type=\"text\" id=\"");
            
            #line default
            #line hidden
            #line 851 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" class=\"form-control\" ");
            
            #line default
            #line hidden
            #line 851 "PWAFormViewControls.tt"
                                                                   Write(ToStringHelper.ToStringWithCulture(tbx.MaxLength > 0 ? "maxlength=\"" + tbx.MaxLength.ToString() + "\"" : string.Empty));
            
            #line default
            #line hidden
            Write(" ");
            
            #line default
            #line hidden
            #line 851 "PWAFormViewControls.tt"
                                                                                                                                Write(ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? "disabled tabindex=\"-1\"" : string.Empty));
            
            #line default
            #line hidden
            Write(" ");
            
            #line default
            #line hidden
            #line 851 "PWAFormViewControls.tt"
                                                                                                                                                                        Write(ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
            
            #line default
            #line hidden
            Write(">\r\n        <label for=\"");
            
            #line default
            #line hidden
            #line 852 "PWAFormViewControls.tt"
            Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" ");
            
            #line default
            #line hidden
            #line 852 "PWAFormViewControls.tt"
                                            Write(ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? "class=\"disabled\"" : string.Empty));
            
            #line default
            #line hidden
            Write(">");
            
            #line default
            #line hidden
            #line 852 "PWAFormViewControls.tt"
                                                                                      Write(ToStringHelper.ToStringWithCulture(tbx.Descripcion));
            
            #line default
            #line hidden
            Write("</label>\r\n    </div>                          \r\n");
            
            #line default
            #line hidden
            #line 854 "PWAFormViewControls.tt"
 
            }
        }

        private void ProcessCombo(Combo cmb, ControlEx pCtrl)
        {
            
            #line default
            #line hidden
            Write("    <label class=\"select-label ");
            
            #line default
            #line hidden
            #line 857 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? "disabled" : string.Empty));
            
            #line default
            #line hidden
            Write("\" for=\"");
            
            #line default
            #line hidden
            #line 857 "PWAFormViewControls.tt"
                                            Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" data-group-key=\"");
            
            #line default
            #line hidden
            #line 857 "PWAFormViewControls.tt"
                                                                              Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\">");
            
            #line default
            #line hidden
            #line 857 "PWAFormViewControls.tt"
                                                                                                       Write(ToStringHelper.ToStringWithCulture(cmb.Nombre));
            
            #line default
            #line hidden
            Write("</label>\r\n    <div class=\"md-form select-div\" data-group-key=\"");
            
            #line default
            #line hidden
            #line 858 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\">\r\n        <select id=\"");
            
            #line default
            #line hidden
            #line 859 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" class=\"browser-default custom-select\" ");
            
            #line default
            #line hidden
            #line 859 "PWAFormViewControls.tt"
                                                                                  Write(ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? "disabled" : string.Empty));
            
            #line default
            #line hidden
            Write(" ");
            
            #line default
            #line hidden
            #line 859 "PWAFormViewControls.tt"
                                                                                                                  Write(ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
            
            #line default
            #line hidden
            Write("></select>\r\n    </div>\r\n");
            
            #line default
            #line hidden
            #line 861 "PWAFormViewControls.tt"
 
        }

        private void ProcessSelectorFecha(SelectorFecha dt, ControlEx pCtrl)
        {
            
            #line default
            #line hidden
            Write("    <div class=\"md-form\" data-group-key=\"");
            
            #line default
            #line hidden
            #line 864 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\">\r\n        <input type=\"date\" id=\"");
            
            #line default
            #line hidden
            #line 865 "PWAFormViewControls.tt"
Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" class=\"form-control datepicker\" ");
            
            #line default
            #line hidden
            #line 865 "PWAFormViewControls.tt"
                                                                              Write(ToStringHelper.ToStringWithCulture(dt.SoloLectura ? "disabled" : string.Empty));
            
            #line default
            #line hidden
            Write(" ");
            
            #line default
            #line hidden
            #line 865 "PWAFormViewControls.tt"
                                                                                                      Write(ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
            
            #line default
            #line hidden
            Write(">\r\n        <label for=\"");
            
            #line default
            #line hidden
            #line 866 "PWAFormViewControls.tt"
            Write(ToStringHelper.ToStringWithCulture(pCtrl.Id));
            
            #line default
            #line hidden
            Write("\" class=\"active ");
            
            #line default
            #line hidden
            #line 866 "PWAFormViewControls.tt"
                                                 Write(ToStringHelper.ToStringWithCulture(dt.SoloLectura ? "disabled" : string.Empty));
            
            #line default
            #line hidden
            Write("\">");
            
            #line default
            #line hidden
            #line 866 "PWAFormViewControls.tt"
                                                                            Write(ToStringHelper.ToStringWithCulture(dt.Nombre));
            
            #line default
            #line hidden
            Write("</label>\r\n    </div>\t\r\n");
            
            #line default
            #line hidden
            #line 868 "PWAFormViewControls.tt"
 
        }

        private string GetValidationAttributes(ControlEx pCtrl)
        {
            string result = string.Empty;
            if (pCtrl.Source.ValidacionControl != null)
            {
                if (pCtrl.Source.ValidacionControl.GetType() == typeof(ValidacionComparacion))
                {
                     result = string.Format("comparetype=\"{0}\" compareoperator=\"{1}\" comparevalue={2}",
							pCtrl.Validacion.comparetype, pCtrl.Validacion.compareoperator, pCtrl.Validacion.comparevalueSource);
                }
                else if (pCtrl.Source.ValidacionControl.GetType() == typeof(ValidacionRango))
                {
                     result = string.Format("comparetype=\"{0}\" minvalue={1} maxvalue={2}",
							pCtrl.Validacion.comparetype, pCtrl.Validacion.minvalueSource, pCtrl.Validacion.maxvalueSource);
                }
            }

            return result;
        }
        #endregion
        #region Metodos Actions
        private void ProcessVisibilidadCondicionadaFunctionDefinition(Combo pCombo, string pId, WebFormModel pModel)
        {
            bool bFirst = true;

            foreach (ControlEx c in pModel.FrmEx.Controles)
            {
                if (c.Source.VisibilidadCondicionada != null && c.Source.VisibilidadCondicionada.keyListaDesplegablePadre == pCombo.Key)
                {
                      if (bFirst == true)
                      {
            Write("\r\n    function verifyControlsVisibility_");
            Write(ToStringHelper.ToStringWithCulture(pId));
            Write("(pValue) {\r\n        var bShow;\r\n        var sValues = \"\";\r\n");
                                bFirst = false;
                      }
            Write("        // ");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write("\r\n        bShow = false;\r\n        sValues = \"");
            Write(ToStringHelper.ToStringWithCulture(c.Source.VisibilidadCondicionada.ValorVisible));
            Write("\";\r\n        if (sValues) {\r\n" +
                    "            var aValues = sValues.split(\'|\');\r\n" +
                    "            for(var i = 0; i < aValues.length; i++) {\r\n" +
                    "                if (pValue == aValues[i]) {\r\n" +
                    "                    bShow = true;\r\n" +
                    "                    break;\r\n" +
                    "                }\r\n" +
                    "            }\r\n" +
                    "            if (bShow) {\r\n");
                      foreach (string sTag in new string[] { "div", "label", "h6" })
                      {
            Write("                $(\"");
            Write(sTag);
            Write("[data-group-key=\'");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write("\']\").each(function() {\r\n                    $(this).show();\r\n                });\r\n");
                      }
            Write("            } else {\r\n");
                      foreach (string sTag in new string[] { "div", "label", "h6" })
                      {
            Write("                $(\"");
            Write(sTag);
            Write("[data-group-key=\'");
            Write(ToStringHelper.ToStringWithCulture(c.Id));
            Write("\']\").each(function() {\r\n                    $(this).hide();\r\n                });\r\n");
                      }
            Write("            }\r\n        }\r\n\r\n");
                }
            }
            if (bFirst == false)
            {
            Write("    }\r\n");
            }

        }
        #endregion
        
        #endregion
	}
}
