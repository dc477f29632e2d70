<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntLaunch, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="launchPart" Src="~/WebParts/launchPart.ascx" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:launchPart ID="cntLaunchPart" runat="server" />
</form>
</body>
</html>
