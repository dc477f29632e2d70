<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.servicesPanelPart, Jalrevik.DigitalGate.Web.UI" %>
<asp:GridView ID="gridServices" runat="server" AutoGenerateColumns="false" OnRowDataBound="gridServices_RowDataBound">
  <Columns>
    <asp:BoundField DataField="Name" HeaderText="Service" />
    <asp:BoundField DataField="Alias" HeaderText="Alias" />
    <asp:TemplateField HeaderText="URL"><ItemTemplate><asp:HyperLink ID="lnkURL" runat="server" NavigateUrl='<%# Eval("URL") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="State"><ItemTemplate><asp:ImageButton ID="imgState" runat="server" OnClick="imgState_Click" serviceName='<%# Eval("Name") %>' state='<%# Eval("IsActive") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField><ItemTemplate><asp:Button ID="btnShowMethods" runat="server" Text="..." OnClick="btnShowMethods_Click" serviceName='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<asp:GridView ID="gridMethods" runat="server" AutoGenerateColumns="false" OnRowDataBound="gridMethods_RowDataBound">
  <Columns>
    <asp:BoundField DataField="Name" HeaderText="Method" />
    <asp:TemplateField HeaderText="State"><ItemTemplate><asp:ImageButton ID="imgMethodState" runat="server" OnClick="imgMethodState_Click" methodName='<%# Eval("Name") %>' state='<%# Eval("IsActive") %>' /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<asp:HiddenField ID="hidServiceName" runat="server" />
