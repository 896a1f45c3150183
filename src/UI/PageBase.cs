using System;
using System.Collections.Generic;
using System.Web;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using Melreza.Common.Logging;
using Melreza.WebStore.Extranet.Web.UI.Tools;
using Melreza.WebStore.Extranet.Web.DataSources;
using System.Web.UI.HtmlControls;
using Melreza.WebStore.Extranet.Web.DataSources.ViewModels;
using Melreza.WebStore.Extranet.Web;

namespace Melreza.WebStore.Extranet.Web.UI
{
    /// <summary>
    /// Classe abstraite représentant une page.
    /// </summary>
    public abstract class PageBase : Page
    {
        /// <summary>
        /// Cached per page instance; wraps the current HTTP session on first access.
        /// </summary>
        ApplicationSessionContainer _applicationSession;

        #region Page settings

        /// <summary>
        /// Returns the application's current session, but as an ApplicationSessionContainer
        /// </summary>
        public ApplicationSessionContainer ApplicationSession
        {
            get
            {
                if (_applicationSession == null)
                {
                    _applicationSession = ApplicationSessionContainer.GetInstance(HttpContext.Current.Session);
                }

                return _applicationSession;
            }
        }

        /// <summary>
        /// Hides Page.Page with a cast; it throws an InvalidCastException if the owning page does
        /// not derive from PageBase.
        /// </summary>
        public new PageBase Page
        {
            get { return (PageBase)base.Page; }
        }

        #endregion Page settings


        #region Page State management

        private PageState _pageState = PageState.Constructed;       

        /// <summary>
        /// The current page state
        /// </summary>
        public PageState PageState
        {
            get { return this._pageState; }
            set { this._pageState = value; }
        }
        #endregion Page State management

        #region Extra state at Page level management
        /// <summary>
        /// Computes an extra state key from the URL of the page and the given key
        /// </summary>
        /// <param name="key">The key part</param>
        /// <returns>The formatted key</returns>
        private string GetExtraStateKey(string key)
        {
            // The key is scoped by URL path, so the same key on different pages never collides;
            // query strings are ignored.
            return string.Format("ExtraState~{0}~{1}", Request.Url.AbsolutePath, key);
        }

        /// <summary>
        /// Saves the state to the session
        /// </summary>
        /// <typeparam name="T">The tzpe of state</typeparam>
        /// <param name="key">The key state</param>
        /// <param name="state">The state</param>
        /// <remarks>To control the state, cast it to the wanted type before calling this method</remarks>
        public void SaveExtraState<T>(string key, T state)
        {
            Session[GetExtraStateKey(key)] = state;
        }
        /// <summary>
        /// Retrieve the state, removing it from the session
        /// </summary>
        /// <typeparam name="T">The type of state</typeparam>
        /// <param name="key">The key state</param>
        /// <returns>The state</returns>
        /// <remarks>To control the state, cast it to the wanted typy before calling this method</remarks>
        public T GetExtraState<T>(string key)
        {
            // State is only handed back on the first GET of a page whose URL carries a non-empty
            // LastState parameter; otherwise the default of T is returned.
            if (!Page.IsPostBack && !string.IsNullOrEmpty(Request.QueryString["LastState"]))
            {
                //Do not cache because we need this page to get the state from it
                Response.Cache.SetCacheability(HttpCacheability.NoCache);

                //Retreive the state, if any, and return it
                object state = Session[GetExtraStateKey(key)];
                if (state != null)
                {
                    // Despite the summary, the entry is left in session, so later visits with
                    // LastState return it again.
                    return (T)state;
                }
            }

            return default(T);
        }
        #endregion Extra state at Page level management

        #region Initialize & pre render


        /// <summary>
        /// Called before initialization
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreInit(EventArgs e)
        {
            //Set the culture
            InitializeCulture();

            //Set the current page state
            this.PageState = PageState.Initializing;

            // The page enters the Initializing state before ASP.NET runs its PreInit handlers.
            base.OnPreInit(e);

            // From this point on, logger messages raised during the request are copied into this
            // page's message list.
            Melreza.Common.Logging.LoggerContext.Current.MessageAdded += new EventHandler<LogMessageAddedEventArgs>(LoggerContext_MessageAdded);

        }

        /// <summary>
        /// Called after initialization
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnInitComplete(EventArgs e)
        {
            //Set the current page state
            this.PageState = PageState.Initialized;

            base.OnInitComplete(e);
        }

