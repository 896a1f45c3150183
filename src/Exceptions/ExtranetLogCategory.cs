using Melreza.Common.Logging;
using Melreza.WebStore.Exceptions;

namespace Melreza.WebStore.Extranet.Web.Exceptions
{
    #region ExtranetLogCategory

    /// <summary>
    /// Class expliciting Extranet custom <see cref="LogCategory"/>s.
    /// </summary>
    /// <remarks>
    /// Use this class to define application-specific categories.
    /// </remarks>
    
    public static class ExtranetLogCategory
    {
        /// <summary>
        /// A child of the WebStore category, so extranet log entries nest under it.
        /// </summary>
        private static LogCategory _logCategory = new LogCategory(WebStoreLogCategory.LogCategory, "Extranet");


        /// <summary>
        /// Catégorie race Extranet
        /// </summary>
        public static LogCategory LogCategory
        {
            get
            {
                return _logCategory;
            }
        }
    }
    #endregion ExtranetLogCategory
}
