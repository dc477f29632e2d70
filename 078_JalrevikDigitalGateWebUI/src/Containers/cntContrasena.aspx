<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntContrasena, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="contrasenaPart" Src="~/WebParts/contrasenaPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpPassword" runat="server"><ContentTemplate>
<uc:contrasenaPart ID="ContrasenaPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
