using System.Collections.Generic;
using System.Globalization;
using Melreza.WebStore.Extranet.Web.DataSources.ViewModels;
using Xunit;

namespace Melreza.WebStore.Extranet.Web.Tests
{
    public class LocalizedCollectionTests
    {
        [Fact]
        public void LookupByCultureGivesThatEntryAndAMissingCultureTheSharedDefault()
        {
            var french = new LocalizedCatalogViewModel { Culture = new CultureInfo("fr-FR"), Name = "Été" };
            var english = new LocalizedCatalogViewModel { Culture = new CultureInfo("en-US"), Name = "Summer" };
            var catalog = new LocalizedCollection<LocalizedCatalogViewModel>(new List<LocalizedCatalogViewModel> { new LocalizedCatalogViewModel(), french, english });

            Assert.Same(english, catalog[new CultureInfo("en-US")]);
            Assert.Same(french, catalog[new CultureInfo("fr-FR")]);

            LocalizedCatalogViewModel missing = catalog[new CultureInfo("de-DE")];
            Assert.Same(LocalizedViewModelOperator.GetInstance().GetDefaultValue<LocalizedCatalogViewModel>(), missing);
            Assert.Same(missing, new LocalizedCollection<LocalizedCatalogViewModel>(new List<LocalizedCatalogViewModel>())[new CultureInfo("fr-FR")]);
            Assert.True(LocalizedViewModelOperator.GetInstance().IsDefaultValue(missing));
            Assert.False(LocalizedViewModelOperator.GetInstance().IsDefaultValue(french));
        }
    }
}
