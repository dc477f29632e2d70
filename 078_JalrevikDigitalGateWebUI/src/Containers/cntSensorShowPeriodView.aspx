<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntSensorShowPeriodView, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="sensorShowPeriodViewPart" Src="~/WebParts/sensorShowPeriodViewPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:sensorShowPeriodViewPart ID="SensorShowPeriodView" runat="server" />
</asp:Content>
