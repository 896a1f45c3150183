/*
 * Builds a serializable view of one product's stock in one warehouse. It copies the stock figures
 * from WarehouseProduct and the warehouse name from WareHouse.
 */
using System;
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
    public class WarehouseProductViewModel
    {
        const string K_SECTION_APPLICATION = "APPLICATION";

        public Guid WarehouseId { get; set; }
        public Guid ProductId { get; set; }
        public decimal StockVirtual { get; set; }
        public decimal StockReal { get; set; }
        public decimal StockMin { get; set; }
        public decimal StockMax { get; set; }
        public string WarehouseLabel { get; set; }

        public WarehouseProductViewModel() { }

        public WarehouseProductViewModel(Guid warehouseId, Guid productId)
        {
            WarehouseProduct warehouseProduct = null;

            // With an empty warehouse or product id warehouseProduct stays null and the model keeps
            // its default values.
            if (warehouseId != Guid.Empty && productId != Guid.Empty)
            {
                // The composite key is warehouse first, then product; both ids are set again on
                // the object before Initialize reads them.
                Guid[] warehouseProductKeys = new Guid[] { warehouseId, productId };
                warehouseProduct = new WarehouseProduct(warehouseProductKeys, K_SECTION_APPLICATION);
                warehouseProduct.ProductId = productId;
                warehouseProduct.WarOiId = warehouseId;
            }

            if (warehouseProduct != null)
                Initialize(warehouseProduct);
        }

        /// <summary>
        /// A null warehouseProduct throws NullReferenceException in Initialize.
        /// </summary>
        public WarehouseProductViewModel(WarehouseProduct warehouseProduct)
        {
            Initialize(warehouseProduct);
        }

        protected void Initialize(WarehouseProduct from)
        {
            WarehouseId = from.WarOiId;
            ProductId = from.ProductId;
            StockVirtual = from.StockVirtual;
            StockReal = from.StockReal;
            StockMin = from.StockMin;
            StockMax = from.StockMax;
            // Runs last because GetWarehouseLabel builds the WareHouse from the WarehouseId
            // property set above.
            WarehouseLabel = GetWarehouseLabel();
        }

        private string GetWarehouseLabel()
        {
            // A new WareHouse is constructed for each label lookup, keyed by WarehouseId.
            WareHouse warehouse = new WareHouse(WarehouseId, K_SECTION_APPLICATION);

            return warehouse.WarSlName;
        }
    }
}
