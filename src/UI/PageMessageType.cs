namespace Melreza.WebStore.Extranet.Web.UI
{
	/// <summary>
	/// Kind of message to display to user.
	/// </summary>
	public enum PageMessageType
	{
		/// <summary>
		/// Information.
		/// </summary>
		Information = 0,

		/// <summary>
		/// Warning.
		/// </summary>
		Warning = 1,

		/// <summary>
		/// Error.
		/// </summary>
		Error = 2
	}
}
