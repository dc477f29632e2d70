<%@ Page Language="C#" AutoEventWireup="true" Inherits="ToolsWebSite, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanWebSieSetupTitle" runat="server"></span>
<span id="spanTVProf" runat="server"></span>
<asp:CheckBox ID="chkTreePrf" runat="server" />
<span id="spanTVProfByOrg" runat="server"></span>
<asp:CheckBox ID="chkTreePrfByOrg" runat="server" />
<span id="spanTVExpan" runat="server"></span>
<asp:CheckBox ID="chkTreeExp" runat="server" />
<span id="spanInboxLaunchFnc" runat="server"></span>
<asp:CheckBox ID="chkInstBlock" runat="server" />
<span id="spanIELogin" runat="server"></span>
<asp:CheckBox ID="chkCHeckIE" runat="server" />
<span id="spanInboxCant" runat="server"></span>
<asp:TextBox ID="txtCantInstInbox" runat="server" />
<span id="spanCnnCant" runat="server"></span>
<asp:TextBox ID="txtCantCnn" runat="server" />
<span id="spanUsrCant" runat="server"></span>
<asp:TextBox ID="txtCantUsr" runat="server" />
<span id="spanLotsCant" runat="server"></span>
<asp:TextBox ID="txtCantLots" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
