<%@ Control Language="C#" %>
<%@ Import Namespace="Melreza.Common.Logging" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        LoggerContext.Current.Log(LogLevel.Warning, "Demo warning");
    }
</script>
<p id="hello">Hello in <%= System.Threading.Thread.CurrentThread.CurrentUICulture.Name %>|<%= System.Threading.Thread.CurrentThread.CurrentCulture.Name %></p>
