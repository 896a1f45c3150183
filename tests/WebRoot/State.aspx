<%@ Page Language="C#" Inherits="Melreza.WebStore.Extranet.Web.UI.PageBase" %>
<script runat="server">
    System.Collections.Generic.List<string> _trail = new System.Collections.Generic.List<string>();

    protected void Page_PreInit(object sender, EventArgs e) { _trail.Add("PreInit:" + PageState); }
    protected void Page_Init(object sender, EventArgs e) { _trail.Add("Init:" + PageState); }
    protected void Page_InitComplete(object sender, EventArgs e) { _trail.Add("InitComplete:" + PageState); }
    protected void Page_PreLoad(object sender, EventArgs e) { _trail.Add("PreLoad:" + PageState); }
    protected void Page_LoadComplete(object sender, EventArgs e) { _trail.Add("LoadComplete:" + PageState); }
    protected void Page_PreRender(object sender, EventArgs e) { _trail.Add("PreRender:" + PageState); }

    protected void Page_Load(object sender, EventArgs e)
    {
        _trail.Add("Load:" + PageState);
        if (Request.QueryString["save"] != null)
            SaveExtraState("Filter", Request.QueryString["save"]);
        Response.Write("[extra:" + (GetExtraState<string>("Filter") ?? "none") + "]");
    }

    protected override void Render(HtmlTextWriter writer)
    {
        base.Render(writer);
        writer.Write("[trail:{0},Render:{1}]", string.Join(",", _trail), PageState);
    }
</script>
<html><body><form id="TheForm" runat="server"><asp:Button ID="Send" runat="server" Text="Send" /></form></body></html>
