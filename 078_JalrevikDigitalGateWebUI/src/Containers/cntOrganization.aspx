<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntOrganization, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="organizationPart" Src="~/WebParts/organizationPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpOrganization" runat="server"><ContentTemplate>
<uc:organizationPart ID="OrganizationPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
