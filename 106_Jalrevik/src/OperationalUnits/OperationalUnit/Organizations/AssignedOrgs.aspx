<%@ Page Language="C#" AutoEventWireup="true" Inherits="OperationalUnits_OperationalUnit_Organizations_AssignedOrgs, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="frmAssignedOrgs" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<table><tr><td id="tdFilterCaption" runat="server"></td></tr></table>
<asp:Image ID="image" runat="server" />
<span id="spanAssingOrgs" runat="server"></span>
<asp:Image ID="img5" runat="server" />
<span id="spanOrgsUnAssigned" runat="server"></span>
<asp:Button ID="btnUnCheckAllOrgsUnAsg" runat="server" />
<asp:Button ID="btnCheckAllOrgsUnAsg" runat="server" />
<asp:Button ID="btnReverseOrgsUnAsg" runat="server" />
<asp:Panel ID="pnlFilterUnAssigned" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltroUnAssigned" runat="server" OnClick="btnAplicarFiltroUnAssigned_Click" />
<asp:Button ID="btnRefrescarUnAssigned" runat="server" OnClick="btnRefrescarUnAssigned_Click" />
<span id="spanOrgIdUnAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgIdUnAssigned" runat="server" />
<span id="spanDescriptionUnAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgDescriptionUnAssigned" runat="server" />
<div id="divPagingUnAssigned" runat="server"></div>
<span id="spanInformation" runat="server"></span>
<span id="spanPageOnetoOne" runat="server"></span>
<span id="spanCount" runat="server"></span>
<span id="spanOrgs" runat="server"></span>
<asp:Button ID="btnOk1" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel1" runat="server" />
<asp:Image ID="img9" runat="server" />
<span id="spanOrgsAssigned" runat="server"></span>
<asp:Button ID="btnUnCheckAllOrgsAsg" runat="server" />
<asp:Button ID="btnCheckAllOrgsAsg" runat="server" />
<asp:Button ID="btnReverseOrgsAsg" runat="server" />
<asp:Panel ID="pnlFilterAssigned" runat="server" />
<span id="spanFilter2" runat="server"></span>
<asp:Button ID="btnAplicarFiltroAssigned" runat="server" OnClick="btnAplicarFiltroAssigned_Click" />
<asp:Button ID="btnRefrescarAssigned" runat="server" OnClick="btnRefrescarAssigned_Click" />
<span id="spanOrgIdAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgIdAssigned" runat="server" />
<span id="spanDescriptionAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgDescriptionAssigned" runat="server" />
<div id="divPagingAssinged" runat="server"></div>
<span id="spanInformation2" runat="server"></span>
<span id="spanPageOneToOne2" runat="server"></span>
<span id="spanCount2" runat="server"></span>
<span id="spanOrgs2" runat="server"></span>
<asp:Button ID="btnOk2" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel2" runat="server" />
<asp:GridView ID="gridUnAssignedOrg" runat="server" AutoGenerateColumns="false" OnDataBound="gridUnAssignedOrg_DataBound" OnRowCreated="gridUnAssignedOrg_RowCreated" DataSourceID="objDataSourceUnAssigned"><Columns><asp:BoundField DataField="OrgDescription" /><asp:BoundField DataField="OrgId" /><asp:TemplateField><ItemTemplate><asp:TextBox ID="txtUnAssignedOrgUoDescription" runat="server" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkGridUnAssignedOrg" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="objDataSourceUnAssigned" runat="server" />
<asp:GridView ID="gridAssignedOrg" runat="server" AutoGenerateColumns="false" OnRowCreated="gridAssignedOrg_RowCreated" OnDataBound="gridAssingedOrg_DataBound" DataSourceID="objDataSourceAssigned"><Columns><asp:BoundField DataField="OrgDescription" /><asp:BoundField DataField="OrgId" /><asp:TemplateField><ItemTemplate><asp:TextBox ID="txtAssignedOrgUoDescription" runat="server" Text='<%# Eval("OrgUoDescription") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkGridAssignedOrg" runat="server" Checked="true" category="OrganizationAssigned" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="objDataSourceAssigned" runat="server" />
</form>
</body>
</html>
