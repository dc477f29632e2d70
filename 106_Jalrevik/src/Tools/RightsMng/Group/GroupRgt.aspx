<%@ Page Language="C#" AutoEventWireup="true" Inherits="Group, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:TextBox ID="txtGroupId" runat="server" />
<asp:TextBox ID="txtGroupDes" runat="server" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
