<%@ Page Language="C#" %>
<%@ Register TagPrefix="mel" Namespace="Melreza.WebStore.Extranet.Web.UI.WebControls" Assembly="Melreza.WebStore.Extranet.Web" %>
<html><body><form id="TheForm" runat="server">
<mel:ValidationSummary ID="Summary" runat="server" ValidationGroup="Edit" />
<asp:Label ID="NameLabel" runat="server" AssociatedControlID="Name" ForeColor="Blue" Text="Name" />
<asp:TextBox ID="Name" runat="server" BorderColor="Green" BorderWidth="2px" BorderStyle="Dashed" />
<asp:RequiredFieldValidator ID="NameRequired" runat="server" ControlToValidate="Name" ValidationGroup="Edit" ForeColor="Red" ErrorMessage="Name is required" />
<asp:Button ID="Send" runat="server" ValidationGroup="Edit" Text="Send" />
</form></body></html>
