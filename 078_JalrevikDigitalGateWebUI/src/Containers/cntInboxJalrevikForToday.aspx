<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntInboxJalrevikForToday, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="inboxJalrevikForTodayPart" Src="~/WebParts/inboxJalrevikForTodayPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpInboxJalrevikForToday" runat="server"><ContentTemplate>
<uc:inboxJalrevikForTodayPart ID="InboxJalrevikForToday" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
