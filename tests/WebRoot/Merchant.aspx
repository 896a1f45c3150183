<%@ Page Language="C#" Inherits="Melreza.WebStore.Extranet.Web.UI.PageBase" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["merchant"] != null)
            new Melreza.WebStore.Extranet.Web.Operators.UserProfileOperator(Guid.NewGuid()).ChangeMerchant(new Guid(Request.QueryString["merchant"]));
        Response.Write("[merchant:" + ApplicationSession.CurrentMerchantId + "]");
    }
</script>
