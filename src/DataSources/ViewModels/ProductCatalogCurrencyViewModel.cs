using System;
using Melreza.WebStore.Compatibility.Data;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    [Serializable]
    public class ProductCatalogCurrencyViewModel
    {
        public ProductCatalogCurrencyViewModel() { }
        private const string K_SECTION_APPLICATION = "APPLICATION";

        private CurrencyViewModel _currency;

        /// <summary>
        /// Gets or sets the catalog unique identifier.
        /// </summary>
        public Guid CatalogId { get; set; }

        /// <summary>
        /// Gets or sets the product unique identifier.
        /// </summary>
        public Guid ProductId { get; set; }

        /// <summary>
        /// Gets or sets the currency unique identifier.
        /// </summary>
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the crossed price.
        /// </summary>
        public decimal CrossedPrice { get; set; }

        /// <summary>
        /// Gets or sets the sale price.
        /// </summary>
        public decimal SalePrice { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        public CurrencyViewModel Currency
        {
            // The currency is loaded from the store on first access by CurrencyId, then cached;
            // changing CurrencyId later does not reload it.
            get
            {
                if (_currency == null)
                {
                    _currency = new CurrencyViewModel(new Currency(CurrencyId, K_SECTION_APPLICATION));
                }
                return _currency;
            }
            set
            {
                _currency = value;
            }
        }

        /// <summary>
        /// Converts the product catalog currency view model to product catalog currency.
        /// </summary>
        public ProductCatalogCurrency ToProductCatalogCurrency()
        {
            ProductCatalogCurrency productCatalogCurrency;
            // Keyed by (catalog, product, currency); the fields are set again because the
            // constructor may load an existing row.
            productCatalogCurrency = new ProductCatalogCurrency(new Guid[] { CatalogId, ProductId, CurrencyId }, K_SECTION_APPLICATION);
            productCatalogCurrency.CatalogId = CatalogId;
            productCatalogCurrency.ProductId = ProductId;
            productCatalogCurrency.CurrencyId = CurrencyId;
            productCatalogCurrency.CrossedPrice = CrossedPrice;
            productCatalogCurrency.SalePrice = SalePrice;

            return productCatalogCurrency;
        }

        /// <summary>
        /// Initializes the specified data currency.
        /// </summary>
        /// <param name="dataCurrency">The data currency.</param>
        public void Initialize(ProductCatalogCurrency dataCurrency)
        {
            CurrencyId = dataCurrency.CurrencyId;
            CatalogId = dataCurrency.CatalogId;
            // A missing stored price becomes 0, so after a round trip through this model an absent
            // price is saved as 0 rather than null.
            if (dataCurrency.CrossedPrice.HasValue)
            {
                CrossedPrice = dataCurrency.CrossedPrice.Value;
            }
            else CrossedPrice = 0.0m;
            if (dataCurrency.SalePrice.HasValue)
            {
                SalePrice = dataCurrency.SalePrice.Value;
            }
            else SalePrice = 0.0m;
            ProductId = dataCurrency.ProductId;
            // Replaces any cached currency so it matches dataCurrency.
            Currency = new CurrencyViewModel(dataCurrency.Currency);
        }
    }
}
