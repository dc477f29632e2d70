<%@ Page Language="C#" AutoEventWireup="true" Inherits="RssEdit, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="oScrMan" runat="server" />
<asp:Panel ID="pnlFilter" runat="server" />
<asp:UpdateProgress ID="updateProgress" runat="server"><ProgressTemplate></ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="updContent" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="spanNewRss" runat="server"></span>
<span id="spanNewRssTitle" runat="server"></span>
<asp:TextBox ID="txtRssTitulo" runat="server" />
<span id="spanNewRssLink" runat="server"></span>
<asp:TextBox ID="txtRssEnlace" runat="server" />
<span id="spanNewRssDes" runat="server"></span>
<asp:TextBox ID="txtRssDes" runat="server" />
<span id="spanNewRssDate" runat="server"></span>
<asp:TextBox ID="txtRssPubDate" runat="server" />
<span id="spanNewRssAuthor" runat="server"></span>
<asp:TextBox ID="txtRssAuthor" runat="server" />
<asp:Image ID="Image1" runat="server" />
<span id="spanNewRssProfiles" runat="server"></span>
<asp:Button ID="btnAll" runat="server" OnClick="btnAll_Click" />
<asp:Button ID="btnNone" runat="server" OnClick="btnNone_Click" />
<asp:Button ID="ntnReverse" runat="server" OnClick="ntnReverse_Click" />
<asp:ObjectDataSource ID="ObjDataSource" runat="server" TypeName="Jalrevik.ProfInterface.Engine" SelectMethod="GetAll" />
<asp:GridView ID="gridRss" runat="server" AutoGenerateColumns="false" OnDataBound="gridSrvWnd_DataBound" OnRowCreated="gridSrvWnd_RowCreated" DataSourceID="ObjDataSource"><Columns><asp:BoundField DataField="ProfId" /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkAddRss" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<span id="spanNewRssInfo" runat="server"></span>
<span id="spanNewRssCant" runat="server"></span>
<span id="spanNewRssProfFound" runat="server"></span>
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click1" />
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click1" />
</form>
</body>
</html>
