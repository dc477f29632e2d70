<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.cubeDocumentationPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblInformation" runat="server" />
<asp:Panel ID="pnlInfo_Content" runat="server" />
<asp:Label ID="lblJobID" runat="server" />
<asp:Label ID="lblJobIDInfo" runat="server" />
<asp:Label ID="lblJobDescription" runat="server" />
<asp:Label ID="lblJobDescriptionInfo" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeProcessInfo" runat="server" />
<div id="taActDoc" runat="server"></div>
