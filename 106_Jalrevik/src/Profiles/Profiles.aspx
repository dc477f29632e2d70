<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profiles, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<span id="spanProfiles" runat="server"></span>
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnAgregar" runat="server" OnClick="btnAgregar_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<span id="spanProfId" runat="server"></span>
<asp:TextBox ID="txtProfId" runat="server" />
<span id="spanDescription" runat="server"></span>
<asp:TextBox ID="txtProfDescription" runat="server" />
<asp:GridView ID="gridProf" runat="server" DataSourceID="objDataSource" AllowPaging="true" AutoGenerateColumns="false" OnDataBound="gridProf_DataBound" OnRowCreated="gridProf_RowCreated"><Columns><asp:BoundField DataField="ProfId" /><asp:BoundField DataField="ProfDescription" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnDeleteProf" runat="server" OnClick="btnDeleteProf_Click" /><asp:Button ID="btnEditProf" runat="server" OnClick="btnEditProf_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPaging" runat="server"></div>
<span id="spanInformation" runat="server"></span>
<span id="spanPageOnetoOne" runat="server"></span>
<span id="spanCount" runat="server"></span>
<span id="spanOrgs" runat="server"></span>
<asp:ObjectDataSource ID="objDataSource" runat="server" TypeName="Jalrevik.ProfInterface.Engine" />
</form>
</body>
</html>
