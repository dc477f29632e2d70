<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntNews, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="newsPart" Src="~/WebParts/newsPart.ascx" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="frmNews" runat="server">
<uc:newsPart ID="News" runat="server" />
</form>
</body>
</html>
