<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tools_RightsMng_Export_Export, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:TextBox ID="txtNombre" runat="server" />
</form>
</body>
</html>
