<%@ Page Language="C#" AutoEventWireup="true" Inherits="RssManager, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="oScrMan" runat="server" />
<asp:UpdateProgress ID="updateProgress" runat="server"><ProgressTemplate></ProgressTemplate></asp:UpdateProgress>
<asp:Menu ID="mnuMain" runat="server" RenderingMode="Table" OnMenuItemClick="mnuMain_MenuItemClick"><Items><asp:MenuItem Text="Local" Value="0" /><asp:MenuItem Text="Externos" Value="1" /></Items></asp:Menu>
<div id="divLoggedUser" runat="server"></div>
<asp:Label ID="lblLoggedUser" runat="server" />
<asp:UpdatePanel ID="updContent" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblType" runat="server" />
<asp:Image ID="ImgRss" runat="server" />
<span id="spanRssmanager" runat="server"></span>
<asp:Panel ID="HeaderRssLocal" runat="server" />
<span id="spanRssTitle" runat="server"></span>
<asp:TextBox ID="txtRssTitulo" runat="server" />
<span id="spanRssLink" runat="server"></span>
<asp:TextBox ID="txtRssEnlace" runat="server" />
<span id="spanRssDescription" runat="server"></span>
<asp:TextBox ID="txtRssDescripcion" runat="server" />
<span id="spanRssDate" runat="server"></span>
<asp:TextBox ID="txtRssPublicacion" runat="server" />
<span id="spanRssCategory" runat="server"></span>
<asp:TextBox ID="txtRssCategoria" runat="server" />
<asp:GridView ID="grdRssLocal" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdRssLocal_RowDataBound"><Columns><asp:BoundField DataField="Titulo" /><asp:BoundField DataField="Fecha" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnDeleteRssLocal" runat="server" OnClick="btnDeleteRssLocal_Click" /><asp:Button ID="btnEditOrg" runat="server" OnClick="btnEditOrg_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:GridView ID="grdRss" runat="server" AutoGenerateColumns="false" OnDataBound="grdRss_DataBound" OnRowCreated="grdRss_RowCreated" OnRowDataBound="grdRss_RowDataBound"><Columns><asp:BoundField DataField="Id" /><asp:BoundField DataField="Titulo" /><asp:BoundField DataField="Enlace" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnDeleteOrg" runat="server" OnClick="btnDeleteOrg_Click" /><asp:Button ID="btnEditOrg" runat="server" OnClick="btnEditOrg_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnAddRss" runat="server" OnClick="btnAddRss_Click" />
</form>
</body>
</html>
