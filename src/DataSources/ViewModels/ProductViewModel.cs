/*
 * Builds serializable view models for a product within a catalogue from the persistence layer.
 * ProductCatalogViewModel gets the catalogue's code and localized texts through Catalog, and loads
 * the product's per-catalogue currency rows on first read. CatalogProductViewModel chooses a
 * ProductCatalog or a Product based on which ids are given. It then copies the product's fields
 * through one shared method, and EmitMapper fills list items with matching members.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;

using Melreza.Data.Persistance;
using Melreza.Common.GlobalLibrary;
using Melreza.WebStore.Compatibility.Data;
using EmitMapper;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    [Serializable]
    public class ProductCatalogViewModel
    {
        /// <summary>
        /// Section name handed to every persistence object and loader built in this class.
        /// </summary>
        const string K_SECTION_APPLICATION = "APPLICATION";

        public Guid ProductId { get; set; }
        public Guid CatalogId { get; set; }
        public string CatalogName { get; set; }
        public string CatalogCode { get; set; }
        public LocalizedCollection<LocalizedCatalogViewModel> Localizations { get; set; }

       
        /// <summary>
        /// Cache for ProductCatalogCurrency; null means not loaded yet.
        /// </summary>
        private List<ProductCatalogCurrencyViewModel> _productCatalogCurrency;

        public List<ProductCatalogCurrencyViewModel> ProductCatalogCurrency
        {
            get
            {
                // Loads only when the cache is null and CatalogId is set. With an empty CatalogId
                // nothing is loaded, so the getter returns null by default. Assigning null through
                // the setter makes the next read load again.
                if (_productCatalogCurrency == null && CatalogId != Guid.Empty)
                {
                    _productCatalogCurrency = new List<ProductCatalogCurrencyViewModel>();

                    ProductCatalogCurrencyClass productCatalogCurrencyClass = new ProductCatalogCurrencyClass(K_SECTION_APPLICATION);
                    // The filter matches rows on ProductId and on the SAL_OI_ID column holding the
                    // catalogue id, both written into the string as quoted Guid text.
                    productCatalogCurrencyClass.Load("ProductId='" + ProductId + "' AND " + "SAL_OI_ID='" + CatalogId + "'", String.Empty);

                    foreach (ProductCatalogCurrency productCatalogCurrency in productCatalogCurrencyClass)
                    {
                        ProductCatalogCurrencyViewModel productCatalogCurrencyViewModel = new ProductCatalogCurrencyViewModel();
                        productCatalogCurrencyViewModel.Initialize(productCatalogCurrency);

                        _productCatalogCurrency.Add(productCatalogCurrencyViewModel);
                    }
                }

                return _productCatalogCurrency;
            }
            set 
            {
                _productCatalogCurrency = value;
            }
        }

        public ProductCatalogViewModel() { }

        public ProductCatalogViewModel(Guid catalogId, Guid productId)
        {
            ProductCatalog productCatalog = null;

            // With an empty catalogue or product id productCatalog stays null and the model keeps
            // its default values.
            if (catalogId != Guid.Empty && productId != Guid.Empty)
            {
                // The composite key is given catalogue first, then product; the ids are then also
                // set on the object so Initialize reads exactly these values.
                Guid[] productCatalogKeys = new Guid[] { catalogId, productId };
                productCatalog = new ProductCatalog(productCatalogKeys, K_SECTION_APPLICATION);
                productCatalog.CatalogId = catalogId;
                productCatalog.ProductId = productId;
            }

            if (productCatalog != null)
                Initialize(productCatalog);
        }

        private void Initialize(ProductCatalog from)
        {
            CatalogId = from.CatalogId;
            ProductId = from.ProductId;
            // Each GetCatalog call constructs a new Catalog for the id; one supplies the code, the
            // other the localizations.
            CatalogCode = GetCatalog(from.CatalogId).Code;

            // Cast throws InvalidCastException if any localization is not a CatalogLocalized.
            Localizations = GetLocalizations(GetCatalog(from.CatalogId).Localizations.Cast<CatalogLocalized>().ToList());
        }

        private LocalizedCollection<LocalizedCatalogViewModel> GetLocalizations(List<CatalogLocalized> from)
        {
            List<LocalizedCatalogViewModel> localeList = new List<LocalizedCatalogViewModel>();
            LocalizedCatalogViewModel currentViewModel;

            foreach (CatalogLocalized currentLocale in from)
            {
                // EmitMapper copies the members with matching names; Culture is then assigned
                // explicitly so each view model carries the source culture.
                currentViewModel = ObjectMapperManager.DefaultInstance.GetMapper<CatalogLocalized, LocalizedCatalogViewModel>().Map(currentLocale);
                currentViewModel.Culture = currentLocale.Culture;
               
                localeList.Add(currentViewModel);
            }

            return new LocalizedCollection<LocalizedCatalogViewModel>(localeList);
        }

        private Catalog GetCatalog(Guid catalogId)
        {
            return new Catalog(catalogId, K_SECTION_APPLICATION);
        }
    }

    [Serializable]
    public class CatalogProductViewModel
    {
        const string K_SECTION_APPLICATION = "APPLICATION";

        public Guid? CatalogId { get; set; }
        public Guid? ProductId { get; set; }
        public decimal? ProductWeight { get; set; }
        public string Sku { get; set; }
        public bool IsOnline { get; set; }
        public bool HasVariant { get; set; }
        public int Catalogs { get; set; }
        public Guid MerchantId { get; set; }

        private LocalizedCollection<LocalizedProductViewModel> _localizations;

        /// <summary>
        /// Read-only and never null: the first read creates an empty collection.
        /// </summary>
        public LocalizedCollection<LocalizedProductViewModel> Localizations
        {
            get
            {
                if (_localizations == null)
                {
                    _localizations = new LocalizedCollection<LocalizedProductViewModel>(new List<LocalizedProductViewModel>());
                }
           
                return _localizations;
            }
        }
 
        /// <summary>
        /// Example: with merchantId empty and both catalogId and productId set, a ProductCatalog is
        /// built from both keys. Any non-empty merchantId builds a Product from productId alone.
        /// Otherwise a ProductCatalog with two empty keys is built.
        /// </summary>
        public CatalogProductViewModel(Guid catalogId, Guid merchantId, Guid productId)
        {
            ProductCatalog productCatalog = null;
            Product product = null;
            
            if (merchantId == Guid.Empty && catalogId != Guid.Empty && productId != Guid.Empty)
            {
                Guid[] productCatalogKeys = new Guid[] { catalogId, productId };
                productCatalog = new ProductCatalog(productCatalogKeys, K_SECTION_APPLICATION);

                // When the ProductCatalog is not valid, the requested ids are written onto it so
                // the model still reports them.
                if (!productCatalog.IsValid)
                {
                    productCatalog.CatalogId = catalogId;
                    productCatalog.ProductId = productId;
                }
            }
            else if (merchantId != Guid.Empty)
            {
                product = new Product(productId, K_SECTION_APPLICATION);
                product.MerchantId = merchantId;
                product.ProductId = productId;
            }
            else
            {
                Guid[] productCatalogKeys = new Guid[] { Guid.Empty, Guid.Empty };
                productCatalog = new ProductCatalog(productCatalogKeys, K_SECTION_APPLICATION);
            }

            // Either Initialize overwrites this: the Product path sets Guid.Empty and the
            // ProductCatalog path copies from.CatalogId.
            CatalogId = catalogId;

            if (product != null)
                Initialize(product);
            else
                Initialize(productCatalog);
        }

        public CatalogProductViewModel() { }

        private void Initialize(Product from)
        {
            CatalogId = Guid.Empty;
            ProductId = from.ProductId;
            
            // Use common method to init the other properties
            InitializeProductProperties(from);
        }

        private void Initialize(ProductCatalog from)
        {
            CatalogId = from.CatalogId;
            ProductId = from.ProductId;

            // Use common method to init the other properties
            InitializeProductProperties(from.Product);
        }

        private void InitializeProductProperties(Product product)
        {
            // An invalid product leaves HasVariant, IsOnline, Sku and Catalogs at their defaults.
            if (product.IsValid)
            {
                // ProductTypeId 0 sets HasVariant; any other value clears it.
                if (product.ProductTypeId == 0)
                    this.HasVariant = true;
                else
                    this.HasVariant = false;

                this.IsOnline = product.IsOnline;
                this.Sku = product.Sku;
                // Catalogs holds the number of catalogue links of the product, not the links
                // themselves.
                this.Catalogs = product.CatalogProducts.Count;
            }
        }

        #region ToProduct<T>

        public ProductListItemViewModel ToProductListItemViewModel()
        {
            // EmitMapper fills members with matching names from this model.
            ProductListItemViewModel target = ObjectMapperManager.DefaultInstance.GetMapper<CatalogProductViewModel, ProductListItemViewModel>().Map(this);
            // Localizations is rebuilt from a new list copy, so the target does not share this
            // model's collection object.
            target.Localizations = new LocalizedCollection<LocalizedProductViewModel>(this.Localizations.ToList());

            return target;
        }

        #endregion

    }

  

  
}
