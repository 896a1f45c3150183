/*
 * Serializable zone data in which every id and the behaviour code are nullable, so a zone can lack
 * a parent, a merchant or its own id.
 */
using System;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    [Serializable]
    public class ZoneViewModel
    {
        public Guid? ZoneId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid? ParentZoneId { get; set; }
        
        public int? BehaviourCode { get; set; }
        
        public Guid? MerchantId { get; set; }
    }
}
