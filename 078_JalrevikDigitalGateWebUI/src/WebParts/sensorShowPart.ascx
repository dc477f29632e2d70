<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.sensorShowPart, Jalrevik.DigitalGate.Web.UI" %>
<iframe id="iFrameShowSensor" runat="server"></iframe>
