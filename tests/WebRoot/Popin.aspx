<%@ Page Language="C#" Inherits="Melreza.WebStore.Extranet.Web.UI.PageBase" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        ShowPopin(Editor, "ShowEditor");
        HidePopin(Confirmation, "HideConfirmation");
    }
</script>
<html><body><form id="TheForm" runat="server">
<asp:ScriptManager ID="Scripts" runat="server" />
<asp:Panel ID="Editor" runat="server" />
<asp:Panel ID="Confirmation" runat="server" />
</form></body></html>
