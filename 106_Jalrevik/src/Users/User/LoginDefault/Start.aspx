<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_LoginDefault_Start, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:GridView ID="gridOrg" runat="server" AutoGenerateColumns="false" OnDataBound="gridOrg_DataBound" OnPageIndexChanging="gridOrg_PageIndexChanging"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:RadioButton ID="optDefault" runat="server" GroupName="optDefault" /><asp:GridView ID="gridChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:RadioButton ID="optDefault" runat="server" GroupName="optDefault" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridChildProfile" runat="server" AutoGenerateColumns="false" OnRowCreated="gridChildProfile_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:RadioButton ID="optDefault" runat="server" GroupName="optDefault" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
