<%@ Page Language="C#" AutoEventWireup="true" Inherits="Account, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanAdminCuentas" runat="server"></span>
<span id="spanUsrId" runat="server"></span>
<asp:TextBox ID="txtUsrId" runat="server" />
<span id="spanLock" runat="server"></span>
<asp:CheckBox ID="chkBloqueada" runat="server" />
<span id="spanNextLogin" runat="server"></span>
<asp:CheckBox ID="chkCambiar" runat="server" />
<span id="spanExpire" runat="server"></span>
<asp:TextBox ID="txtDiasExp" runat="server" />
<asp:RangeValidator ID="RangeValidatorDias" runat="server" ControlToValidate="txtDiasExp" Type="Integer" MinimumValue="0" MaximumValue="9999" />
<span id="spanIntentos" runat="server"></span>
<asp:TextBox ID="txtIntentos" runat="server" />
<asp:RangeValidator ID="RangeValidatorIntentos" runat="server" ControlToValidate="txtIntentos" Type="Integer" MinimumValue="0" MaximumValue="9999" />
<span id="spanpwdLargoMin" runat="server"></span>
<asp:TextBox ID="txtLongitudPassMin" runat="server" />
<asp:RangeValidator ID="RangeValidatorLongMin" runat="server" ControlToValidate="txtLongitudPassMin" Type="Integer" MinimumValue="1" MaximumValue="255" />
<span id="spanpwdLargoMax" runat="server"></span>
<asp:TextBox ID="txtLongitudPassMax" runat="server" />
<asp:RangeValidator ID="RangeValidatorLongMax" runat="server" ControlToValidate="txtLongitudPassMax" Type="Integer" MinimumValue="1" MaximumValue="255" />
<asp:CustomValidator ID="CustomValidatorLongMax" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
