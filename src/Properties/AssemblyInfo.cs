using System.Web.UI;

[assembly: WebResource("Melreza.WebStore.Extranet.Web.UI.WebControls.ValidationSummary.js", "text/javascript")]
