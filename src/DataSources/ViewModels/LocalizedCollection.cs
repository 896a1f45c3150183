using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    /// <summary>
    /// Specific Collection used to place a Culture key on a list of type T
    /// </summary>
    /// <typeparam name="T">The localized view model type.</typeparam>
    [Serializable]
    public class LocalizedCollection<T> : ReadOnlyCollection<T> where T : ILocalizedViewModel, new()
    {
        /// <summary>
        /// Initializes a new instance of the LocalizedCollection class that is a read-only wrapper around the specified list.
        /// </summary>
        /// <param name="innerList">List to be accessed publicly</param>
        public LocalizedCollection(IList<T> innerList)
            : base(innerList) { }

        /// <summary>
        /// Indexor to access to a list element using a culture and using an LINQ linear search.
        /// We use a linear search cause using a dictionnary is not possible because we serialize in viewstate.
        /// </summary>
        /// <param name="culture">The culture of the element.</param>
        public T this[CultureInfo culture]
        {
            get
            {
                // Entries with a null Culture never match.
                T lvm = this.FirstOrDefault(delegate(T t) { return t.Culture != null && t.Culture.Equals(culture); });

                // A missing culture returns the shared default rather than null, so callers never
                // get null but must not change it.
                if (lvm == null)
                {
                    lvm = LocalizedViewModelOperator.GetInstance().GetDefaultValue<T>();
                }

                return lvm;
            }
            // Replaces the entry for this culture or appends one; the base is read-only, so this
            // goes through the wrapped list, which must itself be writable.
            internal set
            {
                if (this.Any(delegate(T t) { return t.Culture != null && t.Culture.Equals(culture); }))
                    Items.Remove(this.First(delegate(T t) { return t.Culture != null && t.Culture.Equals(culture); }));
                // Adds value even if its own Culture differs from the key passed in.
                Items.Add(value);
            }
        }

    }
}
