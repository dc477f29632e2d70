<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntJobShowPart, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="jobShowPart" Src="~/WebParts/jobShowPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:jobShowPart ID="JobShowPart" runat="server" />
</asp:Content>
