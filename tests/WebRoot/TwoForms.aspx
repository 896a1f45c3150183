<%@ Page Language="C#" %>
<script runat="server">
    // Renders a second page, and so a second form, in the same request.
    protected override void Render(HtmlTextWriter writer)
    {
        base.Render(writer);
        if (Context.Items["SecondForm"] == null)
        {
            Context.Items["SecondForm"] = true;
            Server.Execute("~/TwoForms.aspx");
        }
    }
</script>
<html><body><form id="TheForm" runat="server"></form></body></html>
