namespace Melreza.WebStore.Extranet.Web.UI
{
    /// <summary>
    /// Pour les cultures cibles
    /// </summary>
    public enum CulturesScope
    {
        /// <summary>
        /// Values are implicit (0, 1, 2); reordering members changes their numbers.
        /// </summary>
        Platform,
        Merchant,
        Store
    }
}
