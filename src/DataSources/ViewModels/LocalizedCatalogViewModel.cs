using System;
using System.Globalization;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
    /// <summary>
    /// Holds the text of one catalog for one culture; Culture is the key used by
    /// LocalizedCollection, and EmitMapper copies the other properties by name.
    /// </summary>
    [Serializable]
    public class LocalizedCatalogViewModel : ILocalizedViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedCatalogViewModel"/> class.
        /// </summary>
        public LocalizedCatalogViewModel() { }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        public CultureInfo Culture
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the short description.
        /// </summary>
        /// <value>The short description.</value>
        public string ShortDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the long description.
        /// </summary>
        /// <value>The long description.</value>
        public string LongDescription
        {
            get;
            set;
        }
    }
}
