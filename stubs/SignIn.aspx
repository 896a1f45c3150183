<%-- Stand-in for the store's sign-in screen, which this code does not hold: a GET of
     /SignIn.aspx?login=NAME signs NAME in with forms authentication, with no password. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        FormsAuthentication.SetAuthCookie(Request.QueryString["login"], false);
        Response.Write("signed in");
    }
</script>
