using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Melreza.WebStore.Extranet.Web.UI
{	/// <summary>
	/// Message to deliver to user
	/// </summary>
	public class PageMessage
	{
		/// <summary>
		/// Type of the message.
		/// </summary>
		public PageMessageType MessageType { get; set; }

		/// <summary>
		/// The message to display to user.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// A collection of sub messages
		/// </summary>
		public IEnumerable<string> SubMessages { get; set; }
	}
}
