/*
 * Pairs a product with a tax category and, when built from both ids, works out a display label at
 * once by joining the tax type label and the category label.
 */
using System;
using Melreza.WebStore.Compatibility.Data;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
	[Serializable]
	public class TaxCategoryProductViewModel
	{
        #region Constant

		private const string K_SECTION_APPLICATION = "APPLICATION";

		#endregion Constant

		#region Properties

        public Guid ProductId { get; set; }
        public Guid TaxCategoryId { get; set; }
        public string TaxTypeCategoryLabel { get; set; }

        #endregion Properties

		#region Constructors
		
		/// <summary>
		/// Leaves both ids at Guid.Empty and the label null, and looks nothing up.
		/// </summary>
		public TaxCategoryProductViewModel()
		{

		}

		public TaxCategoryProductViewModel(Guid productId, Guid taxCategoryId)
		{
            Initialize(productId, taxCategoryId);
		}
        #endregion
        #region Initialize

        private void Initialize(Guid productId, Guid taxCategoryId)
		{
            ProductId = productId;
            TaxCategoryId = taxCategoryId;
            // The label is worked out only once, here, so later changes to TaxCategoryId do not
            // update it.
            TaxTypeCategoryLabel = GetTaxTypeCategoryLabel();

		}
        #endregion
        #region Private Methods

        private string GetTaxTypeCategoryLabel()
        {
            TaxCategory taxCategory = new TaxCategory(TaxCategoryId, K_SECTION_APPLICATION);
            TaxType taxType = new TaxType(taxCategory.TaxTypeId.Value, K_SECTION_APPLICATION);
            // With a type label "VAT" and a category label "Reduced", this returns "VAT >
            // Reduced".
            return taxType.Label + " > " + taxCategory.Label;

        }

        #endregion
	}
}
