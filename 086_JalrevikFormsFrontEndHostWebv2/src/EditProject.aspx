<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditProject.aspx.cs" Inherits="Jalrevik.Forms.FrontEnd.Host.Web.v2.EditProject" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Jalrevik Forms - Proyecto</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="esAdministrador" value="<%= EsAdministrador %>" />
        <input type="text" id="txtFileUploadName" runat="server" />
        <input type="text" id="txtSQLServer" runat="server" />
        <input type="radio" id="txtSQLAutenticacion_integrada" name="txtSQLAutenticacion" runat="server" />
        <input type="radio" id="txtSQLAutenticacion_userpass" name="txtSQLAutenticacion" runat="server" />
        <input type="text" id="txtSQLUserId" runat="server" />
        <input type="password" id="txtSQLUserPassword" runat="server" />
        <input type="hidden" id="hdnSQLUserPassword" runat="server" />
        <input type="text" id="txtTrxId" runat="server" />
        <input type="text" id="txtUsId" runat="server" />
        <input type="text" id="txtProyectoId" runat="server" />
        <input type="text" id="txtProcesoId" runat="server" />
        <input type="text" id="txtOrigenDeDatosId" runat="server" />
        <input type="text" id="txtOrigenDeDatos" runat="server" />
        <input type="text" id="txtAtributosDeTablas" runat="server" />
        <input type="text" id="txtAtributosDeJalrevik" runat="server" />
        <input type="text" id="txtActividades" runat="server" />
        <input type="text" id="DatosCambiados" runat="server" />
        <input type="text" id="txtProyectoName" runat="server" />
        <button type="button" id="btnCrearProyecto" runat="server">btnCrearProyecto</button>
        <input type="text" id="lblFileUploadName" runat="server" />
        <div id="btndownloadEnabled" runat="server"></div>
        <div id="btndownloadDisabled" runat="server"></div>
        <button type="button" id="btnCrearProceso" runat="server">btnCrearProceso</button>
        <input type="text" id="lblSQLServer" runat="server" />
        <button type="button" id="btnConectarBDServer" runat="server">btnConectarBDServer</button>
        <asp:DropDownList ID="cboDataBases" runat="server" />
        <input type="text" id="lblBDName" runat="server" />
        <button type="button" id="btnGenerarBackEnd" runat="server">btnGenerarBackEnd</button>
        <div id="divDD" runat="server"></div>
        <asp:DropDownList ID="cboTablas" runat="server" />
        <button type="button" id="btnGuardarDD" runat="server">btnGuardarDD</button>
        <div id="divActividades" runat="server"></div>
        <button type="button" id="btnNuevaActividad" runat="server">btnNuevaActividad</button>
        <div id="divGeneracionApp" runat="server"></div>
        <input type="text" id="txtUltimaVersionGenerada" runat="server" />
        <button type="button" id="Button3" runat="server">Button3</button>
        <input type="text" id="txtUltimologForm" runat="server" />
        <button type="button" id="Button1" runat="server">Button1</button>
        <input type="text" id="txtUltimologFrontEnd" runat="server" />
        <button type="button" id="btnUltimologFrontEnd" runat="server">btnUltimologFrontEnd</button>
        <input type="text" id="txtUltimologAPI" runat="server" />
        <button type="button" id="btnUltimologAPI" runat="server">btnUltimologAPI</button>
        <input type="text" id="txtUltimologPWA" runat="server" />
        <button type="button" id="btnUltimologPWA" runat="server">btnUltimologPWA</button>
        <button type="button" id="btnGenerarApp" runat="server">btnGenerarApp</button>
        <button type="button" id="btnBackup" runat="server">btnBackup</button>
        <button type="button" id="txtVolver" runat="server">txtVolver</button>
    </form>
</body>
</html>
