<%@ Page Language="C#" AutoEventWireup="true" Inherits="ToolsLenguages, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnAddLanguaje" runat="server" OnClick="btnAddLanguaje_Click" />
<asp:GridView ID="grdLanguajes" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdLanguajes_RowDataBound"><Columns><asp:BoundField DataField="Descripcion" /><asp:TemplateField><ItemTemplate>
<asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" />
</ItemTemplate></asp:TemplateField></Columns></asp:GridView>
</form>
</body>
</html>
