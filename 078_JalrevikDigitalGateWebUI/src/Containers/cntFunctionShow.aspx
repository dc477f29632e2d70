<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntFunctionShow, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="functionShowPart" Src="~/WebParts/functionShowPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:functionShowPart ID="FunctionShowPart" runat="server" />
</asp:Content>
