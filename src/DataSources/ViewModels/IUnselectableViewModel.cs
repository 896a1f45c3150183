/*
 * Declares the cross-sell and up-sell kinds, and an interface reporting whether a view model is
 * selectable.
 */
namespace Melreza.WebStore.Extranet.Web.DataSources.ViewModels
{
	#region CrossSellType

	public enum CrossSellType
	{
		CrossSell = 0,
		UpSell = 1
	}

	#endregion CrossSellType

	#region
	
	public interface IUnselectableViewModel
	{
		bool IsSelectable { get; }

	}

	#endregion




}
