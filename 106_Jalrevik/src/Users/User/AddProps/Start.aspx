<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_AddProps_Start, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
</form>
</body>
</html>
