/*
 * Lets a view model expose a culture that can be read and set.
 */
using System.Globalization;

namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
	public interface ILocalizedViewModel
	{
		CultureInfo Culture { get; set; }
	}
}
