<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntSensorShow, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="sensorShowPart" Src="~/WebParts/sensorShowPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<uc:sensorShowPart ID="SensorShowPart" runat="server" />
</asp:Content>
