<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntInformation, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="informationPart" Src="~/WebParts/informationPart.ascx" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="Form1" runat="server">
<uc:informationPart ID="Information" runat="server" />
</form>
</body>
</html>
