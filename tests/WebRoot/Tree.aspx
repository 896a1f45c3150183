<%@ Page Language="C#" %>
<%@ Import Namespace="Melreza.WebStore.Extranet.Web.UI" %>
<script runat="server">
    class Category
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public override string ToString() { return Name; }
    }

    class Section
    {
        public string Code { get; set; }
        public string ParentCode { get; set; }
        public override string ToString() { return Code; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        var categories = new[]
        {
            new Category { Id = 1, ParentId = 0, Name = "Clothes" },
            new Category { Id = 2, ParentId = 1, Name = "Shirts" },
            new Category { Id = 3, ParentId = 2, Name = "Linen" },
            new Category { Id = 4, ParentId = 0, Name = "Shoes" },
            new Category { Id = 5, ParentId = 9, Name = "Lost" },
            new Category { Id = 6, ParentId = 1, Name = "Coats" }
        };
        Categories.DataSource = categories.ToHierarchicalEnumerable(c => c.Id, c => c.ParentId, 0);
        Categories.DataBindings.Add(new TreeNodeBinding { TextField = "Item" });
        // A node binds to the LinqNode (Item, Path, Type), whose Item is the category.
        Categories.DataBind();
        Response.Write("[tree:" + Describe(Categories.Nodes) + "]");

        // Reference keys: the roots are the sections without a parent code.
        var sections = new[] { new Section { Code = "home" }, new Section { Code = "faq", ParentCode = "home" }, new Section { Code = "legal" } };
        Sections.DataSource = sections.ToHierarchicalEnumerable(s => s.Code, s => s.ParentCode, (string)null);
        Sections.DataBindings.Add(new TreeNodeBinding { TextField = "Item" });
        Sections.DataBind();
        Response.Write("[sections:" + Describe(Sections.Nodes) + "]");
    }

    string Describe(TreeNodeCollection nodes)
    {
        var parts = new System.Collections.Generic.List<string>();
        foreach (TreeNode node in nodes)
            parts.Add(node.ChildNodes.Count == 0 ? node.Text : node.Text + "(" + Describe(node.ChildNodes) + ")");
        return string.Join(",", parts);
    }
</script>
<html><body><form id="TheForm" runat="server"><asp:TreeView ID="Categories" runat="server" /><asp:TreeView ID="Sections" runat="server" /></form></body></html>
