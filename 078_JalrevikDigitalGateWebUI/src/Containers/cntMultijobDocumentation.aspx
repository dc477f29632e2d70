<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntMultiJobDocumentationPart, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="multijobDocumentationPart" Src="~/WebParts/multijobDocumentationPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:multijobDocumentationPart ID="MultiJobDocumentation" runat="server" />
</asp:Content>
