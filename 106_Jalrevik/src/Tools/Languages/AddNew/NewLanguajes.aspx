<%@ Page Language="C#" AutoEventWireup="true" Inherits="NewLanguajes, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:TextBox ID="txtLanguagesDes" runat="server" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
