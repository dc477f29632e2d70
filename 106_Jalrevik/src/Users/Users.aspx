<%@ Page Language="C#" AutoEventWireup="true" Inherits="Users_Users, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<span id="spanUsers" runat="server"></span>
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltro" runat="server" OnClick="btnAplicarFiltro_Click" />
<asp:Button ID="btnAgregar" runat="server" OnClick="btnAgregar_Click" />
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<span id="spanUsrId" runat="server"></span>
<asp:TextBox ID="txtUsrId" runat="server" />
<span id="spanUsrFirstName" runat="server"></span>
<asp:TextBox ID="txtUsrFirstName" runat="server" />
<span id="spanUsrLastName" runat="server"></span>
<asp:TextBox ID="txtUsrLastName" runat="server" />
<span id="spanEMail" runat="server"></span>
<asp:TextBox ID="txtUsrEMail" runat="server" />
<span id="spanGenero" runat="server"></span>
<asp:DropDownList ID="cboUsrGenero" runat="server"><asp:ListItem Value="ALL" /><asp:ListItem Value="F" /><asp:ListItem Value="M" /></asp:DropDownList>
<asp:GridView ID="gridUsr" runat="server" AllowPaging="true" AutoGenerateColumns="false" DataSourceID="objDataSource" OnDataBound="gridUsr_DataBound" OnRowCreated="gridUsr_RowCreated"><Columns><asp:BoundField DataField="UsrLastName" /><asp:BoundField DataField="UsrFirstName" /><asp:BoundField DataField="UsrId" /><asp:BoundField DataField="UsrGender" /><asp:BoundField DataField="UsrEMail" /><asp:TemplateField><ItemTemplate><asp:Button ID="btnDeleteUsr" runat="server" OnClick="btnDeleteUsr_Click" /><asp:Button ID="btnEditUsr" runat="server" OnClick="btnEditUsr_Click" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPaging" runat="server"></div>
<span id="spanInformation" runat="server"></span>
<span id="spanPageOnetoOne" runat="server"></span>
<span id="spanCantidad" runat="server"></span>
<span id="spanUO" runat="server"></span>
<asp:ObjectDataSource ID="objDataSource" runat="server" TypeName="Jalrevik.UsrInterface.Engine" />
</form>
</body>
</html>
