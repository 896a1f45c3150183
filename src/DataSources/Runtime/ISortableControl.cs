using System.Web.UI;
using System.Web.UI.WebControls;

namespace Melreza.WebStore.Extranet.Web.DataSources.Runtime
{
	/// <summary>
	/// This interface defined methods neeeded to build a control that wants to be sortable
	/// in an Extranet application.
	/// </summary>
	public interface ISortableControl
	{
		/// <summary>
		/// Gets the current sort expression for this control.
		/// </summary>
		string SortExpression{ get; }

		
		/// <summary>
		/// Gets the current sort direction for this control.
		/// </summary>
		SortDirection SortDirection{ get; }

		/// <summary>
		/// Raised when a column is loading
		/// </summary>
		event System.EventHandler<System.EventArgs> ColumnLoading;

		/// <summary>
		/// Raised when a column has been loaded
		/// </summary>
		event System.EventHandler<System.EventArgs> ColumnLoaded;

		/// <summary>
		/// Sorts the bound column.
		/// </summary>
		/// <param name="sortExpression">The sort expression.</param>
		/// <param name="sortDirection">The sort direction.</param>
		void Sort(string sortExpression, SortDirection sortDirection);

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		/// <value>The data source.</value>
		IDataSource DataSource
        {
            // The control reads its data from this source and sorts it through Sort, using
            // SortExpression and SortDirection as the current state.
            get;
            set;
        }
    }
}
