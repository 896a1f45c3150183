/*
 * Checks that a LocalizedCollection returns the entry for a culture, and otherwise the one default
 * instance that LocalizedViewModelOperator keeps per view model type, including when several
 * threads ask for a type's default at the same moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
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
            // The cultureless first entry is a separate object, so the Assert.Same on the de-DE
            // lookup shows a missing culture yields the operator's default and not this entry.
            var catalog = new LocalizedCollection<LocalizedCatalogViewModel>(new List<LocalizedCatalogViewModel> { new LocalizedCatalogViewModel(), french, english });

            Assert.Same(english, catalog[new CultureInfo("en-US")]);
            Assert.Same(french, catalog[new CultureInfo("fr-FR")]);

            LocalizedCatalogViewModel missing = catalog[new CultureInfo("de-DE")];
            Assert.Same(LocalizedViewModelOperator.GetInstance().GetDefaultValue<LocalizedCatalogViewModel>(), missing);
            // An empty collection must give that same instance, so the default is shared per type
            // rather than made per lookup or per collection.
            Assert.Same(missing, new LocalizedCollection<LocalizedCatalogViewModel>(new List<LocalizedCatalogViewModel>())[new CultureInfo("fr-FR")]);
            Assert.True(LocalizedViewModelOperator.GetInstance().IsDefaultValue(missing));
            Assert.False(LocalizedViewModelOperator.GetInstance().IsDefaultValue(french));
        }

        class Localized<T> : ILocalizedViewModel
        {
            public CultureInfo Culture { get; set; }
        }

        [Fact]
        public void ConcurrentFirstLookupsShareOneDefault()
        {
            // Each closed Localized<T> is a view model type that no lookup has cached yet.
            var getDefaultValue = typeof(LocalizedViewModelOperator).GetMethod("GetDefaultValue");
            // Up to 200 exported non-generic classes of the core library give as many distinct
            // closed Localized<T> types, so the race is tried that many times.
            foreach (Type argument in typeof(string).Assembly.GetExportedTypes().Where(t => t.IsClass && !t.ContainsGenericParameters).Take(200))
            {
                var lookup = getDefaultValue.MakeGenericMethod(typeof(Localized<>).MakeGenericType(argument));
                var defaults = new object[4];
                var barrier = new Barrier(defaults.Length);
                var threads = Enumerable.Range(0, defaults.Length).Select(i => new Thread(() =>
                {
                    barrier.SignalAndWait();
                    // A failure is stored as its exception object; exceptions are distinct
                    // objects, so any throw makes the Single check fail.
                    try { defaults[i] = lookup.Invoke(LocalizedViewModelOperator.GetInstance(), null); }
                    catch (Exception failure) { defaults[i] = failure; }
                })).ToList();
                threads.ForEach(thread => thread.Start());
                threads.ForEach(thread => thread.Join());
                // Localized<T> does not override Equals, so Distinct compares references and
                // passing means all four threads received the same object.
                Assert.Single(defaults.Distinct());
            }
        }
    }
}
