<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.actitivityProcessDescriptionPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblInformation" runat="server" />
<asp:Panel ID="pnlInfo_Content" runat="server" />
<asp:Label ID="lblProcessID" runat="server" />
<asp:Label ID="lblProcessIDInfo" runat="server" />
<asp:Label ID="lblProcessVersionInfo" runat="server" />
<asp:Label ID="lblProcessDescription" runat="server" />
<asp:Label ID="lblProcessDescriptionInfo" runat="server" />
<asp:Label ID="lblActivityID" runat="server" />
<asp:Label ID="lblSubProcessInfo" runat="server" />
<asp:Label ID="lblActivityIDInfo" runat="server" />
<asp:Label ID="lblActivityDescription" runat="server" />
<asp:Label ID="lblActivityDescriptionInfo" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeProcessInfo" runat="server" />
<div id="taActDoc" runat="server"></div>
