<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntLanguage, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="languagePart" Src="~/WebParts/languagePart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:languagePart ID="languagePart" runat="server" />
</asp:Content>
