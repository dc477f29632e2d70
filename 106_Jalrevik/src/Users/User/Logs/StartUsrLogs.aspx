<%@ Page Language="C#" AutoEventWireup="true" Inherits="Start, Jalrevik.UsrManager.FrontEnd" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Panel ID="pnlFilter" runat="server" />
<span id="spanLogs" runat="server"></span>
<span id="spanFilter" runat="server"></span>
<asp:Button ID="btnRefrescar" runat="server" OnClick="btnRefrescar_Click" />
<asp:Button ID="btnImprimir" runat="server" />
<span id="spandesde" runat="server"></span>
<input type="text" id="txt_Desde" runat="server" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_Hasta" ControlToCompare="txt_Desde" Operator="GreaterThanEqual" Type="Date" />
<span id="spanhasta" runat="server"></span>
<input type="text" id="txt_Hasta" runat="server" />
<span id="spanuser" runat="server"></span>
<asp:TextBox ID="txtUser" runat="server" />
<asp:GridView ID="gridUsers" runat="server" AutoGenerateColumns="false" OnDataBound="gridUsers_DataBound" DataSourceID="oDataSourceLogs"><Columns><asp:BoundField DataField="UsrLogId" /><asp:BoundField DataField="UsrId" /><asp:BoundField DataField="LogDate" /><asp:BoundField DataField="LogEvent" /><asp:BoundField DataField="LogDescription" /><asp:TemplateField><ItemTemplate><asp:Label ID="lblLogDetails" runat="server" /><asp:Label ID="lblLogDetailsExtraLong" runat="server" /><asp:Panel ID="pnlGrillaLog" runat="server"><asp:GridView ID="grdLogDetails" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundField DataField="Key" /><asp:BoundField DataField="Value" /></Columns></asp:GridView></asp:Panel></ItemTemplate></asp:TemplateField></Columns></asp:GridView>
<asp:ObjectDataSource ID="oDataSourceLogs" runat="server" TypeName="Jalrevik.UsrComponents.Engine" SelectMethod="GetAllNode" />
</form>
</body>
</html>
