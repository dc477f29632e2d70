<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.jobsDefault, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="welcomePart" Src="~/WebParts/welcomePart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:welcomePart ID="WelcomePart1" runat="server" />
</asp:Content>
