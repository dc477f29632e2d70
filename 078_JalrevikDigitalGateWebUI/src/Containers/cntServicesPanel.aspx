<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntServicesPanel, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="servicesPanelPart" Src="~/WebParts/servicesPanelPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpServicesPanel" runat="server"><ContentTemplate>
<uc:servicesPanelPart ID="ServicesPanelPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
