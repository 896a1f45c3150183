using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Objects;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Melreza.WebStore.Data.Entities;
using Melreza.WebStore.Logging;
using Melreza.WebStore.Runtime;
using System.Resources;
using System.Reflection;

namespace Melreza.WebStore.Extranet.Web.UI
{
    /// <summary>
    /// Base page that records how far the page lifecycle has reached in PageState, gathers
    /// user-facing messages, picks the thread cultures for each request and keeps extra per-page
    /// values in session state.
    /// </summary>
    public abstract class BasePage : Page
    {
        #region nested classes

        public class AvailableUICultureViewModel
        {
            public string FlagSkinId { get; set; }
            public string NativeName { get; set; }
            public int LCID { get; set; }
        }
        #endregion

        #region properties

        private const string SessionCultureKey = "Culture";

        /// <summary>
        /// Filled once per application domain by the static constructor; its first entry serves as
        /// the fallback UI culture in SessionCulture and InitializeCulture.
        /// </summary>
        public static List<AvailableUICultureViewModel> AvailableUICultures;

        static BasePage()
        {
            // GetResourceSet is called with tryParents false, so a culture is kept only if
            // Resources.Global has a resource set of its own for it, not one borrowed from a
            // parent culture.
            var resourceManager = new System.Resources.ResourceManager("Resources.Global", Assembly.Load("App_GlobalResources"));
            AvailableUICultures = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Select(c => new
                {
                    Culture = c,
                    ResourceSet = resourceManager.GetResourceSet(c, true, false)
                })
                .Where(crs => crs.ResourceSet != null)
                .Select(crs => new AvailableUICultureViewModel
                {
                    FlagSkinId = crs.ResourceSet.GetString("FlagSkinId"),
                    NativeName = crs.Culture.NativeName,
                    LCID = crs.Culture.LCID
                })
                .ToList();
        }

        /// <summary>
        /// Lazily stores the first available UI culture's LCID the first time it is read in a
        /// session; First throws InvalidOperationException if AvailableUICultures is empty.
        /// </summary>
        public int SessionCulture
        {
            get
            {
                if (Session[SessionCultureKey] == null)
                {
                    Session[SessionCultureKey] = AvailableUICultures.First().LCID;
                }
                return (int)Session[SessionCultureKey];
            }
            set { Session[SessionCultureKey] = value; }
        }

        public IEnumerable<ScopeCulture> AvailableCultures
        {
            get;
            private set;
        }

        public virtual PageScope Scope
        {
            get { return PageScope.Platform; }
        }

        public new BasePage Page { get { return (BasePage)base.Page; } }

        private PageState _pageState;
        public PageState PageState
        {
            get { return _pageState; }
            set { _pageState = value; }
        }

        private List<PageMessage> _messages = new List<PageMessage>();
        /// <summary>
        /// Wraps the live list rather than a copy, so messages added after a caller gets this
        /// collection still show through it.
        /// </summary>
        public ReadOnlyCollection<PageMessage> Messages
        {
            get { return _messages.AsReadOnly(); }
        }

        public UnitOfWorkContext UnitOfWorkContext
        {
            get { return UnitOfWorkContext.Current; }
        }
        #endregion

        #region function

        protected override void OnPreInit(EventArgs e)
        {
            PageState = PageState.Initializing;
            base.OnPreInit(e);
            // Routes logger output into page messages through LoggerContext_MessageAdded from the
            // earliest lifecycle stage onwards.
            LoggerContext.Current.MessageAdded += LoggerContext_MessageAdded;
        }

        /// <summary>
        /// A culture passes when it matches the page's scope: in Merchant scope it must be linked
        /// to merchantId, in Store scope it needs a StoreCulture for storeId, and Platform scope
        /// passes all. Every culture also passes whenever merchantId or storeId is null. The
        /// display name uses the culture's own localization and falls back to the invariant one.
        /// </summary>
        static Func<WebStoreEntities, PageScope, Guid?, Guid?, IQueryable<ScopeCulture>> GetScopeCultures = CompiledQuery.Compile((WebStoreEntities dataContext, PageScope scope, Guid? merchantId, Guid? storeId) =>
            dataContext.Cultures
                .Where(c =>
                    (scope == PageScope.Merchant && c.Merchants.Any(m => m.MerchantId == merchantId)) ||
                    (scope == PageScope.Store && c.StoreCultures.Any(sc => sc.StoreId == storeId)) ||
                    (scope == PageScope.Platform) ||
                    !merchantId.HasValue ||
                    !storeId.HasValue
                ).Select(c => new ScopeCulture
                {
                    CultureId = c.CultureId,
                    Name = (c.Localizations.FirstOrDefault(l => l.CultureId == c.CultureId) ?? c.Localizations.FirstOrDefault(l => l.CultureId == CultureInfo.InvariantCulture.LCID)).Name
                })
            .OrderBy(sc => sc.Name));

        protected override void OnInitComplete(EventArgs e)
        {
            PageState = PageState.Initialized;
            base.OnInitComplete(e);
        }

        protected override void OnPreLoad(EventArgs e)
        {
            PageState = PageState.Loading;
            base.OnPreLoad(e);
        }

