<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.UsrManager.FrontEnd.NewItem, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanNewItemTitle" runat="server"></span>
<span id="spanNewItemIdExtProp" runat="server"></span>
<asp:TextBox ID="txtItemId" runat="server" />
<span id="spanNewItemDesExtProp" runat="server"></span>
<asp:TextBox ID="txtItemDes" runat="server" />
<span id="spanNewItemDefaultExtProp" runat="server"></span>
<asp:TextBox ID="txtItemValue" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
