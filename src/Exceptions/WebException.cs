using System.Text;
using System.Threading;
using System.Web;
using Melreza.Common.Exceptions;
using Melreza.Common.Logging;

namespace Melreza.WebStore.Extranet.Web.Exceptions
{
    /// <summary>
    /// Custom application exception for the web context
    /// </summary>
	public class WebException  : ExceptionBase
	{

        /// <summary>
        /// Initializes a new exception instance.
        /// </summary>
        public WebException(string message, params object[] args) : this(null, message, args) {}
			

        /// <summary>
        /// Initializes a new exception instance
        /// </summary>
        /// <param name="ex">The caused exception</param>
        /// <param name="message">The additional exception information</param>
        public WebException(System.Exception ex, string message, params object[] args) :this(ExtranetLogCategory.LogCategory,ex,message,args) { }

        /// <summary>
        /// Initializes a new exception instance
        /// </summary>
        /// <param name="ex">The caused exception</param>
        /// <param name="message">The additional exception information</param>
        public WebException(LogCategory logCategory, System.Exception ex, string message, params object[] args)
            : base(logCategory, ex, FormatMessage(message), args)
        {
            
        }

        /// <summary>
        /// Format the message with some usefull information
        /// </summary>
        private static string FormatMessage(string originalMessage)
	    {
	        // The result always starts with the sign-in state and ends with the original message,
	        // so log readers can parse it in a fixed order.
	        var message = new StringBuilder();            
            message.AppendLine("IsAuthenticated : " + Thread.CurrentPrincipal.Identity.IsAuthenticated);
            // The name is written only for signed-in users, because an anonymous identity has no
            // meaningful name.
            if (Thread.CurrentPrincipal.Identity.IsAuthenticated)
	        {
                message.AppendLine("Identity.Name : " + Thread.CurrentPrincipal.Identity.Name);
	        }
            // Outside a request, for example on a background thread, there is no HTTP context, so
            // handler and URL are skipped.
            if (HttpContext.Current != null)
            {
                // Handler can be null early in the pipeline; the line is then left without a type.
                message.AppendLine("CurrentHandler : " + (HttpContext.Current.Handler != null ? HttpContext.Current.Handler.GetType().ToString() : string.Empty));
                message.AppendLine("RawUrl : " + HttpContext.Current.Request.RawUrl);
            }

            message.AppendLine("Message : " + originalMessage);

	        return message.ToString();
	    }
	}
}
