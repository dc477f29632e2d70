<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default, JALREVIK.BPMSuite.Login.FrontEnd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>JALREVIK Login</title></head>
<body>
<form id="form1" runat="server">
  <asp:Image ID="imgLogo" runat="server" />
  <table>
    <tr>
      <td><asp:Label ID="lblUsername" runat="server" Text="Usuario" AssociatedControlID="txtUsername" /></td>
      <td><asp:TextBox ID="txtUsername" runat="server" />
        <asp:Image ID="imgBtnBlankUserName" runat="server" />
        <asp:RequiredFieldValidator ID="valUsername" runat="server" ControlToValidate="txtUsername" ErrorMessage="Ingrese el usuario" Text="*" /></td>
    </tr>
    <tr>
      <td><asp:Label ID="lblPassword" runat="server" Text="Contrase&ntilde;a" AssociatedControlID="txtPassword" /></td>
      <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:ImageButton ID="btnLogin" runat="server" AlternateText="Ingresar" OnClick="btnLogin_Click" />
        <asp:RequiredFieldValidator ID="valPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Ingrese la contrase&ntilde;a" Text="*" /></td>
    </tr>
    <tr id="trDomain" runat="server" visible="false">
      <td><asp:Label ID="lblDomain" runat="server" Text="Dominio" AssociatedControlID="txtDomain" /></td>
      <td><asp:TextBox ID="txtDomain" runat="server" />
        <asp:Image ID="imgBtnBlankDoamin" runat="server" />
        <asp:RequiredFieldValidator ID="valDomain" runat="server" ControlToValidate="txtDomain" ErrorMessage="Ingrese el dominio" Text="*" /></td>
    </tr>
    <tr id="trRemember" runat="server">
      <td><asp:CheckBox ID="chkRemember" runat="server" /></td>
      <td><asp:Label ID="lblRemember" runat="server" Text="Recordarme" AssociatedControlID="chkRemember" /></td>
    </tr>
    <tr id="trReCaptcha" runat="server">
      <td colspan="2">
        <% if (ShowCaptcha) { %><script src="<%= System.Configuration.ConfigurationManager.AppSettings["SiteReCaptchaUrl"] %>"></script><% } %>
        <span id="lblReCaptchaMessage" runat="server"></span></td>
    </tr>
  </table>
  <asp:ValidationSummary ID="valSummary" runat="server" />
</form>
</body>
</html>
