<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AssignedUos_AssignedUos, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="frmAssignedUos" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<table><tr><td id="tdFilterCaption" runat="server"></td></tr></table>
<asp:Image ID="image" runat="server" />
<span id="spanAssingUos" runat="server"></span>
<asp:Image ID="img5" runat="server" />
<span id="spanUosUnAssigned" runat="server"></span>
<asp:Button ID="btnUnCheckAllUosUnAsg" runat="server" />
<asp:Button ID="btnCheckAllUosUnAsg" runat="server" />
<asp:Button ID="btnReverseUosUnAsg" runat="server" />
<asp:Panel ID="pnlFilterUnAssigned" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltroUnAssigned" runat="server" OnClick="btnAplicarFiltroUnAssigned_Click" />
<asp:Button ID="btnRefrescarUnAssigned" runat="server" OnClick="btnRefrescarUnAssigned_Click" />
<span id="spanOrgIdUnAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgIdUnAssigned" runat="server" />
<span id="spanDescriptionUnAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgDescriptionUnAssigned" runat="server" />
<asp:GridView ID="gridUnAssignedOrg" runat="server" AutoGenerateColumns="false" OnDataBound="gridUnAssignedOrg_DataBound" OnPageIndexChanging="gridUnAssignedOrg_PageIndexChanging" OnRowCreated="gridUnAssignedOrg_RowCreated"><Columns><asp:BoundField DataField="OrgId" /><asp:BoundField DataField="OrgDescription" /><asp:TemplateField><ItemTemplate><asp:GridView ID="gridUnAssignedOrgChild" runat="server" DataSource='<%# Eval("OperationalUnitsCollection") %>' AutoGenerateColumns="false" OnDataBound="gridUnAssignedOrgChild_DataBound" OnRowCreated="gridUnAssignedOrgChild_RowCreated"><Columns><asp:BoundField DataField="UoId" /><asp:BoundField DataField="UoDescription" /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkUo" runat="server" category="OperationalUnitUnAssigned" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><input type="radio" id="rdoDefault" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPagingUnAssigned" runat="server"></div>
<span id="spanInformation" runat="server"></span>
<span id="spanPageOnetoOne" runat="server"></span>
<span id="spanCount" runat="server"></span>
<span id="spanUos" runat="server"></span>
<asp:Button ID="btnOk1" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel1" runat="server" />
<asp:Image ID="img9" runat="server" />
<span id="spanUosAssigned" runat="server"></span>
<asp:Button ID="btnUnCheckAllUosAsg" runat="server" />
<asp:Button ID="btnCheckAllUosAsg" runat="server" />
<asp:Button ID="btnReverseUosAsg" runat="server" />
<asp:Panel ID="pnlFilterAssigned" runat="server" />
<span id="spanFilter2" runat="server"></span>
<asp:Button ID="btnAplicarFiltroAssigned" runat="server" OnClick="btnAplicarFiltroAssigned_Click" />
<asp:Button ID="btnRefrescarAssigned" runat="server" OnClick="btnRefrescarAssigned_Click" />
<span id="spanOrgIdAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgIdAssigned" runat="server" />
<span id="spanDescriptionAssigned" runat="server"></span>
<asp:TextBox ID="txtOrgDescriptionAssigned" runat="server" />
<asp:GridView ID="gridAssignedOrg" runat="server" AutoGenerateColumns="false" OnDataBound="gridAssignedOrg_DataBound" OnPageIndexChanging="gridAssignedOrg_PageIndexChanging" OnRowCreated="gridAssignedOrg_RowCreated"><Columns><asp:BoundField DataField="OrgId" /><asp:BoundField DataField="OrgDescription" /><asp:TemplateField><ItemTemplate><asp:GridView ID="gridAssignedOrgChild" runat="server" DataSource='<%# Eval("OperationalUnitsCollection") %>' AutoGenerateColumns="false" OnDataBound="gridAssignedOrgChild_DataBound" OnRowCreated="gridAssignedOrgChild_RowCreated"><Columns><asp:BoundField DataField="UoId" /><asp:BoundField DataField="UoDescription" /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkUo" runat="server" checked="checked" category="OperationalUnitAssigned" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><input type="radio" id="rdoDefault" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<input type="hidden" id="hidOrgIdUoId" runat="server" />
<div id="divPagingAssinged" runat="server"></div>
<span id="spanInformation2" runat="server"></span>
<span id="spanPageOneToOne2" runat="server"></span>
<span id="spanCount2" runat="server"></span>
<span id="spanUos2" runat="server"></span>
<asp:Button ID="btnOk2" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel2" runat="server" />
</form>
</body>
</html>
