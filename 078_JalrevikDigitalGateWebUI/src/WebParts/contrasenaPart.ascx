<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.contrasenaPart, Jalrevik.DigitalGate.Web.UI" %>
<asp:Label ID="lblUserID" runat="server" />
<asp:TextBox ID="txtUserID" runat="server" />
<asp:Label ID="lblCurrentPassword" runat="server" />
<asp:TextBox ID="txtCurrentPassword" runat="server" />
<asp:Label ID="lblNewPassword" runat="server" />
<asp:TextBox ID="txtNewPassword" runat="server" />
<asp:Label ID="lblConfirmNewPassword" runat="server" />
<asp:TextBox ID="txtConfirmNewPassword" runat="server" />
<asp:Button ID="btnAcept" runat="server" OnClick="btnAcept_Click" />
