<%@ Page Language="C#" Inherits="Melreza.WebStore.Extranet.Web.UI.PageBase" %>
<%@ Import Namespace="Melreza.Common.Logging" %>
<%@ Import Namespace="Melreza.WebStore.Extranet.Web.UI" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        LoggerContext.Current.Log(LogLevel.Debug, "debug message");
        LoggerContext.Current.Log(LogLevel.Info, "info message");
        LoggerContext.Current.Log(LogLevel.Warning, "warning message");
        LoggerContext.Current.Log(LogLevel.Error, "error message");
        LoggerContext.Current.Log(LogLevel.Error, "");
        LogMessage(PageMessageType.Warning, "direct message", "first detail", "second detail");
    }

    protected override void Render(HtmlTextWriter writer)
    {
        base.Render(writer);
        foreach (PageMessage message in Messages)
            writer.Write("[{0}:{1}:{2}]", message.MessageType, message.Message, string.Join(",", message.SubMessages));
        try
        {
            LogMessage(PageMessageType.Error, "too late");
        }
        catch (Exception exception)
        {
            writer.Write("[refused:{0}]", exception.Message);
        }
    }
</script>
