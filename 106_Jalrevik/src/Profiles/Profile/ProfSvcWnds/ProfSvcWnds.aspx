<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_ProfSvcWnds_ProfSvcWnds, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="frmAssignedSvcs" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<table><tr><td id="tdFilterCaption" runat="server"></td></tr></table>
<asp:Image ID="image" runat="server" />
<span id="spanAssingSvcs" runat="server"></span>
<asp:Image ID="img5" runat="server" />
<span id="spanServicesAssigned" runat="server"></span>
<asp:Button ID="btnUnCheckAll" runat="server" />
<asp:Button ID="btnCheckAll" runat="server" />
<asp:Button ID="btnReverse" runat="server" />
<asp:Panel ID="pnlFilterUnAssigned" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<span id="spanOrgId" runat="server"></span>
<asp:TextBox ID="txtOrgId" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" />
<asp:PlaceHolder ID="phCtl" runat="server" />
<asp:GridView ID="gridSvcs" runat="server" AutoGenerateColumns="false" OnDataBound="gridSvcs_DataBound" OnRowCreated="gridSvcs_RowCreated" DataSourceID="objDataSource"><Columns><asp:TemplateField><ItemTemplate><asp:HiddenField ID="hidId" runat="server" EnableViewState="false" Value='<%# Eval("SvcWndId") %>' /><asp:HiddenField ID="hidType" runat="server" EnableViewState="false" Value='<%# Eval("SvcWndType") %>' /><asp:Literal ID="ltrDescription" runat="server" EnableViewState="false" Text='<%# Eval("SvcWndDescription") %>' /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="objDataSource" runat="server" />
</form>
</body>
</html>
