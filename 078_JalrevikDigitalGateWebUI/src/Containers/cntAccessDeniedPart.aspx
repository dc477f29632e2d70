<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntAccessDeniedPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="accessDeniedPart" Src="~/WebParts/accessDeniedPart.ascx" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:accessDeniedPart ID="AccessDeniedPart" runat="server" />
</form>
</body>
</html>
