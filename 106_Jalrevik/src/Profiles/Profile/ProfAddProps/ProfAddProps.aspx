<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_ProfAddProps_ProfAddProps, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" />
<span id="spanExtPropTitle" runat="server"></span>
<asp:Repeater ID="rptAddProps" runat="server"><ItemTemplate><asp:GridView ID="grdItem" runat="server" AutoGenerateColumns="false" OnRowCreated="grdItem_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:Label ID="lblGroupDescription" runat="server" /><asp:Label ID="lblGroupId" runat="server" /><asp:Label ID="lblItemDescription" runat="server" /><asp:Label ID="lblItemId" runat="server" /><asp:TextBox ID="txtItemValue" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:Label ID="lblGroupDescription" runat="server" /><asp:Label ID="lblGroupId" runat="server" /><asp:Label ID="lblItemDescription" runat="server" /><asp:Label ID="lblItemId" runat="server" /><asp:TextBox ID="txtItemValue" runat="server" /></ItemTemplate></asp:Repeater>
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
