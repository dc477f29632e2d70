<%@ Page Language="C#" AutoEventWireup="true" Inherits="StartFirstLogin, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="txtUsrId" runat="server" />
<asp:TextBox ID="txtOrgId" runat="server" />
<asp:TextBox ID="txtProfId" runat="server" />
<asp:TextBox ID="txtFirstDate" runat="server" />
<asp:TextBox ID="txtUsrLog" runat="server" />
<asp:TextBox ID="txtServer" runat="server" />
<asp:TextBox ID="txtSOVer" runat="server" />
<asp:TextBox ID="txtSoInfo" runat="server" />
<asp:TextBox ID="txtJalrevikVer" runat="server" />
</form>
</body>
</html>
