/*
 * Serializable row for a product list, holding merchant, product, SKU and catalog data plus
 * per-culture texts in a LocalizedCollection that is created on first read.
 */
using System;
using System.Collections.Generic;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
	[Serializable]
	public class ProductListItemViewModel
	{
		private const string K_SECTION = "APPLICATION";

		private LocalizedCollection<LocalizedProductViewModel> _localizations ;

		public Guid MerchantId { get; set; }

		public Guid ProductId { get; set; }

		public string Sku { get; set; }

		public bool HasVariant { get; set; }

		public LocalizedCollection<LocalizedProductViewModel> Localizations { 
		    get
		    {
		      // Created on first read, so callers never get null and can add entries directly.
		      // Setting null makes the next read create a new empty collection.
		      if (_localizations == null)
		      {
		        _localizations = new LocalizedCollection<LocalizedProductViewModel>(new List<LocalizedProductViewModel>());
		      }
		      return _localizations;
		    }
		    set
		    {
		      _localizations = value;
		    }
		}

		public int Catalogs { get; set; }

        public string CatalogName { get; set; }

		public bool IsActive { get; set; }
	}
}
