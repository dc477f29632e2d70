<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntJobInbox, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="jobInboxPart" Src="~/WebParts/jobInboxPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpInbox" runat="server"><ContentTemplate>
<uc:jobInboxPart ID="JobInbox" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
