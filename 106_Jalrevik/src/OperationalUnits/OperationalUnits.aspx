<%@ Page Language="C#" AutoEventWireup="true" Inherits="OperationalUnits_OperationalUnits, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<asp:TextBox ID="txtUoId" runat="server" />
<asp:TextBox ID="txtUoDescription" runat="server" />
<asp:Button ID="btnAgregar" runat="server" OnClick="btnAgregar_Click" />
<asp:GridView ID="gridUo" runat="server" AllowPaging="true" AutoGenerateColumns="false" OnDataBound="gridUo_DataBound" OnRowCreated="gridUo_RowCreated" DataSourceID="objDataSource"><Columns><asp:BoundField DataField="UoId" /><asp:BoundField DataField="UoDescription" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnDeleteUo" runat="server" OnClick="btnDeleteUo_Click" /><asp:Button ID="btnEditUo" runat="server" OnClick="btnEditUo_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPaging" runat="server"></div>
<asp:ObjectDataSource ID="objDataSource" runat="server" TypeName="Jalrevik.UoInterface.Engine" />
</form>
</body>
</html>
