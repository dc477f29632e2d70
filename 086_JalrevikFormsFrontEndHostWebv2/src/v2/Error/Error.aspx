<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="Jalrevik.Forms.FrontEnd.Host.Web.v2.Error.Error" %>
<%-- At ~/v2/Error/Error.aspx, where the pages send their errors (index.aspx.cs, EditProject.aspx.cs); the class is Error/Error.aspx.cs. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Jalrevik Forms - Error</title>
</head>
<body>
    <form id="form1" runat="server">
        <div class="alert alert-danger">
            <asp:Label ID="lblMessage" runat="server" />
        </div>
    </form>
</body>
</html>
