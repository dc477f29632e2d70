<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.cubeShowPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblInformation" runat="server" />
<asp:Button ID="btnDocumentation" runat="server" OnClick="btnDocumentation_Click" />
<asp:Panel ID="pnlInfo_Content" runat="server" />
<asp:Label ID="lblCubeID" runat="server" />
<asp:Label ID="lblCubeIDInfo" runat="server" />
<asp:Label ID="lblCubeDescription" runat="server" />
<asp:Label ID="lblCubeDescriptionInfo" runat="server" />
<asp:Label ID="lblCubeUpdateDate" runat="server" />
<asp:Label ID="lblCubeUpdateDateInfo" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeCubeInfo" runat="server" />
<asp:Panel ID="pnlCubes" runat="server" />
<iframe id="iFrameShowCube" runat="server"></iframe>
