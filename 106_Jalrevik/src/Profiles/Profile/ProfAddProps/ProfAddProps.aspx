<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_ProfAddProps_ProfAddProps, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" />
<span id="spanExtPropTitle" runat="server"></span>
<asp:Repeater ID="rptAddProps" runat="server"><ItemTemplate>
<asp:Label ID="lblGroupDescription" runat="server" Text='<%# Eval("GrpDescription") %>' /> <asp:Label ID="lblGroupId" runat="server" Text='<%# Eval("GrpId") %>' />
<asp:GridView ID="grdItem" runat="server" AutoGenerateColumns="false" OnRowCreated="grdItem_RowCreated" DataSource='<%# Eval("ItemCollection") %>'><Columns>
<asp:TemplateField><ItemTemplate><asp:Label ID="lblItemDescription" runat="server" Text='<%# Eval("ItemDescription") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:Label ID="lblItemId" runat="server" Text='<%# Eval("ItemId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:TextBox ID="txtItemValue" runat="server" Text='<%# Eval("ItemValue") %>' /></ItemTemplate></asp:TemplateField>
</Columns></asp:GridView>
</ItemTemplate></asp:Repeater>
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
