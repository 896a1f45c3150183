<%@ Application Language="C#" %>
<script runat="server">
    // Mono's ASP.NET ignores the <controlAdapters> of App_Browsers/Form.browser; this attaches the
    // same adapter for every request.
    protected void Application_BeginRequest(object sender, EventArgs e)
    {
        Request.Browser.Adapters[typeof(System.Web.UI.HtmlControls.HtmlForm)] = typeof(Melreza.WebStore.Extranet.Web.UI.Adapters.FormRewriterControlAdapter);
    }
</script>
