<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntAccessDenied, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="accessDeniedPart" Src="~/WebParts/accessDeniedPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:accessDeniedPart ID="AccessDeniedPart" runat="server" />
</asp:Content>
