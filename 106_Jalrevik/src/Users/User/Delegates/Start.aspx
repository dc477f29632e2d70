<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_Delegates_Start, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnAplicarFiltroDeleg" runat="server" OnClick="btnAplicarFiltroDeleg_Click" />
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnRefrescarDeleg" runat="server" OnClick="btnRefrescarDeleg_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<asp:TextBox ID="txtUsrId" runat="server" />
<asp:TextBox ID="txtUsrFirstName" runat="server" />
<asp:TextBox ID="txtUsrLastName" runat="server" />
<asp:TextBox ID="txtUsrEMail" runat="server" />
<asp:DropDownList ID="cboUsrGenero" runat="server"><asp:ListItem Value="ALL" /><asp:ListItem Value="F" /><asp:ListItem Value="M" /></asp:DropDownList>
<asp:GridView ID="gridNoDelegates" runat="server" AutoGenerateColumns="false" OnDataBound="gridNoDelegates_DataBound" OnRowCreated="gridNoDelegates_RowCreated" DataSourceID="oDSNoDelegates"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelDelegate" runat="server" /><asp:CheckBox ID="chkSelNoDelegate" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="oDSNoDelegates" runat="server" TypeName="Jalrevik.UsrInterface.Engine" />
<asp:TextBox ID="txtDelegUsrId" runat="server" />
<asp:TextBox ID="txtDelegFirstName" runat="server" />
<asp:TextBox ID="txtDelegLastName" runat="server" />
<asp:TextBox ID="txtDelegMail" runat="server" />
<asp:DropDownList ID="cboDelegGenero" runat="server"><asp:ListItem Value="ALL" /><asp:ListItem Value="F" /><asp:ListItem Value="M" /></asp:DropDownList>
<asp:GridView ID="gridDelegates" runat="server" AutoGenerateColumns="false" OnDataBound="gridDelegates_DataBound" OnRowCreated="gridDelegates_RowCreated" DataSourceID="oDSDelegates"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelDelegate" runat="server" /><asp:CheckBox ID="chkSelNoDelegate" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="oDSDelegates" runat="server" TypeName="Jalrevik.UsrInterface.Engine" />
<asp:Button ID="btnCancel1" runat="server" />
<asp:Button ID="btnCancel2" runat="server" />
</form>
</body>
</html>
