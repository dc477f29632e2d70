<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.sensorInboxPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlGeneralContent" runat="server" />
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
<asp:Panel ID="pnlSensors" runat="server" />
<asp:GridView ID="gridSensors" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:Image ID="imgState" runat="server" ImageUrl='<%# Eval("ImageUrl") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="Description" HeaderText="Sensor" />
    <asp:BoundField DataField="SsrId" HeaderText="ID" />
    <asp:BoundField DataField="SsrValueExt" HeaderText="Value" />
    <asp:BoundField DataField="SsrValueDate" HeaderText="Date" />
    <asp:TemplateField><ItemTemplate><asp:Button ID="btnExecute" runat="server" Text="..." OnClick="btnExecute_Click" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<asp:Panel ID="pnlPaging" runat="server" />
<asp:Label ID="lblQuantity" runat="server" />
<asp:Label ID="lblTotalCount" runat="server" />
<asp:Label ID="lblSensors" runat="server" />
<iframe id="iFrameShowSensor" runat="server"></iframe>
