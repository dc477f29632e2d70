<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_User_LoginDefault_Start, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:GridView ID="gridOrg" runat="server" EnableViewState="false" AutoGenerateColumns="false" OnDataBound="gridOrg_DataBound" OnPageIndexChanging="gridOrg_PageIndexChanging"><Columns><asp:BoundField DataField="OrgId" /><asp:BoundField DataField="OrgDescription" /><asp:TemplateField><ItemTemplate><asp:GridView ID="gridChild" runat="server" DataSource='<%# Eval("OperationalUnitsCollection") %>' AutoGenerateColumns="false" OnRowCreated="gridChild_RowCreated"><Columns><asp:BoundField DataField="UoId" /><asp:BoundField DataField="UoDescription" /><asp:TemplateField><ItemTemplate><asp:GridView ID="gridChildProfile" runat="server" DataSource='<%# Eval("ProfilesCollection") %>' AutoGenerateColumns="false" OnRowCreated="gridChildProfile_RowCreated"><Columns><asp:BoundField DataField="ProfId" /><asp:BoundField DataField="ProfDescription" /><asp:TemplateField><ItemTemplate><asp:RadioButton ID="optDefault" runat="server" GroupName="optDefault" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnCancel" runat="server" />
</form>
</body>
</html>
