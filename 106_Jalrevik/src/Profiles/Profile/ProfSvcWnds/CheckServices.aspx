<%@ Page Language="C#" AutoEventWireup="true" Inherits="CheckServices, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanTitle" runat="server"></span>
<span id="spanCheckServices" runat="server"></span>
</form>
</body>
</html>
