<%@ Page Language="C#" AutoEventWireup="true" Inherits="Import, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<table><tr><td id="tdFilterCaption" runat="server"></td></tr></table>
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanImportExtRgt" runat="server"></span>
<span id="spanPathImportExtRgt" runat="server"></span>
<asp:FileUpload ID="FlUpXML" runat="server" />
<span id="spanImportExtRgtOp" runat="server"></span>
<asp:RadioButtonList ID="rblOption" runat="server"><asp:ListItem Value="0" Selected="True" /><asp:ListItem Value="1" /></asp:RadioButtonList>
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
