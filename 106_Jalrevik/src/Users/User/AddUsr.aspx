<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_AddUsr, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<span id="spanTitle" runat="server"></span>
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanAddUsers" runat="server"></span>
<span id="spanUserId" runat="server"></span>
<asp:TextBox ID="txtUsrId" runat="server" />
<span id="spanPwd" runat="server"></span>
<asp:TextBox ID="txtUsrPwd" runat="server" />
<span id="spanPwdConfirm" runat="server"></span>
<asp:TextBox ID="txtUsrConfirmPwd" runat="server" />
<span id="spanName" runat="server"></span>
<asp:TextBox ID="txtUsrFirstName" runat="server" />
<span id="spanLastName" runat="server"></span>
<asp:TextBox ID="txtUsrLastName" runat="server" />
<span id="spanEmail" runat="server"></span>
<asp:TextBox ID="txtUsrEMail" runat="server" />
<span id="spanGenero" runat="server"></span>
<asp:RadioButton ID="rdoMale" runat="server" GroupName="grp" />
<asp:RadioButton ID="rdoFemale" runat="server" GroupName="grp" />
<span id="spanAsigOrgs" runat="server"></span>
<asp:Button ID="btnUnCheckAllOrgs" runat="server" />
<asp:Button ID="btnCheckAllOrgs" runat="server" />
<asp:Button ID="btnReverseOrgs" runat="server" />
<asp:GridView ID="gridOrganizaciones" runat="server" AutoGenerateColumns="false" OnDataBound="gridOrg_DataBound" OnRowCreated="gridOrg_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelOrg" runat="server" /><asp:CheckBox ID="chkSelVertical" runat="server" /><asp:DropDownList ID="ddlUserType" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="oDSOrgSA" runat="server" TypeName="Jalrevik.OrgInterface.Engine" SelectMethod="OrgGetAll" />
<asp:ObjectDataSource ID="oDSOrgA" runat="server" TypeName="Jalrevik.OrgInterface.Engine" SelectMethod="OrgGetAllByUser" />
<div id="divVerticals" runat="server"></div>
<span id="spanAssignVerticals" runat="server"></span>
<asp:Button ID="btnUnCheckAllVerticals" runat="server" />
<asp:Button ID="btnCheckAllVerticals" runat="server" />
<asp:Button ID="btnReverseVerticals" runat="server" />
<asp:GridView ID="gridVerticals" runat="server" AutoGenerateColumns="false" OnRowDataBound="gridVerticals_RowDataBound"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelOrg" runat="server" /><asp:CheckBox ID="chkSelVertical" runat="server" /><asp:DropDownList ID="ddlUserType" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
