/*
 * Replaces the value of the first action attribute written in a request with the raw request URL.
 * The adapter renders its control through the wrapping writer, which allows only one rewrite per
 * request by setting a flag in the request's item store.
 */
using System.Web.UI;
using System.Web.UI.Adapters;
namespace Melreza.WebStore.Extranet.Web.UI.Adapters
{
    public class FormRewriterControlAdapter : ControlAdapter
    {
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(new RewriteFormHtmlTextWriter(writer));
        }
    }
    public class RewriteFormHtmlTextWriter : HtmlTextWriter
    {
        public RewriteFormHtmlTextWriter(HtmlTextWriter writer)
            : base(writer)
        {
            this.InnerWriter = writer.InnerWriter;
        }
        public RewriteFormHtmlTextWriter(System.IO.TextWriter writer)
            : base(writer)
        {
            this.InnerWriter = writer;
        }
        public override void WriteAttribute(string name, string value, bool fEncode)
        {
            if (name == "action")
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;
                // The flag lives in HttpContext.Items, so any later action attribute in the same
                // request keeps its given value.
                if (context.Items["ActionAlreadyWritten"] == null)
                {
                    value = context.Request.RawUrl;
                    context.Items["ActionAlreadyWritten"] = true;
                }
            }
            base.WriteAttribute(name, value, fEncode);
        }
    }
}
