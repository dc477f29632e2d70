<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.previewPart, Jalrevik.DigitalGate.Web.UI" %>
<asp:Panel ID="pnlPreview_Header" runat="server" />
<asp:Label ID="lblInstance" runat="server" />
<asp:Label ID="lblInstanceID" runat="server" />
<asp:DropDownList ID="ddlConnectors" runat="server" />
<asp:Button ID="btnExecutePreview" runat="server" OnClick="btnExecutePreview_Click" />
<asp:Button ID="btnLockPreview" runat="server" OnClick="btnLockPreview_Click" />
<asp:Button ID="btnUnlockPreview" runat="server" OnClick="btnUnlockPreview_Click" />
<asp:Button ID="btnTextTracePreview" runat="server" OnClick="btnTextTracePreview_Click" />
<asp:Button ID="btnGraphicalTracePreview" runat="server" OnClick="btnGraphicalTracePreview_Click" />
<asp:Button ID="btnInformationPreview" runat="server" OnClick="btnInformationPreview_Click" />
<asp:Panel ID="pnlPreview_Content" runat="server" />
<iframe id="ContentArea" runat="server" frameborder="0"></iframe>
<table id="tblInformation" runat="server"><tr><td></td></tr></table>
<asp:Label ID="lblInstanceLock" runat="server" Visible="false" Text="La instancia fue bloqueada." />
<asp:Label ID="lblInstanceUnlock" runat="server" Visible="false" Text="La instancia fue desbloqueada." />
