<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntCubeDocumentation, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="cubeDocumentationPart" Src="~/WebParts/cubeDocumentationPart.ascx" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scrManager" runat="server" />
<asp:UpdatePanel ID="udpInbox" runat="server"><ContentTemplate>
<uc:cubeDocumentationPart ID="CubeDocumentationPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
