<%@ Page Language="C#" AutoEventWireup="true" Inherits="ToolsExtProp, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScripMan1" runat="server" />
<asp:UpdatePanel ID="UdPnl1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Image ID="ImgProps" runat="server" />
<span id="spanExtePropManager" runat="server"></span>
<span id="spanExtePropManagerGroupTitle" runat="server"></span>
<asp:GridView ID="grdGroup" runat="server" AutoGenerateColumns="false" OnDataBound="grdGroup_DataBound" OnPageIndexChanging="grdGroup_PageIndexChanging" OnRowCreated="grdGroup_RowCreated" OnRowDataBound="grdGroup_RowDataBound" OnSelectedIndexChanged="grdGroup_SelectedIndexChanged" OnSorting="grdGroup_Sorting"><Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnSelect" runat="server" OnClick="ibtnSelect_Click" /></ItemTemplate></asp:TemplateField><asp:BoundField DataField="GrpId" /><asp:BoundField DataField="GrpDescription" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnAddItem" runat="server" OnClick="btnAddItem_Click" /><asp:Button ID="btnEditGroup" runat="server" OnClick="btnEditGroup_Click" /><asp:Button ID="btnDeleteGroup" runat="server" OnClick="btnDeleteGroup_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<span id="spanExtePropManagerItemTitle" runat="server"></span>
<asp:GridView ID="grdItem" runat="server" AutoGenerateColumns="false" OnDataBound="grdItem_DataBound" OnPageIndexChanging="grdItem_PageIndexChanging" OnRowDataBound="grdItem_RowDataBound" OnSorting="grdItem_Sorting"><Columns><asp:BoundField DataField="ItemId" /><asp:BoundField DataField="ItemDescription" /><asp:BoundField DataField="ItemDefault" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnEditItem" runat="server" OnClick="btnEditItem_Click" /><asp:Button ID="btnDeleteItem" runat="server" OnClick="btnDeleteItem_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnAddGroup" runat="server" OnClick="btnAddGroup_Click" />
<asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" />
<asp:Button ID="btnExport" runat="server" OnClick="btnExport_Click" />
<asp:HiddenField ID="hdfGroup" runat="server" />
</form>
</body>
</html>
