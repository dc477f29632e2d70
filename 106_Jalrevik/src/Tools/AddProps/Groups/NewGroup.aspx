<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.UsrManager.FrontEnd.NewGroup, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanGrpExtProMgr" runat="server"></span>
<span id="spanIdNewGrpExtProp" runat="server"></span>
<asp:TextBox ID="txtGroupId" runat="server" />
<span id="spanDesNewGrpExtProp" runat="server"></span>
<asp:TextBox ID="txtGroupDes" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
