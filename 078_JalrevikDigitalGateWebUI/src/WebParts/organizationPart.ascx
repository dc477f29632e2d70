<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.organizationPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlFilter" runat="server" />
<asp:Panel ID="pnlFilter_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblFilter" runat="server" />
<asp:Button ID="btnFilter" runat="server" OnClick="btnFilter_Click" />
<asp:Panel ID="pnlFilter_Content" runat="server" />
<asp:Label ID="lblOrganization" runat="server" />
<asp:TextBox ID="txtOrganization" runat="server" />
<asp:Label ID="lblOperationalUnit" runat="server" />
<asp:TextBox ID="txtOperationalUnit" runat="server" />
<asp:Label ID="lblProfile" runat="server" />
<asp:TextBox ID="txtProfile" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeUserInfo" runat="server" />
<asp:Panel ID="pnlSelection_Header" runat="server" />
<asp:Label ID="lblSelection" runat="server" />
<asp:Panel ID="pnlSelection_Content" runat="server" />
<asp:TreeView ID="tvwOrgUoProfiles" runat="server" OnSelectedNodeChanged="tvwOrgUoProfiles_SelectedNodeChanged" />
