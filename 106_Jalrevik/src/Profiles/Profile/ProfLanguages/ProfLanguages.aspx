<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_ProfLanguages_ProfLanguages, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<asp:Image ID="imgTitle" runat="server" />
<span id="spanPageTitle" runat="server"></span>
<span id="spanLanguages" runat="server"></span>
<asp:Button ID="btnUnCheckAllLanguages" runat="server" />
<asp:Button ID="btnCheckAllLanguages" runat="server" />
<asp:Button ID="btnReverseLanguages" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel" runat="server" />
<asp:GridView ID="gridLanguages" runat="server" AutoGenerateColumns="false" OnDataBound="gridLanguages_DataBound" DataSourceID="objDataSourceLanguages"><Columns><asp:BoundField DataField="Description" /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssign" runat="server" /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><input type="radio" name="rdoDefault" id="rdoDefault" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="objDataSourceLanguages" runat="server" />
</form>
</body>
</html>
