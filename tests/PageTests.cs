/*
 * Fetches pages of the test web root from the shared Site host and checks their HTML for bracketed
 * markers, generated scripts, form actions and styles. Most tests use a new client; where a
 * session or a postback must carry over, one client is reused for the following requests.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Melreza.WebStore.Extranet.Web.Tests
{
    /// <summary>
    /// Pages of tests/WebRoot, each running one job of the assembly through its life cycle in the host.
    /// </summary>
    [Collection("Site")]
    public class PageTests
    {
        readonly Site _site;

        public PageTests(Site site)
        {
            _site = site;
        }

        [Fact]
        public void LoggedMessagesReachThePageWithTheirTypeUntilRendered()
        {
            string page = Site.Get(_site.NewClient(), "Messages.aspx");

            // Comparing the whole sequence of bracketed markers fixes their count and order: three
            // levelled messages, a warning with two details, and a last marker showing that a
            // message added after rendering is refused.
            Assert.Equal(new[]
            {
                "[Information:info message:]",
                "[Warning:warning message:]",
                "[Error:error message:]",
                "[Warning:direct message:first detail,second detail]",
                "[refused:can't add message after rendering]"
            }, Regex.Matches(page, @"\[[^\]]*\]").Cast<Match>().Select(m => m.Value));
        }

        [Fact]
        public void PageStateFollowsTheLifeCycle()
        {
            // Each entry pairs a life-cycle event with the state the page reports in it, so one
            // wrong or missing transition changes the string.
            Assert.Contains("[trail:PreInit:Initializing,Init:Initializing,InitComplete:Initialized,PreLoad:Loading,Load:Loading,LoadComplete:Loaded,PreRender:Rendering,Render:Rendered]",
                Site.Get(_site.NewClient(), "State.aspx"));
        }

        [Fact]
        public void ExtraStateComesBackOnlyOnALaterGetWithLastState()
        {
            var client = _site.NewClient();
            // The same client keeps its session cookie: the saving request shows none, and only
            // the next GET with LastState=1 returns the saved value.
            Assert.Contains("[extra:none]", Site.Get(client, "State.aspx?save=shirts"));

            string page = Site.Get(client, "State.aspx?LastState=1");
            Assert.Contains("[extra:shirts]", page);
            // A postback with LastState=1, an empty LastState and a new session each show none.
            Assert.Contains("[extra:none]", Site.PostBack(client, "State.aspx?LastState=1", page, "Send", "Send"));
            Assert.Contains("[extra:none]", Site.Get(client, "State.aspx?LastState="));
            Assert.Contains("[extra:none]", Site.Get(_site.NewClient(), "State.aspx?LastState=1"));
        }

        [Fact]
        public void PopinScriptsShowAndCloseTheControl()
        {
            string page = Site.Get(_site.NewClient(), "Popin.aspx");

            Assert.Contains("$(document).ready(function(){$(\"#Editor\").MagPopIn('show');});", page);
            Assert.Contains("$(document).ready(function(){$(\"#Confirmation\").MagPopIn('close');});", page);
        }

        [Fact]
        public void ChangedMerchantIsSeenLaterInTheSameSessionOnly()
        {
            var client = _site.NewClient();
            var merchantId = Guid.NewGuid();

            // The merchant set by the first request is kept in the session, so the same client
            // sees it without the query, while a new session reads Guid.Empty, the value of an
            // unset Guid.
            Assert.Contains("[merchant:" + merchantId + "]", Site.Get(client, "Merchant.aspx?merchant=" + merchantId));
            Assert.Contains("[merchant:" + merchantId + "]", Site.Get(client, "Merchant.aspx"));
            Assert.Contains("[merchant:" + Guid.Empty + "]", Site.Get(_site.NewClient(), "Merchant.aspx"));
        }

        [Fact]
        public void RewrittenFormPostsToTheRequestedUrlAndASecondFormKeepsItsAction()
        {
            // The control request, with a lowercase folder name, yields a form posting back to
            // exactly the path and query that were requested.
            Assert.Contains("<form method=\"post\" action=\"/Extensions/demo/Hello.ascx?tab=2\"", Site.Get(_site.NewClient(), "Extensions/demo/Hello.ascx?tab=2"));

            var actions = Regex.Matches(Site.Get(_site.NewClient(), "TwoForms.aspx?tab=2"), "<form method=\"post\" action=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value);
            // Only the first form gets the absolute action; the second keeps its own relative one.
            Assert.Equal(new[] { "/TwoForms.aspx?tab=2", "TwoForms.aspx?tab=2" }, actions);
        }

        [Fact]
        public void ValidationSummaryOutlinesInvalidControlsAndRestoresThem()
        {
            var client = _site.NewClient();
            string page = Site.Get(client, "Validation.aspx");
            Assert.Contains("msvOverride();", page);
            // The src attribute is HTML-encoded, so it is decoded before fetching; one
            // WebResource.axd script must define the msvOverride the page calls.
            Assert.Contains(Regex.Matches(page, "src=\"(/WebResource.axd[^\"]*)\"").Cast<Match>(),
                m => Site.Get(client, WebUtility.HtmlDecode(m.Groups[1].Value)).Contains("function msvOverride()"));

            // PostBack resends the previous page's hidden fields; an empty Name then fails
            // validation and both the field and its label turn red.
            page = Site.PostBack(client, "Validation.aspx", page, "Name", "", "Send", "Send");
            Assert.Contains("<input type=\"text\" name=\"Name\" id=\"Name\" style=\"border-color:Red;border-width:1px;border-style:Solid;\" />", page);
            Assert.Contains("<label id=\"NameLabel\" for=\"Name\" style=\"color:Red;\">", page);

            // A valid value on the next postback replaces the red look with other styles, so the
            // invalid outline is not kept.
            page = Site.PostBack(client, "Validation.aspx", page, "Name", "Linen", "Send", "Send");
            Assert.Contains("style=\"border-color:Green;border-width:2px;border-style:Dashed;\"", page);
            Assert.Contains("<label id=\"NameLabel\" for=\"Name\" style=\"color:Blue;\">", page);
        }

        [Fact]
        public void DropDownSelectsTheMatchingItemOrClearsAndFallsBack()
        {
            // The query value beta selects the option valued Beta, so matching ignores case.
            string page = Site.Get(_site.NewClient(), "DropDown.aspx?value=beta");
            Assert.Contains("<option selected=\"selected\" value=\"Beta\">", page);
            Assert.DoesNotContain("[fallback]", page);

            // With no matching option, nothing is selected and the page shows the fallback marker.
            page = Site.Get(_site.NewClient(), "DropDown.aspx?value=gamma");
            Assert.DoesNotContain("selected=", page);
            Assert.Contains("[fallback]", page);
        }

        [Fact]
        public void TreeViewShowsRootsByRootValueAndChildrenByParent()
        {
            string page = Site.Get(_site.NewClient(), "Tree.aspx");
            Assert.Contains("[tree:Clothes(Shirts(Linen),Coats),Shoes]", page);
            Assert.Contains("[sections:home(faq),legal]", page);
        }
    }
}