        /// <summary>
        /// Called before the page load is called
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreLoad(EventArgs e)
        {
            //Set the current page state
            this.PageState = PageState.Loading;

            base.OnPreLoad(e);
        }

        /// <summary>
        /// Called after the page load is called
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoadComplete(EventArgs e)
        {
            //Set the current page state
            this.PageState = PageState.Loaded;

            base.OnLoadComplete(e);
        }

        /// <summary>
        /// Called before the page render is called
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            //Set the current page state
            this.PageState = PageState.Rendering;

            base.OnPreRender(e);
        }

        
        /// <summary>
        /// Called when the page is rendering
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            
            // Rendered is set only after the base render, so messages logged while controls render
            // are still accepted.
            base.Render(writer);
            //Set the current page state
            this.PageState = PageState.Rendered;
        }
        #endregion

        #region LogMessages
        
        /// <summary>
        /// Filled during the request and exposed read-only for display by the layout.
        /// </summary>
        private List<PageMessage> _messages = new List<PageMessage>();

        public ReadOnlyCollection<PageMessage> Messages
        {
            get
            {
                return _messages.AsReadOnly();
            }
        }

        /// <summary>
        /// Add a log message
        /// </summary>
        /// <param name="messageType">One of the allowed MessageType values</param>
        /// <param name="message">The message. it cannot be empty</param>
        /// <param name="subMessages">An array of sub messages</param>
        public void LogMessage(PageMessageType messageType, string message, IEnumerable<string> subMessages)
        {
            LogMessage(messageType, message, subMessages.ToArray());
        }

        /// <summary>
        /// Add a log message
        /// </summary>
        /// <param name="messageType">One of the allowed MessageType values</param>
        /// <param name="message">The message. it cannot be empty</param>
        /// <param name="subMessages">An array of sub messages</param>
        public void LogMessage(PageMessageType messageType, string message, params string[] subMessages)
        {
            // Messages are refused once rendering has ended because they could no longer appear in
            // the output.
            if (this.PageState >= PageState.Rendered)
            {
                throw new Exception("can't add message after rendering");
            }

            if (_messages == null)
            {
                _messages = new List<PageMessage>();
            }

            // The sub-message array is stored as it is, without copying.
            _messages.Add(new PageMessage()
            {
                MessageType = messageType,
                Message = message,
                SubMessages = subMessages.AsEnumerable()
            });
        }
        #endregion LogMessages


        #region Show/Hide PopIn
        protected void ShowPopin(Control control, string scriptManagerKey)
        {
            // The script key deduplicates registrations; reusing a key for a different pop-in
            // within one request drops the second script.
            ScriptManager.RegisterStartupScript(this, this.GetType(), scriptManagerKey, "$(document).ready(function(){$(\"#" + control.ClientID + "\").MagPopIn('show');});", true);
        }

        protected void HidePopin(Control control, string scriptManagerKey)
        {
            HidePopin(control, Page, scriptManagerKey);
        }

        /// <summary>
        /// Registering on the updated control makes the script run when that control's UpdatePanel
        /// refreshes in a partial postback.
        /// </summary>
        protected void HidePopin(Control control, Control updatedControl, string scriptManagerKey)
        {
            ScriptManager.RegisterStartupScript(updatedControl, updatedControl.GetType(), scriptManagerKey, "$(document).ready(function(){$(\"#" + control.ClientID + "\").MagPopIn('close');});", true);
        }
        #endregion Show/Hide PopIn


        private void LoggerContext_MessageAdded(object sender, LogMessageAddedEventArgs e)
        {
            if (String.IsNullOrEmpty(e.Message.Message))
            {
                return;
            }

            PageMessageType pageMessageType = PageMessageType.Information;
            
            // Debug messages are never shown to staff.
            if (e.Message.Level == LogLevel.Debug)
            {
                return;
            }
            else if (e.Message.Level == LogLevel.Info)
            {
                pageMessageType = PageMessageType.Information;
            }
            else if (e.Message.Level == LogLevel.Warning)
            {
                pageMessageType = PageMessageType.Warning;
            }
            else if (e.Message.Level == LogLevel.Error)
            {
                // Any level not listed here falls through as Information.
                pageMessageType = PageMessageType.Error;
            }

            LogMessage(pageMessageType, e.Message.Message);
        }
    }
}
