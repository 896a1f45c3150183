using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using EmitMapper;
using Melreza.WebStore.Compatibility.Data;
using Melreza.WebStore.Compatibility.Data.Taxes;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    /// <summary>
    /// Modèle de vue des Produits
    /// </summary>
    [Serializable]
    public class ProductEditViewModel
    {
        /// <summary>
        /// Section name passed to every Product built here, both on load and on save, so both sides
        /// go through the same section.
        /// </summary>
        private const string K_SECTION_APPLICATION = "APPLICATION";
        private string supplierReferenceCode;
        private Guid productId;
        private Guid merchantId;
        private string sku;
        private bool isActive;
        private bool isOnline;
        private Guid? brandId;
        private Guid? supplierId;
        private bool isSample;
        private int typeId;
        private LocalizedCollection<LocalizedProductViewModel> localizations;
        private List<ProductCatalogViewModel> catalogsProduct;
        private List<TaxCategoryProductViewModel> taxCategoriesProduct;
        private List<WarehouseProductViewModel> warehousesProduct;
        private List<CrossUpSellingViewModel> affiliateProducts;
        private decimal weight;
        private List<Guid> catalogCategories = null;

        /// <summary>
        /// Référence du Produit chez le Supplier
        /// </summary>
        public String SupplierReferenceCode { get { return this.supplierReferenceCode; } set { this.supplierReferenceCode = value; } }
        /// <summary>
        /// Identifiant du Produit
        /// </summary>
        public Guid ProductId { get { return this.productId; } set { this.productId = value; } }
        /// <summary>
        /// Identifiant du Marchant original du Produit
        /// </summary>
        public Guid MerchantId { get { return this.merchantId; } set { this.merchantId = value; } }
        /// <summary>
        /// SKU du Produit
        /// </summary>
        public String SKU { get { return this.sku; } set { this.sku = value; } }
        /// <summary>
        /// Si le Produit est Actif ou non
        /// </summary>
        public bool IsActive { get { return this.isActive; } set { this.isActive = value; } }
        /// <summary>
        /// Si le Produit est Disponible en ligne ou non
        /// </summary>
        public bool IsOnline { get { return this.isOnline; } set { this.isOnline = value; } }
        /// <summary>
        /// Identifiant de la Marque du Produit
        /// </summary>
        public Guid? BrandId { get { return this.brandId; } set { this.brandId = value; } }
        /// <summary>
        /// Identifiant du Supplier lié au Produit
        /// </summary>
        public Guid? SupplierId { get { return this.supplierId; } set { this.supplierId = value; } }
        /// <summary>
        /// Si le Produit est un échantillon ou non
        /// </summary>
        public Boolean IsSample { get { return this.isSample; } set { this.isSample = value; } }
        /// <summary>
        /// Type du Produit
        /// </summary>
        public Int32 TypeId { get { return this.typeId; } set { this.typeId = value; } }
        /// <summary>
        /// Localisation
        /// </summary>
        public LocalizedCollection<LocalizedProductViewModel> Localizations { get { return this.localizations; } set { this.localizations = value; } }
        /// <summary>
        /// Liste des Catalogues liés au Produit
        /// </summary>
        public List<ProductCatalogViewModel> CatalogsProduct { get { return this.catalogsProduct; } set { this.catalogsProduct = value; } }
        /// <summary>
        /// Liste des TaxesCategories liées au Produit
        /// </summary>
        public List<TaxCategoryProductViewModel> TaxCategoriesProduct { get { return this.taxCategoriesProduct; } set { this.taxCategoriesProduct = value; } }
        /// <summary>
        /// Liste des Entrepots liés au Produit
        /// </summary>
        public List<WarehouseProductViewModel> WarehousesProduct { get { return this.warehousesProduct; } set { this.warehousesProduct = value; } }
        /// <summary>
        /// Liste des Produits liés en Cross/UpSelling
        /// </summary>
        public List<CrossUpSellingViewModel> AffiliateProducts { get { return this.affiliateProducts; } set { this.affiliateProducts = value; } }
        /// <summary>
        /// Poids du Produit
        /// </summary>
        public Decimal Weight { get { return this.weight; } set { this.weight = value; } }
        /// <summary>
        /// Catégories du Produit dans les Catalogues
        /// </summary>
        public List<Guid> CatalogCategories { get { return this.catalogCategories; } set { this.catalogCategories = value; } }

        /// <summary>
        /// Construit le model de vue à partir d'un produit
        /// </summary>
        /// <param name="merchantId"></param>
        /// <param name="productId"></param>
        public ProductEditViewModel(Guid merchantId, Guid productId)
        {
            // Stays null unless both ids are non-empty; the model then keeps its default values.
            Product dbProduct = null;

            if (productId != Guid.Empty &&
                merchantId != Guid.Empty)
            {
                // Built from productId and the section name; MerchantId is set afterwards and is
                // not part of that call.
                dbProduct = new Product(productId, K_SECTION_APPLICATION);
                dbProduct.MerchantId = merchantId;
            }

            if (dbProduct != null)
                this.Initialize(dbProduct);
        }

        /// <summary>
        /// Construit le model de vue à partir d'un produit
        /// </summary>
        /// <param name="from"></param>
        private void Initialize(Product from)
        {
            // Null optional ids become Guid.Empty and a null weight becomes 0, so a later Save
            // writes Guid.Empty or 0 back instead of null.
            this.ProductId = from.ProductId;
            this.MerchantId = from.MerchantId;

            if (from.SupplierId != null)
            {
                this.SupplierId = from.SupplierId.Value;
            }
            else
                this.SupplierId = Guid.Empty;
            if(from.Sku != null )
            { this.SKU = from.Sku; }
            else
            { this.SKU = string.Empty;}
            if (from.BrandId != null)
            {
                this.BrandId = from.BrandId;
            }
            else { this.BrandId = Guid.Empty; }
            if (from.Weight != null)
            { this.Weight = from.Weight.Value; }
            else { this.Weight = 0; }
            this.IsActive = from.IsActive;
            this.SupplierReferenceCode = from.SupplierReferenceCode;
            this.IsSample = from.IsSample;
            this.IsOnline = from.IsOnline;
            this.TypeId = from.ProductTypeId;

            // Each link collection is turned into plain view models so the edit screen works on
            // copies; Save rebuilds the storage entries from these lists.
            this.Localizations = this.GetLocalizations(from.LocalizedProducts.Cast<ProductLocalized>().ToList());
            this.CatalogsProduct = this.GetCatalogProducts(from.CatalogProducts.Cast<ProductCatalog>().ToList());
            this.TaxCategoriesProduct = this.GetTaxCategoryProducts(from.TaxCategoryProducts.Cast<TaxCategoryProduct>().ToList());
            this.WarehousesProduct = this.GetWarehouseProducts(from.WarehousesProduct.Cast<WarehouseProduct>().ToList());
            this.AffiliateProducts = this.GetCrossUpSellingProducts(from.AffiliateProducts.Cast<CrossSelling>().ToList());

            // Only the category ids are kept; Save pairs each one with ProductId again.
            this.CatalogCategories = this.GetCatalogCategories(from.CatalogCategoryProducts);
        }

        /// <summary>
        /// Ajoute la localisation à la liste des localisations du produit
        /// Si le produit contient déjà une localisation dans cette langue, la remplace
        /// </summary>
        /// <param name="loc">Localisation à ajouter</param>
        public void SetLocalization(LocalizedProductViewModel loc)
        {
            // Culture is the key, so a second localization for the same culture replaces the first
            // rather than adding to the list.
            this.Localizations[loc.Culture] = loc;
        }

        /// <summary>
        /// Traduit les localisations depuis une liste de produits localisés 
        /// </summary>
        /// <param name="from">Liste des produits localisés</param>
        /// <returns>Localisations du Produit</returns>
        private LocalizedCollection<LocalizedProductViewModel> GetLocalizations(List<ProductLocalized> from)
        {
            List<LocalizedProductViewModel> model = new List<LocalizedProductViewModel>();
            LocalizedProductViewModel vm;
            foreach (ProductLocalized prdl in from)
            {
                // The mapper copies matching members; the description and culture below do not
                // line up by name and are set by hand.
                vm = ObjectMapperManager.DefaultInstance.GetMapper<ProductLocalized, LocalizedProductViewModel>().Map(prdl);
                vm.ProductDescription = prdl.AdditionalDescription;
                // LanguageId must be a culture name that CultureInfo accepts, otherwise this
                // constructor throws and the whole view model fails to load.
                vm.Culture = new System.Globalization.CultureInfo(prdl.LanguageId);
                model.Add(vm);
            }
            return new LocalizedCollection<LocalizedProductViewModel>(model);
        }

        /// <summary>
        /// Traduit les catalogues du produit à partir d'une liste de produitsCatalogues
        /// </summary>
        /// <param name="from">La liste de ProductsCatalogs dont il faut récupérer les informations</param>
        /// <returns>Liste des catalgoues du produit</returns>
        private List<ProductCatalogViewModel> GetCatalogProducts(List<ProductCatalog> from)
        {
            var model = new List<ProductCatalogViewModel>();
            ProductCatalogViewModel vm;
            foreach (ProductCatalog prdCat in from)
            {
                // Only the two ids are copied; prices are not taken from the stored entry here.
                vm = new ProductCatalogViewModel(prdCat.CatalogId, prdCat.ProductId);
                model.Add(vm);
            }
            return new List<ProductCatalogViewModel>(model);
        }


        /// <summary>
        /// Traduit les catégories de taxe du produit à partir d'une liste de taxeCatégories
        /// </summary>
        /// <param name="from">La liste de TaxCategorieProduct dont il faut récupérer les informations</param>
        /// <returns>Liste des TaxesCatégories du produit</returns>
        private List<TaxCategoryProductViewModel> GetTaxCategoryProducts(List<TaxCategoryProduct> from)
        {
            var model = new List<TaxCategoryProductViewModel>();
            TaxCategoryProductViewModel vm;
            foreach(TaxCategoryProduct taxCat in from)
            {
                vm = new TaxCategoryProductViewModel(taxCat.ProductId, taxCat.TaxCategoryId);
                model.Add(vm);
            }

            return new List<TaxCategoryProductViewModel>(model);
        }

        /// <summary>
        /// Traduit la liste des ensembles produit/entrepot à partir d'une liste de WarehouseProduct
        /// </summary>
        /// <param name="from">La liste des WarehouseProduct dont il faut récupérer les informations</param>
        /// <returns>Liste des ensembles produit/entrepot du produit</returns>
        private List<WarehouseProductViewModel> GetWarehouseProducts(List<WarehouseProduct> from)
        {
            var model = new List<WarehouseProductViewModel>();
            WarehouseProductViewModel vm;
            foreach(WarehouseProduct whprd in from)
            {
                vm = new WarehouseProductViewModel(whprd.WarOiId, whprd.ProductId);
                model.Add(vm);
            }

            return new List<WarehouseProductViewModel>(model);
        }

        /// <summary>
        /// Traduit la liste des ensembles produit/prix à partir d'une liste de CatalogProducts
        /// </summary>
        /// <param name="from">La liste des CatalogProducts dont il faut récupérer les informations</param>
        /// <returns>Liste des ensembles produit/prix du produit</returns>
        private List<CatalogProductViewModel> GetCatalogPriceProducts(List<ProductCatalog> from)
        {
            var model = new List<CatalogProductViewModel>();
            CatalogProductViewModel vm;
            foreach (ProductCatalog prdCat in from)
            {
                vm = new CatalogProductViewModel(prdCat.CatalogId, Guid.Empty, prdCat.ProductId);
                model.Add(vm);
            }

            return new List<CatalogProductViewModel>(model);
        }

        /// <summary>
        /// Traduit la liste des ensembles produits affiliés cross/upselling à partir d'une liste de CrossSelling
        /// </summary>
        /// <param name="from">La liste des CrossSelling dont il faut récupérer les informations</param>
        /// <returns>Liste des affiliés produit/cross/upselling du produit</returns>
        private List<CrossUpSellingViewModel> GetCrossUpSellingProducts(List<CrossSelling> from)
        {
            var model = new List<CrossUpSellingViewModel>();

            CrossUpSellingViewModel vm;
            foreach(CrossSelling crossSelling in from)
            {
                // The stored type value is cast straight to CrossSellType, so it must match one of
                // that enum's values.
                vm = new CrossUpSellingViewModel(crossSelling.CrossSellID, crossSelling.CatalogId, crossSelling.ProductId, crossSelling.AffiliateProductId, (CrossSellType) crossSelling.CrossSellingType);
                model.Add(vm);
            }
            return new List<CrossUpSellingViewModel>(model);
        }

        /// <summary>
        /// Traduit une liste de CatalogCategoryProduct en liste d'identifiant de catalogCategory
        /// </summary>
        /// <param name="from">Liste des CatalogCategoryProduct</param>
        /// <returns>Liste des identifiants des catalogCategories associé ae produit</returns>
        private List<Guid> GetCatalogCategories(CatalogCategoryProductClass from)
        {
            List<Guid> catalogCategoryIds = new List<Guid>();

            // An empty collection gives an empty list, not null, so Save can loop over it.
            foreach(CatalogCategoryProduct c in from)
            {
                catalogCategoryIds.Add(c.CatOiId);
            }

            return catalogCategoryIds;
        }

        /// <summary>
        /// Sauvegarde le produit liée au viewModel et ses différentes
        /// propriétés contenues.
        /// </summary>
        public void Save()
        {
            // Nothing is saved when TranslateProduct returns null, which happens when ProductId is
            // Guid.Empty.
            Product prd = this.TranslateProduct();

            if (prd != null)
            {
                prd.Save();
            }
        }

        /// <summary>
        /// Translate le ViewModel option en une instance de DataClass option
        /// et le retourne
        /// </summary>
        /// <returns></returns>
        private Product TranslateProduct()
        {
            // A product with an empty id cannot be saved through this model.
            if (this.productId != Guid.Empty)
            {
                Product prd = new Product(this.ProductId, K_SECTION_APPLICATION);
                if (prd != null)
                {
                    prd.MerchantId = this.MerchantId;
                    prd.ProductId = this.ProductId;
                    prd.Sku = this.SKU;
                    prd.BrandId = this.BrandId;
                    prd.SupplierId = this.SupplierId;
                    prd.SupplierReferenceCode = this.SupplierReferenceCode;
                    prd.Weight = this.Weight;

                    this.TranslateLocalizations(prd.LocalizedProducts);
                    this.TranslateCatalogProducts(prd.CatalogProducts);

                    prd.IsSample = this.IsSample;
                    prd.IsOnline = this.IsOnline;
                    prd.ProductTypeId = this.TypeId;
                    prd.IsActive = this.IsActive;

                    // Each link collection is written before its stale entries are removed, so
                    // entries just written match the view model and stay.
                    this.TranslateTaxCategoryProducts(prd);
                    this.TranslateWarehousesProduct(prd.WarehousesProduct);

                    this.TranslateAffiliateProduct(prd);

                    // The product's own id is passed in so every category link is keyed on
                    // (category, ProductId).
                    this.TranslateCatalogCategories(prd.CatalogCategoryProducts, this.CatalogCategories, this.ProductId);
                    return prd;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes each cross/up-selling link keyed on its CrossSelId, then deletes stored links
        /// with no match in the view model.
        /// </summary>
        private void TranslateAffiliateProduct(Product product)
        {
            CrossSelling affiliate;
            foreach(CrossUpSellingViewModel aff in this.AffiliateProducts)
            {
                affiliate = new CrossSelling(product.AffiliateProducts, aff.CrossSelId);
                affiliate.CrossSellID = aff.CrossSelId;
                affiliate.CatalogId = aff.CatalogId;
                affiliate.ProductId = aff.ProductId;
                affiliate.AffiliateProductId = aff.AffiliateProductId;
                affiliate.CrossSellingType = aff.IsCrossOrUpSelling;
                affiliate.SelectionMethod = aff.SelectionMethod;
            }

            foreach(CrossSelling crossSelling in product.AffiliateProducts)
            {
                // The match uses catalog, product, affiliate product and type, not CrossSelId, so
                // a link whose id changed but whose four values are the same is kept.
                if(this.AffiliateProducts.Count(aff => aff.CatalogId == crossSelling.CatalogId && aff.ProductId == crossSelling.ProductId && aff.AffiliateProductId == crossSelling.AffiliateProductId && aff.IsCrossOrUpSelling == crossSelling.CrossSellingType) == 0)
                {
                    crossSelling.Delete();
                }
            }
        }

        /// <summary>
        /// Traduit la liste des localisations du ProductViewModel
        /// en une liste de ProductLocalized pour l'enregistrement
        /// dans la BDD
        /// </summary>
        /// <param name="localisation">La liste des localisations du ProductViewModel en questions</param>
        private void TranslateLocalizations(ProductLocalizedClass localisation)
        {
            // Each localization is keyed on (ProductId, culture name), so one entry per culture is
            // written.
            this.Localizations.ToList().ForEach(l =>
                {
                    ProductLocalized pL = new ProductLocalized(localisation, new object[] { this.ProductId.ToString(), l.Culture.Name });
                        // ProductId comes from the localization itself, while the key above uses
                        // the model's ProductId; both must be the same product.
                        pL.ProductId = l.ProductId;
                        pL.LanguageId = l.Culture.Name;
                        pL.ProductName = l.ProductName;
                        pL.AdditionalDescription = l.ProductDescription;
                        pL.ShortDescription = l.ShortDescription;
                        pL.LongDescription = l.LongDescription;
                });
        }

        /// <summary>
        /// Traduit les catalogues du produit à partir d'une liste de catalogues
        /// </summary>
        /// <param name="prdCatClass">Liste des catalogues du produit</param>
        private void TranslateCatalogProducts(ProductCatalogClass prdCatClass)
        {
            var catalogs = new List<Guid>();

            ProductCatalog prdCat;
            foreach (ProductCatalogViewModel p in this.CatalogsProduct)
            {
                // Key order is (CatalogId, ProductId), matching the two values set just below.
                Guid[] ids = { p.CatalogId, p.ProductId };

                prdCat = new ProductCatalog(prdCatClass, ids);
                prdCat.CatalogId = p.CatalogId;
                prdCat.ProductId = p.ProductId;

                // Prices are written under the catalog link they belong to, before stale links are
                // removed.
                this.TranslateProductCatalogCurrencies(p.ProductCatalogCurrency, prdCat);

                catalogs.Add(p.CatalogId);
            }

            foreach (ProductCatalog p in prdCatClass)
            {
                // Only CatalogId is compared, so a stored link is kept while any view model entry
                // has the same catalog.
                if (!this.CatalogsProduct.Any(pr => pr.CatalogId == p.CatalogId))
                    p.Delete();
            }
        }


        /// <summary>
        /// Trandlate la liste des ProductCatalogCurrency à partir du viewModel
        /// </summary>
        /// <param name="list">Liste de ProductCatalogCurrencyViewModel</param>
        /// <param name="prdCat">Liste de ProductCatalogCurrency DataModel</param>
        private void TranslateProductCatalogCurrencies(List<ProductCatalogCurrencyViewModel> list, ProductCatalog prdCat)
        {
            foreach (ProductCatalogCurrencyViewModel productCurrencies in list)
            {
                // Key order is (CatalogId, ProductId, CurrencyId). An existing price is updated in
                // place, a new one is added; prices missing from the list are never removed.
                if (prdCat.ProductCatalogCurrency.Contains(new object[] { productCurrencies.CatalogId, productCurrencies.ProductId, productCurrencies.CurrencyId }))
                {
                    prdCat.ProductCatalogCurrency.Cast<Melreza.WebStore.Compatibility.Data.ProductCatalogCurrency>().ToList().ForEach(c =>
                        {
                            if (c.ProductId == productCurrencies.ProductId &&
                                c.CatalogId == productCurrencies.CatalogId &&
                                productCurrencies.CurrencyId == c.CurrencyId)
                            {
                                // Only the sale and crossed prices are updated on an existing
                                // entry; its other values stay as stored.
                                c.SalePrice = productCurrencies.SalePrice;
                                c.CrossedPrice = productCurrencies.CrossedPrice;
                            }

                        });
                }
                else
                {
                    // A price not found under the key is converted and added as a new entry.
                    prdCat.ProductCatalogCurrency.Add(productCurrencies.ToProductCatalogCurrency());
                }
            }
        }

        /// <summary>
        /// Traduit la liste des taxes catégories du produit à partir
        /// des données stockées dans le modèle de vue
        /// </summary>
        /// <param name="prd">Le produit cible des taxes catégories du produit</param>
        private void TranslateTaxCategoryProducts(Product prd)
        {
            this.TaxCategoriesProduct.ToList().ForEach(t =>
                {
                    // Key order here is (ProductId, TaxCategoryId), the reverse of the catalog and
                    // warehouse keys.
                    TaxCategoryProduct tc = new TaxCategoryProduct(prd.TaxCategoryProducts, new Guid[] { t.ProductId, t.TaxCategoryId });
                    tc.ProductId = t.ProductId;
                    tc.TaxCategoryId = t.TaxCategoryId;
                });

            foreach (TaxCategoryProduct tc in prd.TaxCategoryProducts)
            {
                // Only TaxCategoryId is compared when deciding what to delete.
                if (!this.TaxCategoriesProduct.Any(p => p.TaxCategoryId == tc.TaxCategoryId))
                {
                    tc.Delete();
                }
            }
        }

        /// <summary>
        /// Traduit la liste des produits en entrepôt de ce model
        /// </summary>
        /// <param name="whprdClass">Liste des produits en entrepôt du produit final</param>
        private void TranslateWarehousesProduct(WarehouseProductClass whprdClass)
        {
            foreach (WarehouseProductViewModel p in this.WarehousesProduct)
            {
                // Key order is (WarehouseId, ProductId); all four stock values overwrite the
                // stored ones.
                WarehouseProduct tc = new WarehouseProduct(whprdClass, new Guid[] { p.WarehouseId, p.ProductId });

                tc.WarOiId = p.WarehouseId;
                tc.ProductId = p.ProductId;
                tc.StockMin = p.StockMin;
                tc.StockMax = p.StockMax;
                tc.StockReal = p.StockReal;
                tc.StockVirtual = p.StockVirtual;
            }

            foreach (WarehouseProduct wp in whprdClass)
            {
                // Only WarehouseId is compared, so one entry per warehouse is kept.
                if (!this.WarehousesProduct.Any(p => p.WarehouseId == wp.WarOiId))
                    wp.Delete();
            }
        }

        /// <summary>
        /// Traduits une liste de guid en liste de CatalogCategoryProduct
        /// </summary>
        /// <param name="target">Cible des catégories du produit dans le catalogue</param>
        /// <param name="from">Liste des catégories à répliquer </param>
        /// <param name="productId">Id du produit propriétaire</param>
        private void TranslateCatalogCategories(CatalogCategoryProductClass target, List<Guid> from, Guid productId)
        {
            // Assumes CatalogCategories is not null; it is set on load and only a null from a
            // caller would break this.
            foreach (Guid g in from)
            {
                // Key order is (category id, product id), the same order used for deletion below.
                Guid[] idCatcat = { g, productId };

                CatalogCategoryProduct c = new CatalogCategoryProduct(target, idCatcat);

                c.CatOiId = g;
                c.ProductId = productId;

            }

            // Keys to delete are collected first and removed after the loop, so target is not
            // changed while it is being enumerated here.
            List<object[]> toDelete = new List<object[]>();

            foreach(CatalogCategoryProduct c in target)
            {
                Guid g = c.CatOiId;

                object[] ids = { c.CatOiId, c.ProductId };

                bool isSelected = false;

                // Linear search: a link is kept when its category id is anywhere in the selected
                // list, and duplicates in that list have no further effect.
                foreach(Guid guid in from)
                {
                    if(guid.Equals(g))
                        isSelected = true;
                }

                if(!isSelected)
                    toDelete.Add(ids);
            }

            foreach(object[] ids in toDelete)
            {
                // Deletes by key from the collection rather than calling Delete on the entry, as
                // the other link types do.
                target.Delete(ids);
            }
        }
    }
}
