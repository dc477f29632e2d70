<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntSensorShowReportView, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="sensorShowReportViewPart" Src="~/WebParts/sensorShowReportViewPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:sensorShowReportViewPart ID="SensorShowReportViewPart" runat="server" />
</asp:Content>
