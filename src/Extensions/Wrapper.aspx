<%@ Page Language="C#" Inherits="Melreza.WebStore.Extranet.Web.UI.ExtensionPageBase" %>
<script runat="server">
    // ApplicationModule rewrites /Extensions/{Name}/{Control}.ascx here and leaves the path of the
    // extension's control in Context.Items["UC2Load"].
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        ExtensionContent.Controls.Add(LoadControl((string)Context.Items["UC2Load"]));
    }
</script>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:PlaceHolder ID="ExtensionContent" runat="server" />
</asp:Content>
