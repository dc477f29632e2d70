<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_EditProf, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblProfId" runat="server" />
<asp:Menu ID="mnuProf" runat="server" />
<iframe id="ContentArea" runat="server"></iframe>
</form>
</body>
</html>
