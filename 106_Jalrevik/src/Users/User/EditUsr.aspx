<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_EditUsr, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblIdUser" runat="server" />
<asp:Menu ID="mnuUsr" runat="server" />
<iframe id="ContentArea" runat="server"></iframe>
</form>
</body>
</html>
