<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntSensorInbox, Jalrevik.DigitalGate.Web.UI" MasterPageFile="~/MasterPages/DigitalGate.Master" %>
<%@ Register TagPrefix="uc" TagName="sensorInboxPart" Src="~/WebParts/sensorInboxPart.ascx" %>
<asp:Content ContentPlaceHolderID="cphMainView" runat="server">
<asp:UpdatePanel ID="udpInbox" runat="server"><ContentTemplate>
<uc:sensorInboxPart ID="SensorInboxPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
