<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default, part" %>
<html>
<head><title>Tracer</title></head>
<body>
<form id="form1" runat="server">
  <asp:Panel ID="pnlFilter" runat="server">
    <table>
      <tr>
        <td><asp:DropDownList ID="cbxSearch" runat="server" AutoPostBack="true" DataTextField="Description" DataValueField="Name" OnSelectedIndexChanged="cbxSearch_SelectedIndexChanged" /></td>
        <td id="tdFilter" runat="server"></td>
        <td><asp:Button ID="btnAplicarFiltro" runat="server" Text="Filter" OnClick="btnAplicarFiltro_Click" /></td>
      </tr>
    </table>
  </asp:Panel>
  <asp:GridView ID="gridInstances" runat="server" />
  <iframe id="ifInbox" runat="server" width="100%" height="600" frameborder="0"></iframe>
</form>
</body>
</html>
