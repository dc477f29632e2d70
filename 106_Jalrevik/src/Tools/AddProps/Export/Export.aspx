<%@ Page Language="C#" AutoEventWireup="true" Inherits="Export, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<table><tr><td id="tdFilterCaption" runat="server"></td></tr></table>
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanExportExtProp" runat="server"></span>
<span id="spanChoosePathExtProp" runat="server"></span>
<asp:TextBox ID="txtNombre" runat="server" />
<asp:FileUpload ID="FlUpXML" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
