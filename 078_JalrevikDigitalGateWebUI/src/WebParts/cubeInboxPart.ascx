<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.cubeInboxPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblInformation" runat="server" />
<asp:Button ID="btnDocumentation" runat="server" />
<asp:Panel ID="pnlInfo_Content" runat="server" />
<asp:Label ID="lblCatalogID" runat="server" />
<asp:Label ID="lblCatalogIDInfo" runat="server" />
<asp:Label ID="lblCatalogDescription" runat="server" />
<asp:Label ID="lblCatalogDescriptionInfo" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeCatalogInfo" runat="server" />
<asp:Panel ID="pnlCubes" runat="server" />
<asp:GridView ID="gridCubes" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:Button ID="btnExecute" runat="server" Text="..." OnClick="btnExecute_Click" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="Description" HeaderText="Cube" />
    <asp:BoundField DataField="ID" HeaderText="ID" />
  </Columns>
</asp:GridView>
<asp:Panel ID="pnlPaging" runat="server" />
<asp:Label ID="lblQuantity" runat="server" />
<asp:Label ID="lblTotalCount" runat="server" />
<asp:Label ID="lblCubes" runat="server" />
