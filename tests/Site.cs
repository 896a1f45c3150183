/*
 * Test fixture that builds a temporary web root from src/ and tests/WebRoot, seeds the extension
 * and user rows the pages rely on, starts the host script on free ports and waits until it
 * answers. Tests get clients from NewClient and fetch pages with Get and PostBack; Dispose stops
 * the host, deletes the seeded rows and removes the web root. The assembly attribute turns off
 * parallel runs, so the shared rows and the single host serve one test at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melreza.WebStore.Extranet.Web.Tests
{
    /// <summary>
    /// Starts the site with scripts/start-site.sh over a test web root: the web files and bin/ of
    /// src/, plus tests/WebRoot (the Demo extension and pages for the page jobs). The script serves
    /// the sign-in stand-in of stubs/ beside it.
    /// </summary>
    public sealed class Site : IDisposable
    {
        public const string FrenchLogin = "french.user@tests";

        readonly Process _process;
        readonly string _webRoot = Path.Combine(Path.GetTempPath(), "melreza-site-" + Guid.NewGuid().ToString("N"));

        public Site()
        {
            // Climbing four directories from the test binaries reaches the folder holding src/,
            // tests/ and scripts/.
            string repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            string source = Path.Combine(repository, "src");
            Directory.CreateDirectory(_webRoot);
            foreach (string part in new[] { "Web.config", "Global.asax", "Extensions", "App_Masters", "App_Browsers", "bin" })
                Copy(Path.Combine(source, part), Path.Combine(_webRoot, part));
            // Copy merges directories, so tests/WebRoot is laid over the copied src/ parts and
            // replaces any file at the same path.
            Copy(Path.Combine(repository, "tests", "WebRoot"), _webRoot);
            // Giving Sleepy the Demo files means a refused Sleepy request comes from its inactive
            // row, not from a missing folder.
            Copy(Path.Combine(_webRoot, "Extensions", "Demo.1.0"), Path.Combine(_webRoot, "Extensions", "Sleepy.1.0"));

            // Deleting before inserting keeps rows left by an interrupted run from doubling.
            Database.Execute("delete from melreza.extension where Name in ('Demo', 'Sleepy')");
            Database.Execute("insert into melreza.extension(Name, Version, IsActive) values (@p0, '1.0', true), (@p1, '1.0', false)", "Demo", "Sleepy");
            Database.Execute("delete from melreza.webstoreUser where Login = @p0", FrenchLogin);
            Database.Execute("insert into melreza.webstoreUser(UserId, Login, PreferedUICultureId) values (@p0, @p1, 1036)", Guid.NewGuid(), FrenchLogin);

            // Binding port 0 lets the system pick a free port; a second call picks one for the
            // FastCGI side.
            int port = FreePort();
            BaseAddress = new Uri("http://127.0.0.1:" + port + "/");
            var start = new ProcessStartInfo("bash", Path.Combine(repository, "scripts", "start-site.sh") + " " + _webRoot) { UseShellExecute = false };
            start.EnvironmentVariables["MELREZA_PORT"] = port.ToString();
            start.EnvironmentVariables["MELREZA_FASTCGI_PORT"] = FreePort().ToString();
            _process = Process.Start(start);

            var client = NewClient();
            // Polls every half second for up to two minutes; Bad Gateway means the front server
            // answers but the application behind it does not yet, and any other status ends the
            // wait.
            for (DateTime limit = DateTime.Now.AddMinutes(2); ; Thread.Sleep(500))
            {
                // A refused connection surfaces from Result as an AggregateException, swallowed
                // only while time remains and the script runs; otherwise it propagates and the
                // fixture fails.
                try
                {
                    if (client.GetAsync("TwoForms.aspx").Result.StatusCode != HttpStatusCode.BadGateway)
                        break;
                }
                catch (AggregateException) when (DateTime.Now < limit && !_process.HasExited) { }
                Assert.True(DateTime.Now < limit && !_process.HasExited, "the site did not start");
            }
        }

        public Uri BaseAddress { get; private set; }

        /// <summary>
        /// A client with its own cookies, so its own session and sign-in.
        /// </summary>
        public HttpClient NewClient()
        {
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = BaseAddress };
        }

        public static string Get(HttpClient client, string path)
        {
            return client.GetStringAsync(path).Result;
        }

        /// <summary>
        /// Posts a page back with the hidden fields of its last output and the given fields.
        /// </summary>
        public static string PostBack(HttpClient client, string path, string page, params string[] fields)
        {
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value))).ToList();
            // fields alternate name and value, so its length must be even; they are added after
            // the hidden fields.
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return client.PostAsync(path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            // kill sends the default termination signal; the fixture then waits up to thirty
            // seconds before cleaning up.
            Process.Start("kill", _process.Id.ToString()).WaitForExit();
            _process.WaitForExit(30000);
            Database.Execute("delete from melreza.extension where Name in ('Demo', 'Sleepy')");
            Database.Execute("delete from melreza.webstoreUser where Login = @p0", FrenchLogin);
            Directory.Delete(_webRoot, true);
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void Copy(string from, string to)
        {
            if (File.Exists(from))
            {
                File.Copy(from, to, true);
                return;
            }
            // A directory is created if needed and merged file by file, overwriting existing
            // files, then subdirectories recurse.
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (string directory in Directory.GetDirectories(from))
                Copy(directory, Path.Combine(to, Path.GetFileName(directory)));
        }
    }

    /// <summary>
    /// PageTests and SiteTests both join this collection, so xUnit creates one Site for them and
    /// disposes it after the last test.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site> { }
}
