<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.textTracePart, Jalrevik.DigitalGate.Web.UI" %>
<asp:Panel ID="pnlTextTrace" runat="server" />
<table id="tblSecuences" runat="server"><tr><td></td></tr></table>
<asp:Label ID="lblSecuenceHeader" runat="server" />
<asp:Label ID="lblActivityHeader" runat="server" />
<asp:Label ID="lblUserHeader" runat="server" />
<asp:Label ID="lblTimeHeader" runat="server" />
