<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tools_RightsMng_Item_Item, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanItemExtRgtMgr" runat="server"></span>
<span id="spanItemMgrId" runat="server"></span>
<asp:TextBox ID="txtItemId" runat="server" />
<span id="spanItemMgrDes" runat="server"></span>
<asp:TextBox ID="txtItemDes" runat="server" />
<span id="spanItemMgrValue" runat="server"></span>
<asp:CheckBox ID="chkDefault" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
