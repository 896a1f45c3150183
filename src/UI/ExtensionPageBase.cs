using System;
using System.Net.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Melreza.WebStore.Extranet.Web.UI.Tools;
using System.Resources;
using System.Web.Hosting;
using Melreza.WebStore.Extranet.Web.DataSources;

namespace Melreza.WebStore.Extranet.Web.UI
{
    /// <summary>
    /// Classe représentant une page.
    /// </summary>
    public class ExtensionPageBase : PageBase
    {
        #region Page/master loading

        /// <summary>
        /// Called before initialization
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreInit(EventArgs e)
        {
            //Check if the Master page file has been set already
            if (string.IsNullOrEmpty(Page.MasterPageFile))
            {
                //Set the default master page file path
                Page.MasterPageFile = "~/App_Masters/DefaultLayout.Master";
            }

            base.OnPreInit(e);
        }
        #endregion Page/master loading

        
    }
}
