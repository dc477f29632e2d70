<%@ Page Language="C#" AutoEventWireup="true" Inherits="Change, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanImage" runat="server"></span>
<span id="spanid" runat="server"></span>
<asp:TextBox ID="txtUsrId" runat="server" />
<span id="spanselectimg" runat="server"></span>
<asp:FileUpload ID="FileUploadImg" runat="server" />
<asp:RegularExpressionValidator ID="RegExpValidImg" runat="server" ControlToValidate="FileUploadImg" ValidationExpression=".*\.(jpg|JPG|jpeg|JPEG|gif|GIF|png|PNG|bmp|BMP)$" />
<span id="spanimg" runat="server"></span>
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
