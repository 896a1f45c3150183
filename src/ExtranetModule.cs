#region Using Directives

using System.Threading;
using System.Web;

using Melreza.WebStore.Compatibility.Data;

#endregion

namespace Melreza.WebStore.Extranet.Web
{
	/// <summary>
	/// This class defines the main entry point of the Extranet HTTP modules
	/// </summary>
	public class ExtranetModule : IHttpModule
	{
		/// <summary>
		/// Initializes an extranet module.
		/// </summary>
		/// <param name="context">Context of the HTTP request.</param>
		public void Init(HttpApplication context)
		{		
			// PostAcquireRequestState is used because the user is only known once the request
			// state has been acquired, and the culture must be set before the page handler runs.
			context.PostAcquireRequestState += new System.EventHandler(context_PostAcquireRequestState);
		}

		 /// <summary>
		/// The handler called by the PostAcquireRequestState event 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks>
		/// This handler reads and sets the culture info of the current thread 
		/// of the current user ( UI culture only).
		/// </remarks>
		private void context_PostAcquireRequestState(object sender, System.EventArgs e)
		{
			// Anonymous requests keep the thread's default culture.
			if (!HttpContext.Current.User.Identity.IsAuthenticated)
				return;

			// Get authenticated user
			string CurrentUserLogin = HttpContext.Current.User.Identity.Name;
			// The user is looked up by login on every authenticated request, so a login with no
			// matching user fails here.
			User CurrentUser = User.GetByLogin(CurrentUserLogin);

			// Make sure current thread culture embeds the user UI culture
			Thread.CurrentThread.CurrentCulture = 
			Thread.CurrentThread.CurrentUICulture = CurrentUser.UICulture;
		}

		/// <summary>
		/// Dispose operation of the module
		/// </summary>
		public void Dispose()
		{
		}
	}
}
