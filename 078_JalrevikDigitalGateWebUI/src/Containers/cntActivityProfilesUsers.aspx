<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.Containers.cntActivityProfilesUsers, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="activityProfilesUsersPart" Src="~/WebParts/activityProfilesUsersPart.ascx" %>
<html>
<head id="Head" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scrManager" runat="server" />
<asp:UpdatePanel ID="udpInbox" runat="server"><ContentTemplate>
<uc:activityProfilesUsersPart ID="ActivityProfilesUsersPart" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
