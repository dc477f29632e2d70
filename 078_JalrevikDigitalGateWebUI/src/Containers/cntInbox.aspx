<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntInbox, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="inboxPart" Src="~/WebParts/inboxPart.ascx" %>
<%@ Register TagPrefix="uc" TagName="previewPart" Src="~/WebParts/previewPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpInbox" runat="server"><ContentTemplate>
<uc:inboxPart ID="InboxPart" runat="server" />
<uc:previewPart ID="PreviewPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
