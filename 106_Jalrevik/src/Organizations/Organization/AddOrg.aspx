<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.UsrManager.FrontEnd.Organizations_Organization_AddOrg, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<span id="spanOrg" runat="server"></span>
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanAddOrg" runat="server"></span>
<span id="spanOrgId" runat="server"></span>
<asp:TextBox ID="txtOrgId" runat="server" />
<span id="spanDescription" runat="server"></span>
<asp:TextBox ID="txtOrgDescription" runat="server" />
<asp:Button ID="btnOk1" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel1" runat="server" />
<asp:Image ID="img5" runat="server" />
<span id="spanUosTitle" runat="server"></span>
<asp:Button ID="btnUnCheckAllUsers" runat="server" />
<asp:Button ID="btnCheckAllUsers" runat="server" />
<asp:Button ID="btnReverseUsers" runat="server" />
<asp:Panel ID="pnlFilter2" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<span id="spanUsrId" runat="server"></span>
<asp:TextBox ID="txtUsrId" runat="server" />
<span id="spanUsrFirstName" runat="server"></span>
<asp:TextBox ID="txtUsrFirstName" runat="server" />
<span id="spanUsrLastName" runat="server"></span>
<asp:TextBox ID="txtUsrLastName" runat="server" />
<span id="spanEMail" runat="server"></span>
<asp:TextBox ID="txtUsrEMail" runat="server" />
<span id="spanGenero" runat="server"></span>
<asp:DropDownList ID="cboUsrGenero" runat="server"><asp:ListItem Value="ALL" /><asp:ListItem Value="F" /><asp:ListItem Value="M" /></asp:DropDownList>
<div id="divPaging" runat="server"></div>
<span id="spanInformation" runat="server"></span>
<span id="spanPageOnetoOne" runat="server"></span>
<span id="spanCount" runat="server"></span>
<span id="spanUsers" runat="server"></span>
<asp:Button ID="btnOk2" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel2" runat="server" />
<asp:GridView ID="gridUsers" runat="server" EnableViewState="false" AutoGenerateColumns="false" OnDataBound="gridUsers_DataBound" OnRowCreated="gridUsers_RowCreated" OnRowDataBound="gridUsers_RowDataBound" DataSourceID="objDataSourceUsers"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkGridUser" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="objDataSourceUsers" runat="server" />
</form>
</body>
</html>
