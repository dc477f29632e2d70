<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        Application["SiteLocation"] = System.Configuration.ConfigurationManager.AppSettings["SiteLocation"];
    }
</script>
