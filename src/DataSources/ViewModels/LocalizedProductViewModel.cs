/*
 * Serializable per-culture text for one product: ProductId ties the entry to its product, and
 * Culture gives the language of the name and descriptions.
 */
using System;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
	[Serializable]
	public class LocalizedProductViewModel : ILocalizedViewModel
	{
		public Guid ProductId { get; set; }

		public System.Globalization.CultureInfo Culture { get; set; }

		public string ProductName { get; set; }

		public string ProductDescription { get; set; }

		public string ShortDescription { get; set; }

		public string LongDescription { get; set; }
	}
}
