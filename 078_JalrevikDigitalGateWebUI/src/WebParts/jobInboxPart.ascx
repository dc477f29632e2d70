<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.jobInboxPart, Jalrevik.DigitalGate.Web.UI" %>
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
<asp:Panel ID="pnlJobs" runat="server" />
<asp:GridView ID="gridJobs" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:Image ID="imgType" runat="server" ImageUrl='<%# Eval("ImageTypeUrl") %>' /><asp:Image ID="imgState" runat="server" ImageUrl='<%# Eval("ImageUrl") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="Description" HeaderText="Job" />
    <asp:BoundField DataField="Information" HeaderText="Information" />
    <asp:BoundField DataField="Type" HeaderText="Type" />
    <asp:BoundField DataField="ID" HeaderText="ID" />
    <asp:TemplateField><ItemTemplate><asp:Button ID="btnExecute" runat="server" Text="..." OnClick="btnExecute_Click" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<asp:Panel ID="pnlPaging" runat="server" />
<asp:Label ID="lblQuantity" runat="server" />
<asp:Label ID="lblTotalCount" runat="server" />
<asp:Label ID="lblJobs" runat="server" />
<iframe id="iFrameShowJob" runat="server"></iframe>
