<%@ Page Language="C#" %>
<script runat="server">
    // The extranet has no sign-in screen: the tests sign in here with forms authentication.
    protected void Page_Load(object sender, EventArgs e)
    {
        FormsAuthentication.SetAuthCookie(Request.QueryString["login"], false);
        Response.Write("signed in");
    }
</script>
