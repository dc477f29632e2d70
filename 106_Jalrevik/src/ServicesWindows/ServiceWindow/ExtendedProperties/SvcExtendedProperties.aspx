<%@ Page Language="C#" AutoEventWireup="true" Inherits="SvcExtendedProperties, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanSvcWndExtProp" runat="server"></span>
<span id="spanSvcWndId" runat="server"></span>
<asp:TextBox ID="txtSvcId" runat="server" />
<span id="spanSvcWndQuery" runat="server"></span>
<asp:CheckBox ID="chkAddQs" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
