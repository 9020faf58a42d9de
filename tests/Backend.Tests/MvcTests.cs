/*
 * Runs end-to-end tests against the example MVC site. The fixture starts the FastCGI server and
 * nginx once for the class, waits until the login page answers with a redirect, and shares one
 * HttpClient that keeps cookies. Each test logs in again through its constructor, so a test that
 * logged out leaves no effect on the next. Tests read pages, take encrypted ids from the Items
 * page, post forms and check the site's log page for the entries its hooks wrote. Redirects are
 * not followed, so Location headers can be checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Braradex.Mvc.Security;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Serves examples/MvcSite as its serve.sh does (fastcgi-mono-server4 behind nginx on
    /// 127.0.0.1:8080) for the tests, and logs in.
    /// </summary>
    public class MvcSiteFixture : IDisposable
    {
        /// <summary>
        /// Kept so that Dispose can build the same nginx -c path for the stop command.
        /// </summary>
        private readonly string site;
        /// <summary>
        /// Kept so that Dispose can kill the server; nginx is stopped with its own -s stop command
        /// instead.
        /// </summary>
        private readonly Process fastcgi;
        public readonly HttpClient Client;

        public MvcSiteFixture()
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries to the folder that holds Backend.slnx; past the
            // filesystem root GetDirectoryName gives null and Path.Combine then throws.
            while (!File.Exists(Path.Combine(root, "Backend.slnx")))
                root = Path.GetDirectoryName(root);
            site = Path.Combine(root, "examples", "MvcSite");
            var start = new ProcessStartInfo("fastcgi-mono-server4", "/applications=/:" + site + " /socket=tcp:127.0.0.1:9000") { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono match file paths regardless of letter case and accept
            // backslashes as separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            fastcgi = Process.Start(start);
            Process.Start(new ProcessStartInfo("nginx", "-c " + Path.Combine(site, "nginx.conf")) { UseShellExecute = false });
            // The cookie container keeps the login across requests, and with automatic redirects
            // off the tests see the 302 answer and its Location.
            Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
            // Polls up to 240 times at 500 ms, about two minutes; if the site never gets ready,
            // the constructor still returns and the tests then fail on their requests.
            for (int i = 0; i < 240 && !Ready(); i++)
                Thread.Sleep(500);
        }

        private bool Ready()
        {
            // Connection errors while the processes start up count as not ready, and polling
            // continues.
            try { return Client.GetAsync("Login").Result.StatusCode == HttpStatusCode.Redirect; }
            catch (Exception) { return false; }
        }

        public void Dispose()
        {
            // WaitForExit lets the nginx stop command finish before the FastCGI process is killed.
            Process.Start(new ProcessStartInfo("nginx", "-c " + Path.Combine(site, "nginx.conf") + " -s stop") { UseShellExecute = false }).WaitForExit();
            fastcgi.Kill();
        }
    }

    public class MvcTests : IClassFixture<MvcSiteFixture>
    {
        private readonly HttpClient client;

        public MvcTests(MvcSiteFixture site)
        {
            client = site.Client;
            // xUnit builds a new instance for each test, so every test begins logged in, even
            // after another test has logged out.
            Get("Login?user=ana");
        }

        /// <summary>
        /// Blocks on the async calls through Result and returns the body whatever the status code
        /// is.
        /// </summary>
        private string Get(string url) { return client.GetAsync(url).Result.Content.ReadAsStringAsync().Result; }

        private HttpResponseMessage Post(string url, string form)
        {
            return client.PostAsync(url, new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
        }

        private string PostText(string url, string form = "") { return Post(url, form).Content.ReadAsStringAsync().Result; }

        /// <summary>
        /// The encrypted id of a product's Edit (DataForm) or Delete link on the Items page.
        /// Encrypted in the site: System.Web's encoder, once used in this process, hides the
        /// test configuration's sections from ConfigurationManager under Mono.
        /// </summary>
        private string Ide(string action, string name)
        {
            var items = Get("Products/Items");
            // Cutting the page at the product's name cell makes the first matching link after it
            // belong to that row; if the name is missing, IndexOf gives -1 and Substring throws.
            var row = items.Substring(items.IndexOf("<td>" + name + "</td>"));
            // The captured id runs up to the closing quote of the href; the result is an empty
            // string when no link matches.
            return Regex.Match(row, "/Products/" + action + "\\?ide=([^\"]+)").Groups[1].Value;
        }

        [Fact]
        public void EncryptedIdsAndParamsRoundTrip()
        {
            var ide = Ide("DataForm", "Notebook");
            // The encrypted id must appear in the link with no percent-escaping.
            Assert.DoesNotContain("%", ide);
            Assert.Contains("value=\"Notebook\"", Get("Products/DataForm?ide=" + ide));
            // Product 20's encrypted id has a zero just before an escaped character.
            Post("Products/DataForm", "Id=20&Nombre=Twenty&Precio=2");
            Post("Products/Delete", "flag=yes&ide=" + Ide("Delete", "Twenty"));
            Assert.DoesNotContain("Twenty", Get("Products/Items"));

            var param = DicParams.BuildParam(new Dictionary<string, string> { { "id", "7" }, { "mode", "edit" } });
            // Once '+' is turned back into a space, TranslateParam returns the same pairs that
            // BuildParam was given.
            Assert.Equal(new Dictionary<string, string> { { "id", "7" }, { "mode", "edit" } }, DicParams.TranslateParam(param.Replace('+', ' ')));
        }

        [Fact]
        public void SessionContextKeepsTheLoginUntilItIsClosed()
        {
            // Who answers with the user name followed by exactly one token without spaces.
            Assert.Matches("^ana \\S+$", Get("Products/Who"));
            Assert.Contains("session of ana", Get("Products/Log"));

            // After logout, protected pages redirect to /Login until Login is requested again.
            Assert.Equal("closed", Get("Login/Logout"));
            var items = client.GetAsync("Products/Items").Result;
            Assert.Equal(HttpStatusCode.Redirect, items.StatusCode);
            Assert.Equal("/Login", items.Headers.Location.OriginalString);

            Assert.Equal("/Products", client.GetAsync("Login").Result.Headers.Location.OriginalString);
            Assert.Contains("Notebook", Get("Products/Items"));
        }

        [Fact]
        public void ActionExecutorLogsAuthorizedActionsAndRedirectsTheOthers()
        {
            Assert.Contains("price 1,5", Get("Products/Details/1"));
            // The log entry for Details holds the action's arguments, with the key id paired with
            // the value 1.
            Assert.Matches("ProductsController\\.Details <.*<Key>id</Key>.*>1</Value>", Get("Products/Log"));

            var secret = client.GetAsync("Products/Secret").Result;
            Assert.Equal(HttpStatusCode.Redirect, secret.StatusCode);
            Assert.Equal("/Login", secret.Headers.Location.OriginalString);
            // After the refused Secret action even Who, which worked before, redirects, so the
            // refusal also ended the login.
            Assert.Equal(HttpStatusCode.Redirect, client.GetAsync("Products/Who").Result.StatusCode);
        }

        [Fact]
        public void BaseControllerShowsEditsAndDeletesByEncryptedId()
        {
            Assert.Contains("<h1>Products</h1>", Get("Products"));
            Assert.Contains("Notebook", Get("Products/Items"));
            Assert.Contains("<h1>Notebook</h1>", Get("Products/Details/2"));
            // The empty form carries Id 0, which the DataForm post treats as a new product.
            Assert.Contains("name=\"Id\" type=\"hidden\" value=\"0\"", Get("Products/DataForm"));

            var saved = Post("Products/DataForm", "Id=0&Nombre=Stapler&Precio=7");
            Assert.Equal("/Products", saved.Headers.Location.OriginalString);

            // Binding errors are shown in the HTML page, with the quotes encoded as &#39;.
            Assert.Contains("The value &#39;abc&#39; is not valid for Precio.", PostText("Products/DataForm", "Id=0&Nombre=X&Precio=abc"));

            var ide = Ide("Delete", "Stapler");
            Assert.Contains("Delete Stapler?", Get("Products/Delete?ide=" + ide));
            Assert.Equal(HttpStatusCode.Redirect, Post("Products/Delete", "flag=yes&ide=" + ide).StatusCode);
            Assert.DoesNotContain("Stapler", Get("Products/Items"));
            Assert.Contains("product deleted", Get("Products/Log"));
        }

        [Fact]
        public void BaseControllerShowsTheErrorOfATamperedIdAndDeletesNothing()
        {
            var ide = Ide("Delete", "Pen");
            // Changing only the first character keeps the id's length and alphabet, but the site
            // can no longer use it.
            var tampered = (ide[0] == 'A' ? "B" : "A") + ide.Substring(1);

            var page = Post("Products/Delete", "flag=yes&ide=" + tampered);
            // The tampered id brings back the page with a validation summary rather than an error
            // status, and Pen stays listed.
            Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            Assert.Contains("<div class=\"validation-summary-errors\">", page.Content.ReadAsStringAsync().Result);
            Assert.Contains("<td>Pen</td>", Get("Products/Items"));
        }

        [Fact]
        public void BaseControllerAnswersTheJTableJson()
        {
            Assert.Contains("\"Nombre\":\"Pen\"", PostText("Products/JSONList"));
            // jtStartIndex and jtPageSize are jTable's paging fields; skipping one row puts Id 2
            // first.
            Assert.Contains("\"Records\":[{\"Id\":2,", PostText("Products/JSONPagedList", "jtStartIndex=1&jtPageSize=1"));
            Assert.Contains("\"Records\":[{\"Id\":3,\"Nombre\":\"Pencil\"", PostText("Products/JSONPagedListByFilter", "filter=Penc&jtStartIndex=0&jtPageSize=5"));

            // 0%2C75 posts "0,75", a price written with a decimal comma.
            var created = PostText("Products/JSONCreate", "Nombre=Eraser&Precio=0%2C75");
            // The new row's id is taken from the Record object in the create answer.
            var id = Regex.Match(created, "\"Record\":{\"Id\":(\\d+)").Groups[1].Value;
            Assert.Contains("\"Result\":\"OK\"", PostText("Products/JSONUpdate", "Id=" + id + "&Nombre=Soft+eraser&Precio=1"));
            Assert.Contains("\"Nombre\":\"Soft eraser\"", PostText("Products/JSONList"));
            Assert.Contains("\"Result\":\"OK\"", PostText("Products/JSONDelete", "Id=" + id));
            Assert.DoesNotContain("eraser", PostText("Products/JSONList"));
            Assert.Contains("\"Result\":\"ERROR\",\"Message\":\"The value \\u0027abc\\u0027 is not valid for Precio.\"", PostText("Products/JSONCreate", "Nombre=X&Precio=abc"));

            // The drop-down options start with "Ninguno" at value 0, before the products, whose
            // texts begin with a space.
            Assert.StartsWith("{\"Result\":\"OK\",\"Options\":[{\"DisplayText\":\"Ninguno\",\"Value\":\"0\"},{\"DisplayText\":\" Pen\",\"Value\":\"1\"}", PostText("Products/JSONGetElementsForDropDownList"));
            Assert.Equal("[{\"Text\":\" Pencil\",\"Value\":\"3\"}]", Get("Products/SearchByFilter?query=Penc"));
        }

        [Fact]
        public void GridControllerPagesRowsAndRunsItsHooks()
        {
            Assert.Contains("by Id", Get("Grid?itemsPerPage=2"));
            var rows = client.GetAsync("Grid/GridData?start=1&itemsPerPage=1").Result;
            // The total row count header must equal the number of products in the JSON list,
            // counted by their "Id" keys.
            Assert.Equal(rows.Headers.GetValues("X-Total-Row-Count"), new[] { Regex.Matches(PostText("Products/JSONList"), "\"Id\"").Count.ToString() });
            Assert.Contains("<td>2</td><td>Notebook</td>", rows.Content.ReadAsStringAsync().Result);
            // Ordering by Nombre descending puts Pencil first on a one-row page.
            Assert.Contains("<td>3</td><td>Pencil</td>", Get("Grid/GridData?itemsPerPage=1&orderBy=Nombre&desc=true"));
            Assert.Contains("<td>3</td><td>Pencil</td>", Get("Grid/RowData/3"));

            Assert.Contains("name=\"Nombre\"", Get("Grid/Create"));
            var created = PostText("Grid/Create", "Nombre=Ruler&Precio=2");
            // The created row's id is taken from the row HTML that the create post returns.
            var id = Regex.Match(created, "<td>(\\d+)</td><td>Ruler</td>").Groups[1].Value;
            Assert.Contains("grid row created", Get("Products/Log"));
            Assert.Contains("value=\"Ruler\"", Get("Grid/Edit/" + id));
            Assert.Contains("<td>Long ruler</td>", PostText("Grid/Edit/" + id, "Id=" + id + "&Nombre=Long+ruler&Precio=3"));
            Post("Grid/Delete/" + id, "");
            Assert.DoesNotContain("ruler", Get("Products/Items"));
            // The edit and delete hooks write their log entries in that order, one per line.
            Assert.Contains("grid row edited\ngrid row deleted", Get("Products/Log"));
        }

        [Fact]
        public void ReportHelpersWriteTheRenderedReportToTheResponse()
        {
            var pdf = client.GetAsync("Reports/Pdf").Result;
            Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
            // PDF writes text as strings in parentheses, here followed by the ' show-text
            // operator, so the title can be found in the raw body.
            Assert.Contains("(Products report) '", pdf.Content.ReadAsStringAsync().Result);
            Assert.Equal("application/vnd.ms-excel", client.GetAsync("Reports/Excel").Result.Content.Headers.ContentType.MediaType);
            Assert.Equal("<html><body><p>Products report</p><p>Prices in euros</p></body></html>", Get("Reports/Html"));
            // Localized renders the same report with its texts in Spanish.
            Assert.Equal("<html><body><p>Informe de productos</p><p>Precios en euros</p></body></html>", Get("Reports/Localized"));
            Assert.Equal("application/vnd.ms-excel", client.GetAsync("Reports/Products?format=EXCEL").Result.Content.Headers.ContentType.MediaType);
        }
    }
}
