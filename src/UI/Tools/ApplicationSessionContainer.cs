using System;
using System.Web.SessionState;

namespace Melreza.WebStore.Extranet.Web.UI.Tools
{
    /// <summary>
    /// The application's values kept in one user session.
    /// </summary>
    [Serializable]
    public class ApplicationSessionContainer
    {
        private const string K_SESSION_KEY = "ApplicationSessionContainer";

        /// <summary>
        /// Returns the container kept in the given session, made on first call.
        /// </summary>
        /// <param name="session">The user session.</param>
        public static ApplicationSessionContainer GetInstance(HttpSessionState session)
        {
            ApplicationSessionContainer container = session[K_SESSION_KEY] as ApplicationSessionContainer;
            if (container == null)
            {
                container = new ApplicationSessionContainer();
                session[K_SESSION_KEY] = container;
            }
            return container;
        }

        /// <summary>
        /// The merchant the user currently works for.
        /// </summary>
        public Guid CurrentMerchantId { get; private set; }

        /// <summary>
        /// Makes the given merchant the current one.
        /// </summary>
        /// <param name="merchantId">The merchant id.</param>
        public void ChangeMerchant(Guid merchantId)
        {
            CurrentMerchantId = merchantId;
        }
    }
}
