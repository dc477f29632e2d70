<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AddProf, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<span id="spanProf" runat="server"></span>
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanAddProf" runat="server"></span>
<span id="spanProfId" runat="server"></span>
<asp:TextBox ID="txtProfId" runat="server" />
<span id="spanDescription" runat="server"></span>
<asp:TextBox ID="txtProfDescription" runat="server" />
<span id="spanOrganizationalProf" runat="server"></span>
<asp:CheckBox ID="chkOrganizationalProf" runat="server" />
<span id="spanReportTo" runat="server"></span>
<asp:DropDownList ID="ddlReportTo" runat="server" />
<asp:Button ID="btnChart" runat="server" />
<iframe id="iFrameOrgChart" runat="server"></iframe>
<asp:Button ID="btnOk1" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel1" runat="server" OnClick="btnCancel_Click" />
<asp:Image ID="img5" runat="server" />
<span id="spanUosTitle" runat="server"></span>
<asp:Button ID="btnUnCheckAllUos" runat="server" />
<asp:Button ID="btnCheckAllUos" runat="server" />
<asp:Button ID="btnReverseUos" runat="server" />
<asp:Panel ID="pnlFilter2" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<span id="spanOrgId" runat="server"></span>
<asp:TextBox ID="txtOrgId" runat="server" />
<span id="spanOrgDescription" runat="server"></span>
<asp:TextBox ID="txtOrgDescription" runat="server" />
<asp:GridView ID="gridOrg" runat="server" EnableViewState="false" AllowPaging="true" AutoGenerateColumns="false" OnDataBound="gridOrg_DataBound" OnPageIndexChanging="gridOrg_PageIndexChanging" OnRowCreated="gridOrg_RowCreated"><Columns><asp:BoundField DataField="OrgId" /><asp:BoundField DataField="OrgDescription" /><asp:TemplateField><ItemTemplate><asp:GridView ID="gridChild" runat="server" DataSource='<%# Eval("OperationalUnitsCollection") %>' AutoGenerateColumns="false" OnDataBound="gridChild_DataBound" OnRowCreated="gridChild_RowCreated"><Columns><asp:BoundField DataField="UoId" /><asp:BoundField DataField="UoDescription" /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkUo" runat="server" category="OperationalUnit" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><input type="radio" id="rdoDefault" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPaging" runat="server"></div>
<span id="spanInformation" runat="server"></span>
<span id="spanPageOnetoOne" runat="server"></span>
<span id="spanCount" runat="server"></span>
<span id="spanUosPaging" runat="server"></span>
<asp:Button ID="btnOk2" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel2" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
