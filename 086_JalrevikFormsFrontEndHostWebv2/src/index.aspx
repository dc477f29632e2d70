<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Jalrevik.Forms.FrontEnd.Host.Web.v2.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Jalrevik Forms - Proyectos</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="esAdministrador" value="<%= EsAdministrador %>" />
        <input type="text" id="txtTrxId" runat="server" style="display:none" />
        <input type="text" id="txtUsId" runat="server" style="display:none" />
        <input type="text" id="txtProyectoId" runat="server" style="display:none" />
        <input type="text" id="txtProcesoId" runat="server" style="display:none" />
        <h1>Proyectos</h1>
        <button type="button" id="Button2" runat="server" onclick="return nuevoProyecto();">Nuevo proyecto</button>
        <table id="tblProyectos"></table>
    </form>
    <script type="text/javascript" src="index.js"></script>
</body>
</html>
