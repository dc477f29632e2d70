<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.servicesPanelPart, Jalrevik.DigitalGate.Web.UI" %>
<asp:GridView ID="gridServices" runat="server" />
<asp:GridView ID="gridMethods" runat="server" />
<asp:HiddenField ID="hidServiceName" runat="server" />
