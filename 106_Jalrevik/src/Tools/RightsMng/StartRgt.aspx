<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrontEndLayer_Jalrevik.UserManager.ToolsSysInfo, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScripMan1" runat="server" />
<asp:UpdatePanel ID="UdPnl1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Image ID="ImgProps" runat="server" />
<span id="ExtRightManager" runat="server"></span>
<span id="SpanRigthGroups" runat="server"></span>
<asp:GridView ID="grdGroup" runat="server" AutoGenerateColumns="false" OnDataBound="grdGroup_DataBound" OnPageIndexChanged="grdGroup_PageIndexChanged" OnRowCreated="grdGroup_RowCreated" OnRowDataBound="grdGroup_RowDataBound" OnSelectedIndexChanged="grdGroup_SelectedIndexChanged" OnSorting="grdGroup_Sorting"><Columns><asp:TemplateField><ItemTemplate><asp:ImageButton ID="ibtnSelect" runat="server" OnClick="ibntSelect_Click" /></ItemTemplate></asp:TemplateField><asp:BoundField DataField="GrpId" /><asp:BoundField DataField="GrpDescription" /><asp:BoundField DataField="GrpDate" /><asp:BoundField DataField="GrpUsrId" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnAddItem" runat="server" OnClick="btnAddItem_Click" /><asp:Button ID="btnEditGroup" runat="server" OnClick="btnEditGroup_Click" /><asp:Button ID="btnDeleteGroup" runat="server" OnClick="btnDeleteGroup_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<span id="SpanRightItem" runat="server"></span>
<asp:GridView ID="grdItem" runat="server" AutoGenerateColumns="false" OnDataBound="grdItem_DataBound" OnRowDataBound="grdItem_RowDataBound" OnSorting="grdItem_Sorting"><Columns><asp:BoundField DataField="ItemId" /><asp:BoundField DataField="ItemDescription" /><asp:BoundField DataField="ItemDefValue" /><asp:BoundField DataField="ItemDate" /><asp:BoundField DataField="ItemType" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnEditItem" runat="server" OnClick="btnEditItem_Click" /><asp:Button ID="btnDeleteItem" runat="server" OnClick="btnDeleteItem_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnAddGroup" runat="server" OnClick="btnAddGroup_Click" />
<asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" />
<asp:Button ID="btnExport" runat="server" OnClick="btnExport_Click" />
<asp:HiddenField ID="hdfGroup" runat="server" />
</form>
</body>
</html>
