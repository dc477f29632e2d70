<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntSensorDocumentation, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="sensorDocumentationPart" Src="~/WebParts/sensorDocumentationPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:sensorDocumentationPart ID="SensorDocumentationPart" runat="server" />
</asp:Content>
