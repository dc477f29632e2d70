<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.inboxPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Assembly="Jalrevik.Web.Controls" Namespace="Jalrevik.Web.Controls" TagPrefix="jwc" %>
<asp:Panel ID="pnlGeneralContent" runat="server" />
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblInformation" runat="server" />
<asp:Label ID="lblMenuItemName" runat="server" />
<asp:Label ID="lblProcessName" runat="server" />
<asp:DropDownList ID="ddlFilterMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFilterMode_SelectedIndexChanged"><asp:ListItem Value="Standard" /><asp:ListItem Value="Filter" /></asp:DropDownList>
<asp:Button ID="btnDocumentation" runat="server" />
<asp:Button ID="btnProfilesUsers" runat="server" />
<asp:Panel ID="pnlInfo_Content" runat="server" />
<asp:Label ID="lblProcessID" runat="server" />
<asp:Label ID="lblProcessIDInfo" runat="server" />
<asp:Label ID="lblProcessVersionInfo" runat="server" />
<asp:Label ID="lblProcessDescription" runat="server" />
<asp:Label ID="lblProcessDescriptionInfo" runat="server" />
<asp:Label ID="lblActivityID" runat="server" />
<asp:Label ID="lblSubProcessInfo" runat="server" />
<asp:Label ID="lblActivityIDInfo" runat="server" />
<asp:Label ID="lblActivityDescription" runat="server" />
<asp:Label ID="lblActivityDescriptionInfo" runat="server" />
<ajax:CollapsiblePanelExtender ID="cpeProcessInfo" runat="server" />
<asp:Panel ID="pnlFilterView" runat="server" />
<asp:Panel ID="pnlFilterView_Header" runat="server" />
<asp:Image ID="imgMinusPlusFilterView" runat="server" />
<asp:Label ID="lblFilterView" runat="server" />
<asp:Button ID="btnFilterView" runat="server" OnClick="btnFilterView_Click" />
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
<asp:Panel ID="pnlInstances" runat="server" />
<asp:GridView ID="gridInstances" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" OnRowCreated="gridInstances_RowCreated" OnRowDataBound="gridInstances_RowDataBound" OnPageIndexChanging="gridInstances_PageIndexChanging" OnSorting="gridInstances_Sorting" OnDataBound="gridInstances_DataBound">
  <Columns>
    <asp:TemplateField SortExpression="Basic_Execute" />
    <asp:BoundField DataField="Basic_Description" SortExpression="Basic_Description" HeaderText="Description" />
    <asp:BoundField DataField="Basic_From" SortExpression="Basic_From" HeaderText="From" />
    <asp:BoundField DataField="Basic_Started" SortExpression="Basic_Started" HeaderText="Started" />
    <asp:BoundField DataField="Basic_Due" SortExpression="Basic_Due" HeaderText="Due" />
    <asp:BoundField DataField="Basic_PngInsID" SortExpression="Basic_PngInsID" HeaderText="Instance" />
  </Columns>
</asp:GridView>
<asp:Panel ID="pnlPaging" runat="server" />
<asp:Table ID="tblPaging" runat="server"><asp:TableRow><asp:TableCell /><asp:TableCell ID="cellPaging" runat="server" /></asp:TableRow></asp:Table>
<div id="divInformationLabel" runat="server"></div>
<asp:Label ID="lblPagingInformation" runat="server" />
<div id="divPagingInformation" runat="server"></div>
<asp:Literal ID="ltrPagingInformation" runat="server" />
<asp:Label ID="lblPage" runat="server" />
<asp:Literal ID="ltrPage" runat="server" />
<asp:Label ID="lblCurrentPage" runat="server" />
<asp:Literal ID="ltrCurrentPage" runat="server" />
<asp:Label ID="lblOf" runat="server" />
<asp:Literal ID="ltrOf" runat="server" />
<asp:Label ID="lblTotalPages" runat="server" />
<asp:Label ID="lblQuantity" runat="server" />
<asp:Literal ID="ltrQuantity" runat="server" />
<asp:Label ID="lblTotalCount" runat="server" />
<asp:Literal ID="ltrTotalCount" runat="server" />
<asp:Label ID="lblInstances" runat="server" />
<asp:Label ID="lblInstancesByPage" runat="server" />
<asp:Panel ID="pnlNumericUpDownContainer" runat="server"><jwc:NumericUpDown ID="nudInstancesByPage" runat="server" /></asp:Panel>
<asp:Image ID="imgRefreshInbox" runat="server" />
<asp:Image ID="imgFirstPage" runat="server" />
<asp:Image ID="imgBackPage" runat="server" />
<asp:Image ID="imgNextPage" runat="server" />
<asp:Image ID="imgLastPage" runat="server" />
<asp:Button ID="btnPaginateFirstHidden" runat="server" OnClick="btnPaginateFirstHidden_Click" />
<asp:Button ID="btnPaginateBackHidden" runat="server" OnClick="btnPaginateBackHidden_Click" />
<asp:Button ID="btnPaginateNextHidden" runat="server" OnClick="btnPaginateNextHidden_Click" />
<asp:Button ID="btnPaginateLastHidden" runat="server" OnClick="btnPaginateLastHidden_Click" />
<asp:Button ID="btnExecuteFunctionHidden" runat="server" OnClick="btnExecuteFunctionHidden_Click" />
<asp:HiddenField ID="hidRowIndex" runat="server" />
<asp:HiddenField ID="hidInstanceID" runat="server" />
<asp:Button ID="btnExecutePreviewHidden" runat="server" OnClick="btnExecutePreviewHidden_Click" />
<asp:Button ID="btnRefreshGrid" runat="server" OnClick="btnRefreshGrid_Click" />
<asp:Button ID="btnShowPagingInfo" runat="server" OnClick="btnShowPagingInfo_Click" />
<asp:HiddenField ID="hidPngID" runat="server" />
<asp:HiddenField ID="hidVersionID" runat="server" />
<asp:HiddenField ID="hidPngDescription" runat="server" />
<asp:HiddenField ID="hidSubProID" runat="server" />
<asp:HiddenField ID="hidActivityID" runat="server" />
<asp:HiddenField ID="hidActivityDescription" runat="server" />
<asp:HiddenField ID="hidLanguageID" runat="server" />
<asp:HiddenField ID="hidInstancesCount" runat="server" />
<asp:HiddenField ID="hidTotalPages" runat="server" />
<iframe id="iFrameShowFunction" runat="server"></iframe>
