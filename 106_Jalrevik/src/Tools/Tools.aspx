<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrontEndLayer_Jalrevik.UserManager.NavTabs.Tools_Tools, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<span id="spanToolsTitle" runat="server"></span>
<table id="tblOrgTabs" runat="server"></table>
<span id="spanTools" runat="server"></span>
<asp:Menu ID="mnuSvcWnd" runat="server" />
<asp:Panel ID="pnlEdit" runat="server" />
<iframe id="ContentArea" runat="server"></iframe>
</form>
</body>
</html>
