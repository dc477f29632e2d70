<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.accessDeniedPart, Jalrevik.DigitalGate.Web.UI" %>
<asp:Panel ID="pnlInfo" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblMessage" runat="server" />
