<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntCubeShowPart, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="cubeShowPart" Src="~/WebParts/cubeShowPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:cubeShowPart ID="CubeShowPart" runat="server" />
</asp:Content>
