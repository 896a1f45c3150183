/*
 * Starts the runtime application when the module is initialized, stops it on dispose, and hooks
 * two request events. At BeginRequest, a request for a user control under an extension folder is
 * mapped to the active extension's versioned folder. The resolved path is stored in the request
 * items under "UC2Load" and the request is rewritten to a wrapper page. After session state is
 * acquired, authenticated requests take their thread culture from the user's stored UI culture.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Melreza.WebStore.Compatibility.Data;
using Melreza.WebStore.Compatibility.Managers;
using Melreza.WebStore.Extensions;
using Melreza.WebStore.Runtime;
using User = Melreza.WebStore.Compatibility.Data.User;

namespace Melreza.WebStore.Extranet.Web
{
    public class ApplicationModule : IHttpModule
    {
        private const string K_SECTION_NAME = "APPLICATION";

        #region IHttpModule Members

        public void Dispose()
        {
            Application.Stop();
        }

        public void Init(HttpApplication context)
        {
            Melreza.WebStore.Runtime.Application.Start();
            context.PostAcquireRequestState += new EventHandler(context_PostAcquireRequestState);
            context.BeginRequest += new EventHandler(context_BeginRequest);
        }

        private void context_BeginRequest(object sender, EventArgs e)
        {
            String requestedFilePath = HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath;
            if (requestedFilePath.StartsWith("~/Extensions/", StringComparison.InvariantCultureIgnoreCase))
            {
                // Group 1 captures the extension name and group 2 the control name, so
                // "~/Extensions/Shop/Cart.ascx" yields "Shop" and "Cart".
                Match m = Regex.Match(requestedFilePath, @"~/Extensions/(\w+)/(\w+).ascx");
                if (m.Success)
                {
                    string extensionName = m.Groups[1].Value;

                    var extensionManager = new ExtensionManager();
                    // Only active extensions are considered, names compare case-insensitively, and
                    // the first match wins.
                    ExtensionInfo extensionInfo = extensionManager.GetExtensionInfos().Where(ei => ei.IsActive).FirstOrDefault(ei => String.Equals(ei.Name, extensionName, StringComparison.InvariantCultureIgnoreCase));

                    // With no active match, the request continues to its original path unchanged.
                    if (extensionInfo != null)
                    {
                        // For extension Shop with version 2 this builds
                        // "~/Extensions/Shop.2/www/Cart.ascx".
                        var fileName = string.Format("~/Extensions/{0}.{1}/www/{2}.ascx", extensionInfo.Name, extensionInfo.Version, m.Groups[2].Value);
                        HttpContext.Current.Items["UC2Load"] = fileName;
                        HttpContext.Current.RewritePath("~/Extensions/Wrapper.aspx", false);
                    }
                }
            }
        }

        private void context_PostAcquireRequestState(object sender, EventArgs e)
        {
            if (!HttpContext.Current.User.Identity.IsAuthenticated)
                return;
            string authLogin = HttpContext.Current.User.Identity.Name;
                User user = User.GetByLogin(authLogin);
                // Both formatting culture and UI culture are set, so the request is handled in the
                // user's culture.
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = user.UICulture;
        }

        #endregion
    }
}
