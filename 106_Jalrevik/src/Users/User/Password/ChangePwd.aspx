<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_Password_Change, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanPwd" runat="server"></span>
<span id="spanusrid" runat="server"></span>
<asp:TextBox ID="txtUsrId" runat="server" />
<span id="spanpwd1" runat="server"></span>
<asp:TextBox ID="txtPass" runat="server" />
<asp:RequiredFieldValidator ID="valEmpty" runat="server" ControlToValidate="txtPass" />
<asp:CustomValidator ID="CustomValidatorMin" runat="server" />
<span id="spanpwdconfirm" runat="server"></span>
<asp:TextBox ID="txtPassConfirm" runat="server" />
<asp:RequiredFieldValidator ID="valEmptyConfirmPass" runat="server" ControlToValidate="txtPassConfirm" />
<asp:CompareValidator ID="compVal" runat="server" ControlToValidate="txtPassConfirm" ControlToCompare="txtPass" />
<asp:Label ID="lblCustomError" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
