<%@ Page Language="C#" AutoEventWireup="true" Inherits="Languages, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnSelect" runat="server" OnClick="btnEditSrvWnd_Click" />
<asp:GridView ID="gridLng" runat="server" AutoGenerateColumns="false" OnDataBound="gridLng_DataBound"><Columns><asp:BoundField DataField="Description" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnSelect" runat="server" OnClick="btnEditSrvWnd_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
</form>
</body>
</html>
