namespace Melreza.WebStore.Extranet.Web.UI
{
	/// <summary>
	/// Describe the different step of the life cicle of a web page. Passing in order throught the 
	/// different state is mandatory for the proper work of the page.
	/// </summary>
	public enum PageState
	{
		/// <summary>
		/// Page has just been constructed. It is time to initialize default value of the page,
		/// to set text of labels, init hashtable in memory...
		/// </summary>
		Constructed = 0,

		/// <summary>
		/// Page is being initializing. This is the last time you can change initial value of page.
		/// </summary>
		Initializing = 1,

		/// <summary>
		/// Page has been initialized. It is time to load data from network, database....
		/// </summary>
		Initialized = 2,

		/// <summary>
		/// Page is loading.
		/// </summary>
		Loading = 3,

		/// <summary>
		/// Page has been loaded.
		/// </summary>
		Loaded = 4,

		/// <summary>
		/// Page is about to be rendered or is rendering itself. It is no longer possible
		/// to upate data model of page in this state, since it will produce unexpected result
		/// It is time to bind data to UI or modify UI via setting .Visible property.
		/// </summary>
		Rendering = 5,

		/// <summary>
		/// Page has just been rendered.
		/// </summary>
		Rendered = 6
	}
}
