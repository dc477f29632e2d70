<%@ Page Language="C#" AutoEventWireup="true" Inherits="UsrDefinition, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanedituser" runat="server"></span>
<span id="spanid" runat="server"></span>
<asp:TextBox ID="txtUsrId" runat="server" />
<span id="spanname" runat="server"></span>
<asp:TextBox ID="txtUsrFirstName" runat="server" />
<span id="spansurname" runat="server"></span>
<asp:TextBox ID="txtUsrLastName" runat="server" />
<span id="spanemail" runat="server"></span>
<asp:TextBox ID="txtUsrEMail" runat="server" />
<span id="spangenero" runat="server"></span>
<asp:RadioButton ID="rdoMale" runat="server" GroupName="grp" />
<asp:RadioButton ID="rdoFemale" runat="server" GroupName="grp" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
