<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.functionShowPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Panel ID="pnlGeneralContent" runat="server" />
<asp:Panel ID="pnlInfo_Header" runat="server" />
<asp:Image ID="imgMinusPlus" runat="server" />
<asp:Label ID="lblInformation" runat="server" />
<asp:Label ID="lblMenuItemName" runat="server" />
<asp:Label ID="lblProcessName" runat="server" />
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
<asp:Panel ID="pnlConnectors" runat="server" />
<asp:GridView ID="gridConnectors" runat="server" AutoGenerateColumns="false" OnRowDataBound="gridConnectors_RowDataBound">
  <Columns>
    <asp:BoundField DataField="Description" HeaderText="Connector" />
    <asp:BoundField DataField="Version" HeaderText="Version" />
    <asp:BoundField DataField="Category" HeaderText="Category" />
    <asp:BoundField DataField="ID" HeaderText="ID" />
    <asp:BoundField DataField="Default" HeaderText="Default" />
  </Columns>
</asp:GridView>
<asp:Button ID="btnExecuteFunctionHidden" runat="server" OnClick="btnExecuteFunctionHidden_Click" />
<asp:HiddenField ID="hidConnectorID" runat="server" />
<iframe id="iFrameShowFunction" runat="server"></iframe>
