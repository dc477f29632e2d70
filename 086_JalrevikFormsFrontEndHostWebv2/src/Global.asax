<%@ Application Language="C#" %>
<%@ Import Namespace="System.Web.Http" %>
<%@ Import Namespace="System.Web.Routing" %>
<script runat="server">
    // Web API of the site (Helpers/FileUploadController): api/{controller}/{action}.
    void Application_Start(object sender, EventArgs e)
    {
        RouteTable.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}");
    }
</script>
