<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.bamDefault, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="bamDefault" Src="~/WebParts/bamDefault.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:bamDefault ID="BamPart" runat="server" />
</asp:Content>
