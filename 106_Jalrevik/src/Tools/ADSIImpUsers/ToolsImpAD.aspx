<%@ Page Language="C#" AutoEventWireup="true" Inherits="ToolsImpAD, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="oScrMan" runat="server" />
<asp:UpdateProgress ID="progAD" runat="server" />
<asp:UpdatePanel ID="upPnlAD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Image ID="Image1" runat="server" />
<span id="ADTitle" runat="server"></span>
<asp:CheckBox ID="chkEnableAD" runat="server" />
<span id="spanEnableAD" runat="server"></span>
<asp:RadioButton ID="rbtnLDAPServer" runat="server" GroupName="grp" />
<span id="spanLDAPServer" runat="server"></span>
<asp:TextBox ID="txtLDAPServer" runat="server" />
<asp:RadioButton ID="rbtnExternalLogin" runat="server" GroupName="grp" />
<span id="spanNota" runat="server"></span>
<span id="spanNotaTexto" runat="server"></span>
<asp:Button ID="btnGuardar" runat="server" OnClick="btnGuardar_Click" />
<asp:Image ID="ImgSvcWnd" runat="server" />
<span id="TitleImpUsuarios" runat="server"></span>
<span id="spanDomainAD" runat="server"></span>
<asp:TextBox ID="txtADDomain" runat="server" />
<span id="spanOrganizacion" runat="server"></span>
<asp:DropDownList ID="ddlOrg" runat="server" OnSelectedIndexChanged="ddlOrg_SelectedIndexChanged" />
<span id="spanMsvUsrUo" runat="server"></span>
<asp:DropDownList ID="ddlUo" runat="server" />
<span id="spanFiltrarGrupoPor" runat="server"></span>
<asp:TextBox ID="txtGroupFilter" runat="server" />
<asp:Button ID="btnFiltrar" runat="server" OnClick="btnFiltrar_Click" />
<asp:GridView ID="gvwADGroups" runat="server" AutoGenerateColumns="false" OnRowCancelingEdit="gvwADGroups_RowCancelingEdit" OnRowEditing="gvwADGroups_RowEditing" OnRowUpdating="gvwADGroups_RowUpdating"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelVertical" runat="server" /><asp:DropDownList ID="ddlUserType" runat="server" /><span id="spnExpand" runat="server"></span><asp:CheckBox ID="chkSelGroup" runat="server" OnCheckedChanged="chkSelGroup_CheckedChanged" /><asp:CheckBox ID="chkSelUser" runat="server" OnCheckedChanged="chkSelUser_CheckedChanged" /><asp:GridView ID="gvwADUsers" runat="server" AutoGenerateColumns="false" OnPageIndexChanging="gvwADUsers_PageIndexChanging" OnRowCreated="gvwADUsers_RowCreated" OnSorting="gvwADUsers_Sorting"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelVertical" runat="server" /><asp:DropDownList ID="ddlUserType" runat="server" /><span id="spnExpand" runat="server"></span><asp:CheckBox ID="chkSelGroup" runat="server" OnCheckedChanged="chkSelGroup_CheckedChanged" /><asp:CheckBox ID="chkSelUser" runat="server" OnCheckedChanged="chkSelUser_CheckedChanged" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<div id="divVerticals" runat="server"></div>
<span id="spanAssignVerticals" runat="server"></span>
<asp:Button ID="btnUnCheckAllVerticals" runat="server" />
<asp:Button ID="btnCheckAllVerticals" runat="server" />
<asp:Button ID="btnReverseVerticals" runat="server" />
<asp:GridView ID="gridVerticals" runat="server" AutoGenerateColumns="false" OnRowDataBound="gridVerticals_RowDataBound"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelVertical" runat="server" /><asp:DropDownList ID="ddlUserType" runat="server" /><span id="spnExpand" runat="server"></span><asp:CheckBox ID="chkSelGroup" runat="server" OnCheckedChanged="chkSelGroup_CheckedChanged" /><asp:CheckBox ID="chkSelUser" runat="server" OnCheckedChanged="chkSelUser_CheckedChanged" /><asp:GridView ID="gvwADUsers" runat="server" AutoGenerateColumns="false" OnPageIndexChanging="gvwADUsers_PageIndexChanging" OnRowCreated="gvwADUsers_RowCreated" OnSorting="gvwADUsers_Sorting"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelVertical" runat="server" /><asp:DropDownList ID="ddlUserType" runat="server" /><span id="spnExpand" runat="server"></span><asp:CheckBox ID="chkSelGroup" runat="server" OnCheckedChanged="chkSelGroup_CheckedChanged" /><asp:CheckBox ID="chkSelUser" runat="server" OnCheckedChanged="chkSelUser_CheckedChanged" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Button ID="btnImportar" runat="server" OnClick="btnImportar_Click" />
<asp:PlaceHolder ID="phTmp" runat="server" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
