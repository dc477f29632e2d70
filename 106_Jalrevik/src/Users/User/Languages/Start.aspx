<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_Languages_Start, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnUnCheckAllUsers" runat="server" />
<asp:Button ID="btnCheckAllUsers" runat="server" />
<asp:Button ID="btnReverseUsers" runat="server" />
<asp:GridView ID="gridIdiomas" runat="server" EnableViewState="false" AutoGenerateColumns="false" OnDataBound="gridIdiomas_DataBound" OnRowCreated="gridIdiomas_RowCreated"><Columns><asp:BoundField DataField="Description" /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSeleccionar" runat="server" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:RadioButton ID="optDefault" runat="server" GroupName="optDefault" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
