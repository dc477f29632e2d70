<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organizations, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<asp:Button ID="tmpBtnByLetter" runat="server" Text="*" OnClick="tmpBtnByLetter_Click" />
<asp:TextBox ID="txtOrgId" runat="server" />
<asp:TextBox ID="txtOrgDescription" runat="server" />
<asp:Button ID="btnAgregar" runat="server" OnClick="btnAgregar_Click" />
<asp:GridView ID="gridOrg" runat="server" AllowPaging="true" AutoGenerateColumns="false" OnDataBound="gridOrg_DataBound" OnRowCreated="gridOrg_RowCreated" DataSourceID="objDataSource"><Columns><asp:BoundField DataField="OrgId" /><asp:BoundField DataField="OrgDescription" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnDeleteOrg" runat="server" OnClick="btnDeleteOrg_Click" /><asp:Button ID="btnEditOrg" runat="server" OnClick="btnEditOrg_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPaging" runat="server"></div>
<asp:ObjectDataSource ID="objDataSource" runat="server" TypeName="Jalrevik.OrgInterface.Engine" />
</form>
</body>
</html>
