<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProfRights, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<span id="spanProfRights" runat="server"></span>
<asp:Button ID="btnUnCheckAllPR" runat="server" />
<asp:Button ID="btnCheckAllPR" runat="server" />
<asp:Button ID="btnReversePR" runat="server" />
<asp:GridView ID="gridJalrevikRights" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundField DataField="Id" /><asp:BoundField DataField="Description" /><asp:TemplateField><ItemTemplate><asp:GridView ID="grdJalrevikItems" runat="server" DataSource='<%# Eval("ItemsCollection") %>' AutoGenerateColumns="false" OnRowCreated="grdJalrevikItems_RowCreated" OnRowDataBound="grdJalrevikItems_RowDataBound"><Columns><asp:BoundField DataField="Id" /><asp:TemplateField><ItemTemplate><asp:Label ID="lblDescription" runat="server" Text='<%# Eval("Description") %>' /><asp:Label ID="lblDescriptionTraduccion" runat="server" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkJalrevikRights" runat="server" Checked='<%# Convert.ToInt32(Eval("Value")) == 1 %>' /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnOk1" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel1" runat="server" />
<span id="spanUserRights" runat="server"></span>
<asp:Button ID="btnUnCheckAllUR" runat="server" />
<asp:Button ID="btnCheckAllUR" runat="server" />
<asp:Button ID="btnReverseUR" runat="server" />
<asp:GridView ID="gridUserRights" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundField DataField="Id" /><asp:BoundField DataField="Description" /><asp:TemplateField><ItemTemplate><asp:GridView ID="grdUserItems" runat="server" DataSource='<%# Eval("ItemsCollection") %>' AutoGenerateColumns="false" OnRowCreated="grdUserItems_RowCreated" OnRowDataBound="grdUserItems_RowDataBound"><Columns><asp:TemplateField><ItemTemplate><asp:Label ID="lblDescription" runat="server" Text='<%# Eval("Description") %>' /></ItemTemplate></asp:TemplateField><asp:BoundField DataField="Id" /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkUserRights" runat="server" Checked='<%# Convert.ToInt32(Eval("Value")) == 1 %>' /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnOk2" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel2" runat="server" />
</form>
</body>
</html>
