<%@ Page Language="C#" AutoEventWireup="true" Inherits="ServicesWindows, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnAgregar" runat="server" OnClick="btnAgregar_Click" />
<asp:Button ID="tmpBtnByLetter" runat="server" Text="*" OnClick="tmpBtnByLetter_Click" />
<span id="SpanSvcWvdTitle" runat="server"></span>
<asp:Panel ID="pnlFilter" runat="server" />
<span id="SvcWndFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnInidice" runat="server" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<span id="SpanSvcWndId" runat="server"></span>
<asp:TextBox ID="txtSrvWndId" runat="server" />
<span id="SpanSvcWndDesc" runat="server"></span>
<asp:TextBox ID="txtSrvWndDescription" runat="server" />
<asp:GridView ID="gridSrvWnd" runat="server" AutoGenerateColumns="false" OnDataBound="gridSrvWnd_DataBound" OnRowCreated="gridSrvWnd_RowCreated" DataSourceID="objDataSource"><Columns><asp:BoundField DataField="SvcWndId" /><asp:BoundField DataField="SvcWndType" /><asp:BoundField DataField="SvcWndDescription" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnEditSrvWnd" runat="server" OnClick="btnEditSrvWnd_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="objDataSource" runat="server" TypeName="Jalrevik.SrvWndInterface.Engine" />
</form>
</body>
</html>
