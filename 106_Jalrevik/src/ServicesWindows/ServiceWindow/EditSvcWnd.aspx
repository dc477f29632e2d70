<%@ Page Language="C#" AutoEventWireup="true" Inherits="EditSvcWnd, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<span id="spanServices" runat="server"></span>
<asp:Panel ID="pnlActions" runat="server" />
<table id="tblOrgTabs" runat="server"></table>
<span id="spanaction" runat="server"></span>
<asp:Menu ID="mnuSvcWnd" runat="server" />
<asp:Panel ID="pnlEdit" runat="server" />
<iframe id="ContentArea" runat="server"></iframe>
</form>
</body>
</html>
