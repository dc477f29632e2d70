<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntCubeInbox, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="cubeInboxPart" Src="~/WebParts/cubeInboxPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpInbox" runat="server"><ContentTemplate>
<uc:cubeInboxPart ID="CubeInboxPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
