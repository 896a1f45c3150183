/*
 * Switches the current merchant for the web session of the request being served.
 */
using System;
using Melreza.WebStore.Compatibility.Data;
using System.Web.Security;
using System.Security.Authentication;
using Melreza.WebStore.Extranet.Web.UI.Tools;
using System.Web;

namespace Melreza.WebStore.Extranet.Web.Operators
{
    /// <summary>
    /// Contains the user profile operations, such as changing the current merchant.
    /// </summary>
    public class UserProfileOperator
    {
        public UserProfileOperator(Guid userId)
        {
            UserId = userId;
        }
        public Guid UserId { get; private set; }


        public void ChangeMerchant(Guid merchantId)
        {
            // Reads HttpContext.Current.Session, so this can only run inside a request that has
            // session state enabled.
            ApplicationSessionContainer sessionContainer = ApplicationSessionContainer.GetInstance(HttpContext.Current.Session);
            sessionContainer.ChangeMerchant(merchantId);
        }
    }
}
