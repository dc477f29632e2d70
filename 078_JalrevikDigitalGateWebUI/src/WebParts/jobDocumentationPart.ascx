<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.jobDocumentationPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblInformation" runat="server" />
<asp:Panel ID="pnlInfo_Content" runat="server" />
<asp:Label ID="lblCatalogID" runat="server" />
<asp:Label ID="lblCatalogIDInfo" runat="server" />
<asp:Label ID="lblCatalogDescription" runat="server" />
<asp:Label ID="lblCatalogDescriptionInfo" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeCatalogInfo" runat="server" />
<div id="taActDoc" runat="server"></div>
