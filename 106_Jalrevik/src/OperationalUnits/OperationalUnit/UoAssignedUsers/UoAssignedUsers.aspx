<%@ Page Language="C#" AutoEventWireup="true" Inherits="OperationalUnits_OperationalUnit_UoAssignedUsers_UoAssignedUsers, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnAplicarFiltroAssigned" runat="server" OnClick="btnAplicarFiltroAssigned_Click" />
<asp:Button ID="btnAplicarFiltroUnAssigned" runat="server" OnClick="btnAplicarFiltroUnAssigned_Click" />
<asp:Button ID="btnRefrescarAssigned" runat="server" OnClick="btnRefrescarAssigned_Click" />
<asp:Button ID="btnRefrescarUnAssigned" runat="server" OnClick="btnRefrescarUnAssigned_Click" />
<asp:Button ID="btnUnCheckAllUsersAsg" runat="server" />
<asp:Button ID="btnCheckAllUsersAsg" runat="server" />
<asp:Button ID="btnReverseUsersAsg" runat="server" />
<asp:TextBox ID="txtUserIdAssigned" runat="server" />
<asp:TextBox ID="txtFirstNameAssigned" runat="server" />
<asp:TextBox ID="txtLastNameAssigned" runat="server" />
<asp:GridView ID="gridAssignedUsers" runat="server" AutoGenerateColumns="false" OnDataBound="gridAssignedUsers_DataBound" OnPageIndexChanging="gridAssignedUsers_PageIndexChanging" OnRowCreated="gridAssignedUsers_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridOrg" runat="server" category="OrganizationAssigned" /><input type="checkbox" id="chkUnAssignedGridOrg" runat="server" category="OrganizationUnAssigned" /><asp:Label ID="lblOrgId" runat="server" /><asp:Label ID="lblOrgIdAssigned" runat="server" /><asp:GridView ID="gridAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnDataBound="gridAssignedOrgChild_DataBound" OnRowCreated="gridAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridOrg" runat="server" category="OrganizationAssigned" /><input type="checkbox" id="chkUnAssignedGridOrg" runat="server" category="OrganizationUnAssigned" /><asp:Label ID="lblOrgId" runat="server" /><asp:Label ID="lblOrgIdAssigned" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridUnAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridUnAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridOrg" runat="server" category="OrganizationAssigned" /><input type="checkbox" id="chkUnAssignedGridOrg" runat="server" category="OrganizationUnAssigned" /><asp:Label ID="lblOrgId" runat="server" /><asp:Label ID="lblOrgIdAssigned" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPagingAssinged" runat="server"></div>
<asp:Button ID="btnOk1" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel1" runat="server" />
<asp:Button ID="btnUnCheckAllUsersUnAsg" runat="server" />
<asp:Button ID="btnCheckAllUsersUnAsg" runat="server" />
<asp:Button ID="btnReverseUsersUnAsg" runat="server" />
<asp:TextBox ID="txtUserIdUnAssigned" runat="server" />
<asp:TextBox ID="txtFirstNameUnAssigned" runat="server" />
<asp:TextBox ID="txtLastNameUnAssigned" runat="server" />
<asp:GridView ID="gridUnAssignedUsers" runat="server" AutoGenerateColumns="false" OnDataBound="gridUnAssignedUsers_DataBound" OnPageIndexChanging="gridUnAssignedUsers_PageIndexChanging" OnRowCreated="gridUnAssignedUsers_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridOrg" runat="server" category="OrganizationAssigned" /><input type="checkbox" id="chkUnAssignedGridOrg" runat="server" category="OrganizationUnAssigned" /><asp:Label ID="lblOrgId" runat="server" /><asp:Label ID="lblOrgIdAssigned" runat="server" /><asp:GridView ID="gridAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnDataBound="gridAssignedOrgChild_DataBound" OnRowCreated="gridAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridOrg" runat="server" category="OrganizationAssigned" /><input type="checkbox" id="chkUnAssignedGridOrg" runat="server" category="OrganizationUnAssigned" /><asp:Label ID="lblOrgId" runat="server" /><asp:Label ID="lblOrgIdAssigned" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridUnAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridUnAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridOrg" runat="server" category="OrganizationAssigned" /><input type="checkbox" id="chkUnAssignedGridOrg" runat="server" category="OrganizationUnAssigned" /><asp:Label ID="lblOrgId" runat="server" /><asp:Label ID="lblOrgIdAssigned" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPagingUnAssigned" runat="server"></div>
<asp:Button ID="btnOk2" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel2" runat="server" />
</form>
</body>
</html>
