<%@ Page Language="C#" AutoEventWireup="true" Inherits="JALREVIK.BPMSuite.Login.FrontEnd.ChangePwd, JALREVIK.BPMSuite.Login.FrontEnd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>JALREVIK Login</title>
<script type="text/javascript">
  function ValidateData(current, pwd, confirm) { return pwd.value == confirm.value; }
  function ValidateMinLength(source, args) {
    var pwd = document.getElementById('<%= txtNewPassword.ClientID %>');
    args.IsValid = args.Value.length >= parseInt(pwd.getAttribute('MinLength') || '0');
  }
</script>
</head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="lblHeader" runat="server" Text="Cambio de contrase&ntilde;a" />
  <table>
    <tr><td><asp:Label ID="lblUserID" runat="server" Text="Usuario" /></td>
      <td><asp:TextBox ID="txtUserID" runat="server" ReadOnly="true" /></td></tr>
    <tr><td><asp:Label ID="lblCurrentPassword" runat="server" Text="Contrase&ntilde;a actual" /></td>
      <td><asp:TextBox ID="txtCurrentPassword" runat="server" TextMode="Password" /></td></tr>
    <tr><td><asp:Label ID="lblNewPassword" runat="server" Text="Nueva contrase&ntilde;a" /></td>
      <td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" />
        <asp:CustomValidator ID="CustomValidatorMin" runat="server" ControlToValidate="txtNewPassword" ClientValidationFunction="ValidateMinLength" Text="*" /></td></tr>
    <tr><td><asp:Label ID="lblConfirmNewPassword" runat="server" Text="Confirmar contrase&ntilde;a" /></td>
      <td><asp:TextBox ID="txtConfirmNewPassword" runat="server" TextMode="Password" /></td></tr>
  </table>
  <asp:Literal ID="FailureText" runat="server" />
  <asp:Button ID="btnAcept" runat="server" Text="Aceptar" OnClick="btnAcept_Click" />
  <asp:Button ID="btnContinuar" runat="server" Text="Continuar" Visible="false" OnClick="btnContinuar_Click" CausesValidation="false" />
  <asp:HiddenField ID="hidRedirUrl" runat="server" />
  <asp:HiddenField ID="hidPwd" runat="server" />
</form>
</body>
</html>
