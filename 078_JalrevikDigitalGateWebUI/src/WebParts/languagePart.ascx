<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.languagePart, Jalrevik.DigitalGate.Web.UI" %>
<asp:Panel ID="pnlSelection_Header" runat="server" />
<asp:Label ID="lblSelection" runat="server" />
<asp:Panel ID="pnlSelection_Content" runat="server" />
<asp:TreeView ID="tvwLanguages" runat="server" OnSelectedNodeChanged="tvwLanguages_SelectedNodeChanged" />
