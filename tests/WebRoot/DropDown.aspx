<%@ Page Language="C#" %>
<%@ Import Namespace="Melreza.WebStore.Extranet.Web.UI" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Choice.TryToSetValue(Request.QueryString["value"], () => Response.Write("[fallback]"));
        // Bound after the call: the value is matched at PreRender.
        Choice.Items.Add(new ListItem("Beta", "Beta"));
    }
</script>
<html><body><form id="TheForm" runat="server">
<asp:DropDownList ID="Choice" runat="server"><asp:ListItem Value="Alpha" Selected="True" /></asp:DropDownList>
</form></body></html>
