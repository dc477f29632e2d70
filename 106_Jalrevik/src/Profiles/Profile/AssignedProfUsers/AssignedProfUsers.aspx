<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AssignedProfUsers_AssignedProfUsers, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="frmAssignedUsers" runat="server">
<asp:Panel ID="pnlFilter" runat="server" />
<table><tr><td id="tdFilterCaption" runat="server"></td></tr></table>
<asp:Image ID="Image3" runat="server" />
<span id="spanAssingUsers" runat="server"></span>
<asp:HiddenField ID="hidState" runat="server" />
<asp:Image ID="Image2" runat="server" />
<span id="spanUsersUnAssigned" runat="server"></span>
<asp:Button ID="btnUnCheckAllUsersUnAsg" runat="server" />
<asp:Button ID="btnCheckAllUsersUnAsg" runat="server" />
<asp:Button ID="btnReverseUsersUnAsg" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnAplicarFiltroUnAssigned" runat="server" OnClick="btnAplicarFiltroUnAssigned_Click" />
<asp:Button ID="btnRefrescarUnAssigned" runat="server" OnClick="btnRefrescarUnAssigned_Click" />
<span id="spanUsrIdUnAssigned" runat="server"></span>
<asp:TextBox ID="txtUsrIdUnAssigned" runat="server" />
<span id="spanUsrFirstNameUnAssigned" runat="server"></span>
<asp:TextBox ID="txtUsrFirstNameUnAssigned" runat="server" />
<span id="spanUsrLastNameUnAssigned" runat="server"></span>
<asp:TextBox ID="txtUsrLastNameUnAssigned" runat="server" />
<asp:GridView ID="gridUnAssignedUsr" runat="server" AutoGenerateColumns="false" OnDataBound="gridUnAssignedUsr_DataBound" OnPageIndexChanging="gridUnAssignedUsr_PageIndexChanging" OnRowCreated="gridUnAssignedUsr_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /><asp:GridView ID="gridAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridAssignedUoChild" runat="server" AutoGenerateColumns="false" OnDataBound="gridAssignedUoChild_DataBound" OnRowCreated="gridAssignedUoChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridUnAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridUnAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridUnAssignedUoChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridUnAssignedUoChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPagingUnAssigned" runat="server"></div>
<span id="span1" runat="server"></span>
<span id="span2" runat="server"></span>
<span id="span3" runat="server"></span>
<span id="span4" runat="server"></span>
<asp:Button ID="btnOk1" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel1" runat="server" />
<asp:Image ID="Image1" runat="server" />
<span id="spanUsersAssigned" runat="server"></span>
<asp:Button ID="btnUnCheckAllUsersAsg" runat="server" />
<asp:Button ID="btnCheckAllUsersAsg" runat="server" />
<asp:Button ID="btnReverseUsersAsg" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<span id="spanFilter2" runat="server"></span>
<asp:Button ID="btnAplicarFiltroAssigned" runat="server" OnClick="btnAplicarFiltroAssigned_Click" />
<asp:Button ID="btnRefrescarAssigned" runat="server" OnClick="btnRefrescarAssigned_Click" />
<span id="spanUsrIdAssigned" runat="server"></span>
<asp:TextBox ID="txtUsrIdAssigned" runat="server" />
<span id="spanUsrFirstNameAssigned" runat="server"></span>
<asp:TextBox ID="txtUsrFirstNameAssigned" runat="server" />
<span id="spanUsrLastNameAssigned" runat="server"></span>
<asp:TextBox ID="txtUsrLastNameAssigned" runat="server" />
<asp:GridView ID="gridAssignedUsr" runat="server" AutoGenerateColumns="false" OnDataBound="gridAssignedUsr_DataBound" OnPageIndexChanging="gridAssignedUsr_PageIndexChanging" OnRowCreated="gridAssignedUsr_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /><asp:GridView ID="gridAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridAssignedUoChild" runat="server" AutoGenerateColumns="false" OnDataBound="gridAssignedUoChild_DataBound" OnRowCreated="gridAssignedUoChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridUnAssignedOrgChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridUnAssignedOrgChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView><asp:GridView ID="gridUnAssignedUoChild" runat="server" AutoGenerateColumns="false" OnRowCreated="gridUnAssignedUoChild_RowCreated"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><input type="checkbox" id="chkAssignedGridUo" runat="server" category="OperationalUnitAssigned" /><input type="checkbox" id="chkUnAssignedGridUo" runat="server" category="OperationalUnitUnAssigned" /><asp:Label ID="lblOrgIdImage" runat="server" /><asp:Label ID="lblUoIdImage" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divPagingAssigned" runat="server"></div>
<span id="spanInformation2" runat="server"></span>
<span id="spanPageOneToOne2" runat="server"></span>
<span id="spanCount2" runat="server"></span>
<span id="spanUsers2" runat="server"></span>
<asp:Button ID="btnOk2" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnCancel2" runat="server" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
