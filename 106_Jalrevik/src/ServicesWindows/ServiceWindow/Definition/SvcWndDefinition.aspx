<%@ Page Language="C#" AutoEventWireup="true" Inherits="SvcWndDefinition, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="SvcWndEditService" runat="server"></span>
<span id="SpanSvcWndId" runat="server"></span>
<asp:TextBox ID="txtSvcWndId" runat="server" />
<span id="SpanSvcWndDes" runat="server"></span>
<asp:TextBox ID="txtSvcWndDes" runat="server" />
<span id="SpanSvcWndType" runat="server"></span>
<asp:DropDownList ID="ddlType" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