        protected override void OnLoadComplete(EventArgs e)
        {
            // Loaded once load completes; PreRender moves it on to Rendering.
            PageState = PageState.Loaded;
            base.OnLoadComplete(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            PageState = PageState.Rendering;
            base.OnPreRender(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            // Rendered is set only after base.Render has written the output, so the state stays
            // Rendering while controls render.
            PageState = PageState.Rendered;
        }

        protected override void InitializeCulture()
        {
            var datacontext = UnitOfWorkContext.Current.Entities;
            // Materialized with ToList so the query runs once here and the Any and First calls
            // below reuse the same list.
            AvailableCultures = GetScopeCultures(datacontext, Scope, UnitOfWorkContext.MerchantId, UnitOfWorkContext.StoreId).ToList();

            // For a signed-in user, a stored preference that is missing from the lists is replaced
            // by the first entry, and then both are saved. For example, a PreferedCultureId that
            // this store does not offer, or that is null, becomes
            // AvailableCultures.First().CultureId. This is why the Value calls below always find a
            // value, as long as both lists are non-empty.
            if (Request.IsAuthenticated)
            {
                if (!AvailableUICultures.Any(uic => uic.LCID == UnitOfWorkContext.Current.User.PreferedUICultureId))
                {
                    UnitOfWorkContext.Current.User.PreferedUICultureId = AvailableUICultures.First().LCID;
                }
                if (!AvailableCultures.Any(ac => ac.CultureId == UnitOfWorkContext.Current.User.PreferedCultureId))
                {
                    UnitOfWorkContext.Current.User.PreferedCultureId = AvailableCultures.First().CultureId;
                }

                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(UnitOfWorkContext.Current.User.PreferedCultureId.Value);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(UnitOfWorkContext.Current.User.PreferedUICultureId.Value);
                datacontext.SaveChanges();
            }
            else
            {
                // Anonymous visitors get one session LCID for both formatting and UI text.
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(SessionCulture);
            }
        }

        private string GetExtraStateKey(string key)
        {
            // For example, Merchant scope, page path /Orders/List.aspx and key "filter" give
            // "ExtraState~{merchant id}~/Orders/List.aspx~filter". In Platform scope the null
            // scope key formats as empty, which gives "ExtraState~~/Orders/List.aspx~filter". The
            // path part keeps pages from sharing values.
            return string.Format("ExtraState~{0}~{1}~{2}", GetPageScopeKey(), Request.Url.AbsolutePath, key);
        }

        private object GetPageScopeKey()
        {
            switch (this.Scope)
            {
                case PageScope.Merchant:
                    return UnitOfWorkContext.MerchantId;
                case PageScope.Store:
                    return UnitOfWorkContext.StoreId;
                // Any scope value not listed falls through to the Platform case, so it shares one
                // key space with Platform.
                default:
                case PageScope.Platform:
                    return null;
            }
        }

        public void SaveExtraState(string key, object state)
        {
            Session[GetExtraStateKey(key)] = state;
        }

        public T GetExtraState<T>(string key)
        {
            var state = Session[GetExtraStateKey(key)];
            // A missing entry, or one of another type, yields default(T) instead of throwing.
            if (state is T)
            {
                return (T)state;
            }
            else
            {
                return default(T);
            }
        }

        public void LogMessage(PageMessageType messageType, string message, IEnumerable<string> subMessages)
        {
            LogMessage(messageType, message, subMessages.ToArray());
        }

        public void LogMessage(PageMessageType messageType, string message, params string[] subMessages)
        {
            // Messages must be added before OnPreRender switches the state to Rendering. From that
            // point on the message list has already been handed to rendering, so a late add is
            // rejected with an exception.
            if (PageState >= PageState.Rendering)
            {
                throw new Exception("can't add message after rendering");
            }
            if (_messages == null)
            {
                _messages = new List<PageMessage>();
            }
            _messages.Add(new PageMessage
            {
                MessageType = messageType,
                Message = message,
                SubMessages = subMessages.AsEnumerable()
            });
        }

        protected void ShowPopin(Control control, string scriptManagerKey)
        {
            // The script key deduplicates registrations per page type, so calling this twice with
            // the same key in one request emits the script once.
            ScriptManager.RegisterStartupScript(this, GetType(), scriptManagerKey,
                string.Format(@"$(document).ready(function(){{$(""#{0}"").MagPopIn('show');}});", control.ClientID), true);
        }
        protected void HidePopin(Control control, string scriptManagerKey)
        {
            // Registers the close script against the page itself.
            HidePopin(control, Page, scriptManagerKey);
        }
        protected void HidePopin(Control control, Control updatedControl, string scriptManagerKey)
        {
            // Registering against updatedControl ties the script to that control, so during a
            // partial postback it is emitted when the update panel holding that control refreshes.
            ScriptManager.RegisterStartupScript(updatedControl, updatedControl.GetType(), scriptManagerKey,
                string.Format(@"$(document).ready(function(){{$(""#{0}"").MagPopIn('close');}});", control.ClientID), true);
        }

        void LoggerContext_MessageAdded(object sender, LogMessageAddedEventArgs e)
        {
            // Empty log messages are dropped before any level mapping.
            if (!string.IsNullOrEmpty(e.Message.Message))
            {
                PageMessageType messageType = PageMessageType.Information;
                if (e.Message.Level == LogLevel.Debug)
                {
                    // Debug entries never reach the page.
                    return;
                }
                if (e.Message.Level == LogLevel.Information)
                {
                    messageType = PageMessageType.Information;
                }
                else if (e.Message.Level == LogLevel.Warning)
                {
                    messageType = PageMessageType.Warning;
                }
                else if (e.Message.Level == LogLevel.Error)
                {
                    messageType = PageMessageType.Error;
                }
                // Any level other than Information, Warning or Error keeps the Information
                // default, and this call throws if the page has already started rendering.
                LogMessage(messageType, e.Message.Message);
            }
        }
        #endregion
    }
}
