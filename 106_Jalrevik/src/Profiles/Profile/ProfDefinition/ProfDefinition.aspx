<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_ProfDefinition_ProfDefinition, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:TextBox ID="txtProfId" runat="server" />
<asp:TextBox ID="txtProfDescription" runat="server" />
<asp:CheckBox ID="chkOrganizationalProf" runat="server" />
<asp:DropDownList ID="ddlReportTo" runat="server" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
