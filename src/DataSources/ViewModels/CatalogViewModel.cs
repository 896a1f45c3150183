using System;
using System.Linq;
using System.Collections.Generic;
using Melreza.Data.Persistance;
using Melreza.WebStore.Compatibility.Data;
using EmitMapper;
using EmitMapper.MappingConfiguration;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels 
{
    /// <summary>
    /// View Model for catalog
    /// </summary>
    [Serializable]
    public class CatalogViewModel
    {
        private const string K_SECTION_APPLICATION = "APPLICATION";

        /// <summary>
        /// Gets or sets the merchant unique identifier.
        /// </summary>
        public Guid MerchantId { get; set; }

        /// <summary>
        /// Gets or sets the catalog unique identifier.
        /// </summary>
        public Guid CatalogId { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public string CatalogCode { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        public DateTime? DateFrom { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        public DateTime? DateTo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether price include taxes.
        /// </summary>
        public bool IsPriceIncludingTaxes { get; set; }

        /// <summary>
        /// Gets or sets the localizations.
        /// </summary>
        /// <value>The localizations.</value>
        public LocalizedCollection<LocalizedCatalogViewModel> Localizations { get; set; }

        /// <summary>
        /// Gets or sets the products.
        /// </summary>
        public List<Guid> Products { get; set; }

        /// <summary>
        /// Gets all catalog's zones.
        /// </summary>
        public List<ZoneViewModel> Zones {get;set;}

        /// <summary>
        /// Gets all catalog's zoneCatalogss.
        /// </summary>
        public List<ZoneCatalogViewModel> CatalogZones {get;set;}


        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogViewModel"/> class.
        /// </summary>
        /// <param name="catalogId">catalog unique identifier value.</param>
        public CatalogViewModel(Guid catalogId)
        {
            // Both branches build the catalog the same way; an empty id loads a new, unsaved
            // catalog whose CatalogId stays empty, which Save later relies on to detect creation.
            Catalog catalog = null;
            if(catalogId != Guid.Empty)
            {
                catalog = new Catalog(catalogId, K_SECTION_APPLICATION);  
            }
            else
            {
                catalog = new Catalog(Guid.Empty, K_SECTION_APPLICATION);  
                
            }
            Initialize(catalog);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogViewModel"/> class.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        public CatalogViewModel(Catalog catalog)
        {
            Initialize(catalog);
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            Catalog catalog = TranslateCatalog();

            if (catalog != null)
            {
                catalog.Save();
            }
        }

        /// <summary>
        /// Sets the localization.
        /// </summary>
        /// <param name="loc">The localization.</param>
        public void SetLocalization(LocalizedCatalogViewModel loc)
        {
            //Find the right list
            Localizations[loc.Culture] = loc;

        }

        /// <summary>
        /// Translates this instance.
        /// </summary>
        /// <returns>Returns the catalog</returns>
        private Catalog TranslateCatalog()
        {
            Catalog catalog = new Catalog(CatalogId, K_SECTION_APPLICATION);

            // Checked before CatalogId is overwritten below, so a catalog not yet in the store is
            // still seen as new and gets its root category.
            bool isNewCatalog = (catalog.CatalogId == Guid.Empty);

            catalog.CatalogId = CatalogId;
            catalog.Code = CatalogCode;
            catalog.EndDate = DateTo;
            catalog.StartDate = DateFrom;
            catalog.IsIncludedTaxes = IsPriceIncludingTaxes;
            catalog.IsActive = IsActive;
            catalog.MerchantId = MerchantId;
            // The catalog type code is forced to 0 on every save, whatever was loaded.
            catalog.CatalogTypeCode = 0;

            // Zones, products and localizations are synced against the loaded catalog's
            // collections; zone and product removals hit the store here, before catalog.Save runs.
            TranslateCatalogZones(catalog.CatalogZones);
            TranslateCatalogProducts(catalog.CatalogProducts);
            TranslateLocalizations(Localizations, catalog.Localizations);

           
            // Create the "root" category for a new catalog
            if (isNewCatalog)
            {
                // The root category gets a fresh id and code "root"; it is created only once, on
                // the first save of a new catalog.
                Guid guid = Guid.NewGuid();
                CatalogCategory catalogCategory = new CatalogCategory(guid, K_SECTION_APPLICATION);
                catalogCategory.CategoryCode = "root";
                catalogCategory.IsActive = true;
                // Takes the id from catalog, which was set from this view model just above, so an
                // empty CatalogId here gives the category an empty catalog id.
                catalogCategory.CatalogId = catalog.CatalogId;
                catalog.Categories.Add(catalogCategory);
            }


            return catalog;
        }

        /// <summary>
        /// Translates the localizations.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        private void TranslateLocalizations(LocalizedCollection<LocalizedCatalogViewModel> from, CatalogLocalizedClass to)
        {
            // Iterate over LocalizedViewModels
            from.ToList().ForEach(l =>
            {

                // Get the corresponding CatalogLocalized in the class (if there is)
                if (!to.Cast<CatalogLocalized>().Any(t => t.Culture.Equals(l.Culture)))
                {
                    /* Non existing localization, copy the entity */
                    CatalogLocalized catlocale = new CatalogLocalized(to);
                    // New localizations are keyed by culture name, e.g. "fr-FR", and bound to this
                    // catalog before the mapper copies Name and the descriptions.
                    catlocale.LanguageCode = l.Culture.Name;
                    catlocale.CatalogId = this.CatalogId;
                    // Here, we do not need to manualy map objects : EmitMApper does it for us
                    catlocale = ObjectMapperManager.DefaultInstance.GetMapper<LocalizedCatalogViewModel, CatalogLocalized>().Map(l, catlocale);
                }
                else
                {
                    /* Existing localization, fill in CatalogLocalized with LocalizedCatalogViewModel fields */
                    CatalogLocalized catlocale = to.Cast<CatalogLocalized>().Where(t => t.Culture.Name == l.Culture.Name).FirstOrDefault();
                    // Matched by culture name here but by culture equality in the check above;
                    // both must agree or FirstOrDefault returns null.
                    catlocale.CatalogId = this.CatalogId;
                    // Here, we do not need to manualy map objects : EmitMApper does it for us
                    catlocale = ObjectMapperManager.DefaultInstance.GetMapper<LocalizedCatalogViewModel, CatalogLocalized>().Map(l, catlocale);
                }

            });
        }
        
        /// <summary>
        /// Translates the catalog products.
        /// </summary>
        /// <param name="productCatalogs">The product catalogs.</param>
        private void TranslateCatalogProducts(ProductCatalogClass productCatalogs)
        {
            // Collect the product catalogs to delete
            ProductCatalogClass originalProductCatalogs = new ProductCatalogClass(K_SECTION_APPLICATION);
            // Starts empty so that only rows no longer in Products are gathered and deleted.
            originalProductCatalogs.LoadEmpty();

            // Iterate over product catalogs
            for (int i = 0; i < productCatalogs.Count;i++ )
            {
                // If the product is no longer in the catalog's product list
                if (!(Products.Where(t => t == productCatalogs[i].ProductId).Count() > 0))
                {
                    // Rows to delete are rebuilt from the (catalog, product) key pair rather than
                    // reusing the loaded rows.
                    ProductCatalog productCatalog = new ProductCatalog(new Guid[] { productCatalogs[i].CatalogId, productCatalogs[i].ProductId }, CatalogViewModel.K_SECTION_APPLICATION);
                    originalProductCatalogs.Add(productCatalog);
                }
            }

            // DeleteAll is skipped when nothing was removed.
            if (originalProductCatalogs.Count > 0)
            {
                // Delete the removed product catalogs
                originalProductCatalogs.DeleteAll();
            }

            Products.ForEach(delegate(Guid c)
            {
                // Only products not already linked are added; existing links are left unchanged,
                // so saving twice adds no duplicates.
                if (!(productCatalogs.Cast<ProductCatalog>().ToList().Where(p => p.ProductId == c).Count() > 0))
                {
                    ProductCatalog toAdd = new ProductCatalog(productCatalogs, new Guid[] { this.CatalogId, c });
                    toAdd.ProductId = c;
                    toAdd.CatalogId = this.CatalogId;
                    productCatalogs.Add(toAdd);
                }
            });
        }

        private void TranslateCatalogZones(ZoneCatalogClass zoneCatalog)
        {
            // Rows are deleted by zone and catalog id while the loaded collection is enumerated.
            foreach (ZoneCatalog zone in zoneCatalog)
            {
                if(!(CatalogZones.Where(cat=>cat.ZoneId == zone.ZoneId).Count() > 0)){
                    /* The ZoneCatalog has been removed by the user
                     * Remove it from DB */
                    zoneCatalog.Delete(zone.ZoneId.ToString(), zone.CatalogId.ToString());
                }
            }

            CatalogZones.ForEach(delegate(ZoneCatalogViewModel c)
            {
                if (!(zoneCatalog.Cast<ZoneCatalog>().Where(cat => cat.ZoneId == c.ZoneId).Count() > 0))
                {
                    // If the ZoneCatalog has been added by the user, add it to DB.
                    ZoneCatalog toAdd = new ZoneCatalog(zoneCatalog, new object[] { c.ZoneId, this.CatalogId });
                    // The new row takes the catalog id carried by the zone view model, while its
                    // key uses this.CatalogId; the two differ for a zone added before the catalog
                    // has an id.
                    toAdd.CatalogId = c.CatalogId;
                    toAdd.ZoneId = c.ZoneId;
                    zoneCatalog.Add(toAdd);
                }
            });
        }

        private void Initialize(Catalog from)
        {
            CatalogId = from.CatalogId;
            MerchantId = from.MerchantId;
            DateFrom = from.StartDate;
            DateTo = from.EndDate;
            
            // Fill Localization models
            if (from.Localizations.IsValid)
                Localizations = GetLocalizations(from.Localizations);

            if (from.Zones != null)
            {
                Zones = GetZones(from.Zones);
            }


            if (from.CatalogZones != null)
            {
                CatalogZones = GetCatalogZones(from.CatalogZones);
            }
            // Products always ends up non-null, as an empty list when the catalog has none, which
            // the save path relies on.
            LoadProductList();

            CatalogCode = from.Code;
            IsActive = from.IsActive;
            IsPriceIncludingTaxes = from.IsIncludedTaxes;
        }

        private void LoadProductList()
        {
            ProductClass products = new ProductClass(K_SECTION_APPLICATION);
            // Loads by the id set above, so a new catalog with an empty id normally yields no
            // products.
            products.GetAllProductsForCatalog(CatalogId);
            Products = new List<Guid>();
            products.Cast<Product>().ToList().ForEach(p => Products.Add(p.ProductId));
        }
        private List<ZoneViewModel> GetZones(ZoneClass from)
        {
            List<ZoneViewModel> toret = new List<ZoneViewModel>();

            foreach (Zone zone in from)
            {
                ZoneViewModel viewmodel = EmitMapper.ObjectMapperManager.DefaultInstance.GetMapper<Zone, ZoneViewModel>().Map(zone);
                toret.Add(viewmodel);
            }

            return toret;
        }

        private List<ZoneCatalogViewModel> GetCatalogZones(ZoneCatalogClass from)
        {
            List<ZoneCatalogViewModel> toret = new List<ZoneCatalogViewModel>();

            foreach (ZoneCatalog zone in from)
            {
                ZoneCatalogViewModel viewmodel = EmitMapper.ObjectMapperManager.DefaultInstance.GetMapper<ZoneCatalog, ZoneCatalogViewModel>().Map(zone);
                toret.Add(viewmodel);
            }

            return toret;
        }
        
        private LocalizedCollection<LocalizedCatalogViewModel> GetLocalizations(CatalogLocalizedClass from)
        {

            List<LocalizedCatalogViewModel> toret = new List<LocalizedCatalogViewModel>();

            foreach (CatalogLocalized catalogLocalized in from)
            {
                LocalizedCatalogViewModel viewmodel = EmitMapper.ObjectMapperManager.DefaultInstance.GetMapper<CatalogLocalized, LocalizedCatalogViewModel>().Map(catalogLocalized);
                toret.Add(viewmodel);
            }

            // Wrapped so entries can be looked up and replaced by culture.
            return new LocalizedCollection<LocalizedCatalogViewModel>(toret);
        }

    }
}
