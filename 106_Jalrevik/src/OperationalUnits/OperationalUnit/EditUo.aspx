<%@ Page Language="C#" AutoEventWireup="true" Inherits="OperationalUnits_OperationalUnit_EditUo, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<span id="spanUo" runat="server"></span>
<asp:Label ID="lblUoId" runat="server" />
<asp:Panel ID="pnlActions" runat="server" />
<table id="tblUoTabs" runat="server"></table>
<span id="spanActions" runat="server"></span>
<asp:Menu ID="mnuUo" runat="server" />
<asp:Panel ID="pnlEdit" runat="server" />
<iframe id="ContentArea" runat="server"></iframe>
</form>
</body>
</html>
