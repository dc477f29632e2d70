<%@ Page Language="C#" AutoEventWireup="true" Inherits="AddUsrPlus, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title><script type="text/javascript" src="../../Includes/CollapsablePanels.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
<asp:Button ID="btnCheckAllVerticals" runat="server" />
<asp:Button ID="btnOk" runat="server" OnClick="btnOk_Click" />
<asp:Button ID="btnReverseVerticals" runat="server" />
<asp:Button ID="btnUnCheckAllVerticals" runat="server" />
<asp:CheckBox ID="chkShowUoProf" runat="server" OnCheckedChanged="chkShowUoProf_CheckedChanged" />
<asp:DropDownList ID="ddlOrg" runat="server" OnSelectedIndexChanged="ddlOrg_SelectedIndexChanged" />
<asp:DropDownList ID="ddlPrf" runat="server" />
<asp:DropDownList ID="ddlUo" runat="server" OnSelectedIndexChanged="ddlUo_SelectedIndexChanged" />
<div id="divVerticals" runat="server"></div>
<asp:GridView ID="gridVerticals" runat="server" AutoGenerateColumns="false" OnRowDataBound="gridVerticals_RowDataBound"><Columns><asp:TemplateField /><asp:TemplateField /><asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelVertical" runat="server" /><asp:DropDownList ID="ddlUserType" runat="server" /></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:Label ID="lblInicio" runat="server" />
<asp:Label ID="lblPrf" runat="server" />
<asp:Label ID="lnlFinal" runat="server" />
<asp:TextBox ID="txtFinal" runat="server" />
<asp:TextBox ID="txtInicio" runat="server" />
<asp:TextBox ID="txtprefijo" runat="server" />
<asp:PlaceHolder ID="phCtl" runat="server" />
</form>
</body>
</html>
