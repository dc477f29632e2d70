<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditProject.aspx.cs" Inherits="Jalrevik.Forms.FrontEnd.Host.Web.v2.EditProject" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Jalrevik Forms - Proyecto</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="esAdministrador" value="<%= EsAdministrador %>" />
        <input type="text" id="txtFileUploadName" runat="server" />
        <input type="file" id="FileToUpload" onchange="return elegirProceso();" />
        <input type="text" id="txtSQLServer" runat="server" />
        <input type="radio" id="txtSQLAutenticacion_integrada" name="txtSQLAutenticacion" runat="server" />
        <input type="radio" id="txtSQLAutenticacion_userpass" name="txtSQLAutenticacion" runat="server" />
        <input type="text" id="txtSQLUserId" runat="server" />
        <input type="password" id="txtSQLUserPassword" runat="server" />
        <input type="hidden" id="hdnSQLUserPassword" runat="server" />
        <input type="text" id="txtTrxId" runat="server" style="display:none" />
        <input type="text" id="txtUsId" runat="server" style="display:none" />
        <input type="text" id="txtProyectoId" runat="server" style="display:none" />
        <input type="text" id="txtProcesoId" runat="server" style="display:none" />
        <input type="text" id="txtOrigenDeDatosId" runat="server" style="display:none" />
        <input type="text" id="txtOrigenDeDatos" runat="server" style="display:none" />
        <input type="text" id="txtAtributosDeTablas" runat="server" style="display:none" />
        <input type="text" id="txtAtributosDeJalrevik" runat="server" style="display:none" />
        <input type="text" id="txtActividades" runat="server" style="display:none" />
        <input type="text" id="DatosCambiados" runat="server" style="display:none" />
        <input type="text" id="txtProyectoName" runat="server" />
        <button type="button" id="btnCrearProyecto" runat="server" onclick="return crearProyecto();">Crear proyecto</button>
        <input type="text" id="lblFileUploadName" runat="server" />
        <div id="btndownloadEnabled" runat="server"><button type="button" onclick="return descargarProceso();">Descargar proceso</button></div>
        <div id="btndownloadDisabled" runat="server" style="display:none"><button type="button" disabled="disabled">Descargar proceso</button></div>
        <button type="button" id="btnCrearProceso" runat="server" onclick="return crearProceso();">Adjuntar proceso</button>
        <input type="text" id="lblSQLServer" runat="server" />
        <button type="button" id="btnConectarBDServer" runat="server" onclick="return conectarBDServer();">Conectar al servidor</button>
        <asp:DropDownList ID="cboDataBases" runat="server" />
        <input type="text" id="lblBDName" runat="server" />
        <button type="button" id="btnGenerarBackEnd" runat="server" onclick="return generarBackEnd();">Generar back end</button>
        <div id="divDD" runat="server"></div>
        <asp:DropDownList ID="cboTablas" runat="server" onchange="return mostrarDiccionario();" />
        <button type="button" id="btnGuardarDD" runat="server" onclick="return guardarDD();">Guardar diccionario de datos</button>
        <div id="divActividades" runat="server"></div>
        <button type="button" id="btnNuevaActividad" runat="server" onclick="return nuevaActividad();">Nuevo formulario</button>
        <div id="divGeneracionApp" runat="server"></div>
        <input type="text" id="txtUltimaVersionGenerada" runat="server" />
        <button type="button" id="Button3" runat="server" onclick="return descargarUltimoZip();">Descargar último zip</button>
        <input type="text" id="txtUltimologForm" runat="server" />
        <button type="button" id="Button1" runat="server" onclick="return descargarLog(1);">Descargar log del formulario</button>
        <input type="text" id="txtUltimologFrontEnd" runat="server" />
        <button type="button" id="btnUltimologFrontEnd" runat="server" onclick="return descargarLog(2);">Descargar log del front end</button>
        <input type="text" id="txtUltimologAPI" runat="server" />
        <button type="button" id="btnUltimologAPI" runat="server" onclick="return descargarLog(3);">Descargar log de la API</button>
        <input type="text" id="txtUltimologPWA" runat="server" />
        <button type="button" id="btnUltimologPWA" runat="server" onclick="return descargarLog(4);">Descargar log de la PWA</button>
        <button type="button" id="btnGenerarApp" runat="server" onclick="return generarApp();">Generar aplicación</button>
        <button type="button" id="btnBackup" runat="server" onclick="return respaldarProyecto();">Respaldar proyecto</button>
        <button type="button" id="txtVolver" runat="server" onclick="return volver();">Volver</button>
    </form>
    <script type="text/javascript" src="EditProject.js"></script>
</body>
</html>
