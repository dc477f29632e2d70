<%@ Page Language="C#" AutoEventWireup="true" Inherits="ServiceWindowWebSite, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="SvcWndWebSite" runat="server"></span>
<span id="spanSvcWndId" runat="server"></span>
<asp:TextBox ID="txtId" runat="server" />
<span id="spanSvcWndDes" runat="server"></span>
<asp:TextBox ID="txtDescripcion" runat="server" />
<span id="spanSvcWndTitle" runat="server"></span>
<asp:TextBox ID="txtTitulo" runat="server" />
<span id="spanSvcWndAcceso" runat="server"></span>
<asp:TextBox ID="txtAcceso" runat="server" />
<span id="spanSvcWndImg" runat="server"></span>
<asp:TextBox ID="txtImagen" runat="server" />
<span id="spanSvcWndType" runat="server"></span>
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="1" /><asp:ListItem Value="2" /></asp:DropDownList>
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click1" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
