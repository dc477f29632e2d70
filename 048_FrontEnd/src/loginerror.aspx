<%@ Page Language="C#" AutoEventWireup="true" Inherits="loginerror, JALREVIK.BPMSuite.Login.FrontEnd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>JALREVIK Login</title></head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="lblLoginTitle" runat="server" Text="Error de ingreso" />
  <table>
    <tr><td><asp:Label ID="lblMessageTitle" runat="server" Text="Mensaje" /></td>
      <td><asp:TextBox ID="txtMessageTitle" runat="server" ReadOnly="true" /></td></tr>
    <tr><td><asp:Label ID="lblMessageType" runat="server" Text="Tipo" /></td>
      <td><asp:TextBox ID="txtType" runat="server" ReadOnly="true" /></td></tr>
    <tr><td><asp:Label ID="lblMessageBody" runat="server" Text="Descripci&oacute;n" /></td>
      <td><asp:TextBox ID="txtDescription" runat="server" ReadOnly="true" TextMode="MultiLine" /></td></tr>
  </table>
  <asp:Button ID="btnBack" runat="server" Text="Volver" OnClick="btnBack_Click" />
</form>
</body>
</html>
