/*
 * Requests extension controls and the sign-in page on the shared host, checking status codes, the
 * layout around the control and the culture it reports.
 */
using System.Net;
using Xunit;

namespace Melreza.WebStore.Extranet.Web.Tests
{
    /// <summary>
    /// The site as its host runs it: ApplicationModule starts the runtime, rewrites extension
    /// controls to the wrapper page and sets the signed-in user's culture.
    /// </summary>
    [Collection("Site")]
    public class SiteTests
    {
        readonly Site _site;

        public SiteTests(Site site)
        {
            _site = site;
        }

        [Fact]
        public void ActiveExtensionControlIsServedInTheLayoutWithItsMessages()
        {
            // GetAsync is used instead of Get so the status code can be checked along with the
            // body.
            var response = _site.NewClient().GetAsync("Extensions/demo/Hello.ascx").Result;
            string page = response.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("<title>", page);
            Assert.Contains("id=\"ctl00_LayoutForm\"", page);
            Assert.Contains("<p id=\"hello\">", page);
            // The layout must render the logged warning with its type and its text.
            Assert.Matches("<span class=\"type\">Warning</span>\\s*<span class=\"text\">Demo warning</span>", page);
        }

        [Fact]
        public void InactiveOrUnknownExtensionIsNotRewritten()
        {
            // Sleepy has files but an inactive row and Unknown has no row; both must fail without
            // the layout.
            foreach (string path in new[] { "Extensions/Sleepy/Hello.ascx", "Extensions/Unknown/Hello.ascx" })
            {
                var response = _site.NewClient().GetAsync(path).Result;

                Assert.NotEqual(HttpStatusCode.OK, response.StatusCode);
                Assert.DoesNotContain("LayoutForm", response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void SignedInUserGetsStoredCultureAndAnonymousTheDefault()
        {
            var client = _site.NewClient();
            // Before signing in, both values around the bar are empty.
            Assert.Contains("<p id=\"hello\">Hello in |</p>", Site.Get(client, "Extensions/Demo/Hello.ascx"));

            // Signs this client in as the user Site seeded with culture id 1036; its cookies carry
            // the sign-in to later requests.
            Site.Get(client, "SignIn.aspx?login=" + WebUtility.UrlEncode(Site.FrenchLogin));

            Assert.Contains("<p id=\"hello\">Hello in fr-FR|fr-FR</p>", Site.Get(client, "Extensions/Demo/Hello.ascx"));
            // A new client has no sign-in, so it still gets empty values.
            Assert.Contains("<p id=\"hello\">Hello in |</p>", Site.Get(_site.NewClient(), "Extensions/Demo/Hello.ascx"));
        }
    }
}
