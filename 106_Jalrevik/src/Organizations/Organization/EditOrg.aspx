<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.UsrManager.FrontEnd.Organizations_Organization_EditOrg, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<span id="spanOrg" runat="server"></span>
<asp:Panel ID="pnlActions" runat="server" />
<table id="tblOrgTabs" runat="server"></table>
<span id="spanActions" runat="server"></span>
<asp:Menu ID="mnuOrg" runat="server" />
<asp:Panel ID="pnlEdit" runat="server" />
<iframe id="ContentArea" runat="server"></iframe>
</form>
</body>
</html>
