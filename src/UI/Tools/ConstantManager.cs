/*
 * Holds string constants grouped as section names, culture codes and grant codes, which other code
 * refers to by name.
 */
namespace Melreza.WebStore.Extranet.Web.UI.Tools
{
	public static class ConstantManager
	{
		#region Sections

		/// <summary>
		/// Has the same value that TaxCategoryProductViewModel passes as its section when it builds
		/// TaxCategory and TaxType.
		/// </summary>
		public const string SECTION_APPLICATION	=	"APPLICATION";
		public const string SECTION_GENERIC = "GENERIC";

		#endregion

        #region Languages (codes)

        // Code langauges
        public const string FRENCH_CODE_LANGUAGE = "fr-FR";
        /// <summary>
        /// Culture names in language-region form, the form CultureInfo accepts.
        /// </summary>
        public const string USA_CODE_LANGUAGE = "en-US";
        public const string ENGLAND_CODE_LANGUAGE = "en-GB";

        #endregion

		
		#region Rights

		/// <summary>
		/// Liste des codes
		/// </summary>
		public struct GrantCode
		{
			/// <summary>
			/// Being const, these values are copied into callers at compile time, so changing one
			/// means rebuilding every assembly that uses it.
			/// </summary>
			public const string VIEW_PRODUCT = "ViewProduct";
			public const string VIEW_CATEGORIES = "ViewCategories";
			public const string VIEW_STOCK = "ViewStock";
			public const string VIEW_CATALOG = "ViewCatalog";
			/// <summary>
			/// Code receives the string values, not the constant names; here and for
			/// VIEW_ORDERCLIENT the two differ.
			/// </summary>
			public const string VIEW_URLREWRITE = "ViewUrlRewriting";
			public const string VIEW_DISCOUNT = "ViewDiscount";
			public const string VIEW_REFPOS = "ViewRefPos";
			public const string VIEW_SEGMENTATION = "ViewSegmentation";
			public const string VIEW_ORDER = "ViewOrder";
			public const string VIEW_ORDERMAP = "ViewOrderMap";
			public const string VIEW_ORDERCLIENT = "ViewOrdersByCustomer";
			public const string VIEW_REPORT = "ViewReport";
			public const string VIEW_GRAPH = "ViewGraph";
			public const string VIEW_PASSWORD = "ViewPassword";
			public const string VIEW_SETTINGSMERCHANT = "ViewSettingsMerchant";
			public const string VIEW_PRODUCTCONTENT = "ViewProductContent";
			public const string VIEW_CUSTOMERCONTENT = "ViewCustomerContent";
			public const string VIEW_SHIPPING = "ViewShipping";
			public const string VIEW_TAXES = "ViewTaxes";
			public const string ADMINISTRATION = "Administration";

		}

		#endregion
	}
}
