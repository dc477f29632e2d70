<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.UsrManager.FrontEnd.OperationalUnits_OperationalUnit_AddUo, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<span id="spanUo" runat="server"></span>
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanAddUo" runat="server"></span>
<span id="spanUoId" runat="server"></span>
<asp:TextBox ID="txtUoId" runat="server" />
<span id="spanDescription" runat="server"></span>
<asp:TextBox ID="txtUoDescription" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<span id="spanAsigOrgs" runat="server"></span>
<asp:Button ID="btnUnCheckAllOrgs" runat="server" />
<asp:Button ID="btnCheckAllOrgs" runat="server" />
<asp:Button ID="btnReverseOrgs" runat="server" />
<asp:GridView ID="gridOrganizaciones" runat="server" EnableViewState="false" AutoGenerateColumns="false" OnRowCreated="gridOrg_RowCreated" OnRowDataBound="gridOrganizaciones_RowDataBound"><Columns><asp:BoundField DataField="OrgId" /><asp:BoundField DataField="OrgDescription" /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkSelOrg" runat="server" category="Organization" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPaging" runat="server"></div>
<span id="spanInformation" runat="server"></span>
<span id="spanPageOnetoOne" runat="server"></span>
<span id="spanCount" runat="server"></span>
<span id="spanOrgsPaging" runat="server"></span>
<asp:ObjectDataSource ID="objDataSourceOrg" runat="server" TypeName="Jalrevik.OrgInterface.Engine" SelectMethod="OrgGetAll" />
<asp:ObjectDataSource ID="objDataSourceOrgByUser" runat="server" TypeName="Jalrevik.OrgInterface.Engine" SelectMethod="OrgGetAllByUser" />
<asp:Button ID="btnOk2" runat="server" />
<asp:Button ID="btnCancel2" runat="server" />
</form>
</body>
</html>
