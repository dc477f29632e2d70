<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.activityProfilesUsersPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="actitivityProcessDescriptionPart" Src="~/WebParts/actitivityProcessDescriptionPart.ascx" %>
<uc:actitivityProcessDescriptionPart ID="ActitivityProcessDescriptionPart" runat="server" />
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgProfilesUsers" runat="server" />
<asp:Label ID="lblProfilesUsers" runat="server" />
<asp:Button ID="btnPrint" runat="server" />
<asp:Panel ID="pnlPreview_Content" runat="server" />
<asp:TreeView ID="tvwProfilesUsers" runat="server" />
