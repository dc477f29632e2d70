<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntGraphicTrace, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="graphicTracePart" Src="~/WebParts/graphicTracePart.ascx" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:graphicTracePart ID="GraphicTracePart" runat="server" />
</form>
</body>
</html>
