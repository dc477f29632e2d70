<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.UsrManager.FrontEnd.Organizations_Organization_OrgDefinition_OrgDefinition, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanEditOrg" runat="server"></span>
<span id="spanOrgId" runat="server"></span>
<asp:TextBox ID="txtOrgId" runat="server" />
<span id="spanDescription" runat="server"></span>
<asp:TextBox ID="txtOrgDescription" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
