<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.bamDefault, Jalrevik.DigitalGate.Web.UI" %>
<iframe id="iFrameShowBAM" runat="server"></iframe>
