<%@ Application Language="C#" %>
<script runat="server">
    // The addresses the portal's pages read from Application[], taken from the appSettings of Web.config.
    void Application_Start(object sender, EventArgs e)
    {
        foreach (string szKey in new string[] { "SiteLocation", "DGGraphicTrace", "DGSensorsShow", "DGCube", "DGDeepView", "DGNews", "JalrevikKPI", "DGBPConnectorsRoot" })
            Application[szKey] = System.Configuration.ConfigurationManager.AppSettings[szKey];
    }
</script>
