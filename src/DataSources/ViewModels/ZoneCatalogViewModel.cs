/*
 * Serializable link between one zone and one catalog, held as two ids.
 */
using System;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    [Serializable]
    public class ZoneCatalogViewModel
    {
        public Guid ZoneId { get; set; }

        public Guid CatalogId { get; set; }
    }
}
