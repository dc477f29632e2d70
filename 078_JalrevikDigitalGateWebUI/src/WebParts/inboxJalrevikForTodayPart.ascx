<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.inboxJalrevikForTodayPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register TagPrefix="uc" TagName="previewPart" Src="~/WebParts/previewPart.ascx" %>
<asp:Panel ID="pnlGeneralContent" runat="server" />
<asp:Panel ID="pnlFilterView" runat="server" />
<asp:Panel ID="pnlFilterView_Header" runat="server" />
<asp:Image ID="imgMinusPlusFilterView" runat="server" />
<asp:Label ID="lblFilterView" runat="server" />
<asp:DropDownList ID="ddlFilterMode" runat="server" />
<asp:Button ID="btnFilterView" runat="server" OnPreRender="btnFilterView_PreRender" OnClick="btnFilterView_Click" />
<asp:Panel ID="pnlFilterView_Content" runat="server" />
<table id="tblFilterView" runat="server"></table>
<ajax:CollapsiblePanelExtender ID="cpeFilterView" runat="server" />
<asp:Panel ID="pnlFilter" runat="server" />
<asp:Panel ID="pnlFilter_Header" runat="server" />
<asp:Image ID="imgMinusPlusFilter" runat="server" />
<asp:Label ID="lblFilterTitle" runat="server" />
<asp:Button ID="btnFilter" runat="server" />
<asp:Panel ID="pnlFilter_Content" runat="server" />
<asp:Label ID="lblInstanceDescription" runat="server" />
<asp:TextBox ID="txtInstanceDescription" runat="server" />
<asp:Label ID="lblInstanceFrom" runat="server" />
<asp:TextBox ID="txtInstanceFrom" runat="server" />
<asp:Label ID="lblInstanceDate" runat="server" />
<asp:TextBox ID="txtInstanceDate" runat="server" />
<asp:Label ID="lblInstanceID" runat="server" />
<asp:TextBox ID="txtInstanceID" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeFilter" runat="server" />
<asp:Label ID="lblNoRows" runat="server" />
<asp:Repeater ID="rptInbox" runat="server" OnItemCreated="rptInbox_ItemCreated"><ItemTemplate>
<span><%# Server.HtmlEncode(Convert.ToString(Eval("BusinessProcessDescription"))) %> - <%# Server.HtmlEncode(Convert.ToString(Eval("ActivityDescription"))) %></span>
<asp:Button ID="btnDocumentation" runat="server" OnPreRender="btnDocumentation_PreRender" businessProcessID='<%# Eval("BusinessProcessID") %>' versionID='<%# Eval("VersionID") %>' businessProcessDescription='<%# Eval("BusinessProcessDescription") %>' subProID='<%# Eval("SubProID") %>' activityID='<%# Eval("ActivityID") %>' activityDescription='<%# Eval("ActivityDescription") %>' />
<asp:Button ID="btnProfilesUsers" runat="server" OnPreRender="btnProfilesUsers_PreRender" businessProcessID='<%# Eval("BusinessProcessID") %>' versionID='<%# Eval("VersionID") %>' businessProcessDescription='<%# Eval("BusinessProcessDescription") %>' subProID='<%# Eval("SubProID") %>' activityID='<%# Eval("ActivityID") %>' activityDescription='<%# Eval("ActivityDescription") %>' />
<asp:GridView ID="gridInstances" runat="server" AutoGenerateColumns="true" DataSource='<%# Eval("Instances") %>' OnRowCreated="gridInstances_RowCreated" OnRowDataBound="gridInstances_RowDataBound" OrgId='<%# Eval("OrgId") %>' UoId='<%# Eval("UoId") %>' ProfId='<%# Eval("ProfId") %>' activityDescription='<%# Eval("ActivityDescription") %>' businessProcessDescription='<%# Eval("BusinessProcessDescription") %>' businessProcessID='<%# Eval("BusinessProcessID") %>' versionID='<%# Eval("VersionID") %>' activityID='<%# Eval("ActivityID") %>' />
<uc:previewPart ID="ctrPreviewPart" runat="server" Visible="false" />
</ItemTemplate></asp:Repeater>
<asp:Button ID="btnExecuteFunctionHidden" runat="server" OnClick="btnExecuteFunctionHidden_Click" />
<asp:HiddenField ID="hidPngInsID" runat="server" />
<asp:HiddenField ID="hidOrganizationID" runat="server" />
<asp:HiddenField ID="hidOperationalUnitID" runat="server" />
<asp:HiddenField ID="hidProfileID" runat="server" />
<asp:HiddenField ID="hidUserID" runat="server" />
<asp:HiddenField ID="hidLanguageID" runat="server" />
<asp:HiddenField ID="hidActivityDescription" runat="server" />
<asp:HiddenField ID="hidPngDescription" runat="server" />
<asp:HiddenField ID="hidPngID" runat="server" />
<asp:HiddenField ID="hidVersionID" runat="server" />
<asp:HiddenField ID="hidSubProID" runat="server" />
<asp:HiddenField ID="hidActivityID" runat="server" />
<asp:HiddenField ID="hidCurrentRepeaterItem" runat="server" />
<asp:HiddenField ID="hidRowIndex" runat="server" />
<asp:Button ID="btnExecutePreviewHidden" runat="server" OnClick="btnExecutePreviewHidden_Click" />
<iframe id="iFrameShowFunction" runat="server"></iframe>
