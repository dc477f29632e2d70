<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntTextTrace, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="textTracePart" Src="~/WebParts/textTracePart.ascx" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scrManager" runat="server"><Scripts><asp:ScriptReference Path="../Includes/web20Common.js" /></Scripts></asp:ScriptManager>
<asp:UpdatePanel ID="udpInbox" runat="server"><ContentTemplate>
<uc:textTracePart ID="TextTracePart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
