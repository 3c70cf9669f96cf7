/*
 * End-to-end tests of the MVC site over HTTP and in headless Chromium. MvcSite copies the site's
 * source folder to a temporary directory, leaving out obj and any .sqlite file, and starts the
 * site from that copy, so tests can change data without touching the source tree. MvcSiteFixture
 * shares one copy per test class and deletes it afterwards. MvcRestartTests starts two sites in
 * turn on one copy to check that Crud changes persist. Post and PostJson send a body and parse the
 * JSON answer, and Tasks indexes a returned task list by Id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

namespace Sites.Tests
{
    /// <summary>The MVC site started from a copy of its folder, so its database is its own.</summary>
    public class MvcSite : Site
    {
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        public MvcSite(string dir) : base(dir) { Dir = dir; }
        public string Dir { get; }

        public static string CopySite()
        {
            string src = Path.Combine(Root, "002_SyncfusionMvcApplication1", "src");
            string dst = Path.Combine(Path.GetTempPath(), "mvc-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                // rel is the path below src: for example, src/Views/Home/Index.cshtml gives
                // Views/Home/Index.cshtml, and the +1 drops the separator.
                string rel = file.Substring(src.Length + 1);
                // Build output and any database file in the source tree are left out of the copy.
                if (rel.StartsWith("obj") || rel.EndsWith(".sqlite")) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dst, rel)));
                File.Copy(file, Path.Combine(dst, rel));
            }
            return dst;
        }

        public string Post(string path, string body, string contentType = "application/json")
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = contentType;
                // Url ends with a slash, so path is given without a leading one, for example
                // "Kanban/GetData".
                return client.UploadString(Url + path, body);
            }
        }

        public object PostJson(string path, string body, string contentType = "application/json")
        {
            // DeserializeObject gives a Dictionary<string, object> for a JSON object and an object
            // array for a JSON list, so callers cast the result to the shape they expect.
            return Json.DeserializeObject(Post(path, body, contentType));
        }

        /// <summary>The tasks of a GetData or Crud answer, by id.</summary>
        public static Dictionary<int, Dictionary<string, object>> Tasks(object list)
        {
            // Each task needs a unique integer Id, or the cast or ToDictionary throws;
            // JavaScriptSerializer reads whole numbers as int.
            return ((IEnumerable)list).Cast<Dictionary<string, object>>().ToDictionary(t => (int)t["Id"]);
        }
    }

    public class MvcSiteFixture : MvcSite, IDisposable
    {
        public MvcSiteFixture() : base(CopySite()) { }

        /// <summary>
        /// The new keyword hides Site.Dispose. Because this class re-implements IDisposable,
        /// xUnit's disposal runs this method, which stops the site first and then removes its
        /// folder.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// All tests here share one site copy and only read from it.
    /// </summary>
    public class MvcPageTests : IClassFixture<MvcSiteFixture>
    {
        readonly MvcSite site;
        public MvcPageTests(MvcSiteFixture site) { this.site = site; }

        [Fact]
        public void KanbanPageDrawsTheTasksInTheirStatusColumns()
        {
            string dom = Browser.DumpDom(site.Url + "Kanban/KanbanFeatures");
            // Cuts the markup from the Open column up to the InProgress column, so the assertions
            // match only cards placed under Open.
            string open = Regex.Match(dom, "id=\"column-Open\".*?id=\"column-InProgress\"", RegexOptions.Singleline).Value;
            Assert.Contains("Plan the review meeting with the warehouse.", open);
            Assert.Contains("Lena Vogt", open);
        }

        [Fact]
        public void GetDataAnswersTheTasksWithTheirCount()
        {
            var data = (Dictionary<string, object>)site.PostJson("Kanban/GetData", "{}");
            // The count arrives as a boxed int, so it compares equal to 8.
            Assert.Equal(8, data["count"]);
            Assert.Equal("Sign-in page checks", MvcSite.Tasks(data["result"])[6]["Summary"]);
        }

        [Fact]
        public void GetDataPagesBySkipAndTake()
        {
            var data = (Dictionary<string, object>)site.PostJson("Kanban/GetData", "{\"skip\":2,\"take\":3}");
            Assert.Equal(8, data["count"]);
            // Skipping 2 and taking 3 of the eight tasks gives ids 3, 4 and 5, while count still
            // reports all eight.
            Assert.Equal(new[] { 3, 4, 5 }, MvcSite.Tasks(data["result"]).Keys);
        }

        [Fact]
        public void GetDataWithASelectListAnswersTheBareList()
        {
            // A form-encoded post with a select list gets a bare array back rather than a
            // result-and-count object; here that array holds the first two tasks.
            var list = site.PostJson("Kanban/GetData", "take=2&select=Id&select=Summary", "application/x-www-form-urlencoded");
            Assert.Equal(new[] { 1, 2 }, MvcSite.Tasks(list).Keys);
        }

        [Fact]
        public void ListBoxPageShowsBothLists()
        {
            string html = new WebClient().DownloadString(site.Url + "ListBox/ListBoxFeatures");
            // Both lists together have 25 options. One list has text-only options, and the other
            // has value-and-text pairs.
            Assert.Equal(25, Regex.Matches(html, "<option").Count);
            Assert.Contains("<option>PHP</option>", html);
            Assert.Contains("<option value=\"10\">10 FoxPro</option>", html);
        }

        [Fact]
        public void DeleteQualifikationAnswersIdAndMessage()
        {
            string json = site.Post("ListBox/DeleteQualifikation", "id=7", "application/x-www-form-urlencoded");
            Assert.Equal("{\"id\":\"7\",\"msg\":\"Something wrong!\"}", json);
        }

        [Fact]
        public void DeleteQualifikationRefusesGet()
        {
            // The test expects a GET to be answered with 404, which WebClient raises as a
            // WebException carrying the response.
            var e = Assert.Throws<WebException>(() => new WebClient().DownloadString(site.Url + "ListBox/DeleteQualifikation?id=7"));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)e.Response).StatusCode);
        }

        [Fact]
        public void ChartPageDrawsABarPerOrdersViewRow()
        {
            string html = new WebClient().DownloadString(site.Url + "Chart/Chart");
            // The test expects one SVG rect for each of six OrdersView rows, each titled with its
            // order id, country and freight.
            Assert.Equal(6, Regex.Matches(html, "<rect ").Count);
            Assert.Contains("<title>10250 Brazil: 65.83</title>", html);
        }
    }

    /// <summary>
    /// Both tests share one copy but touch different tasks (1, then 3 and a new one), so their
    /// order does not change the outcome.
    /// </summary>
    public class MvcCrudTests : IClassFixture<MvcSiteFixture>
    {
        readonly MvcSite site;
        public MvcCrudTests(MvcSiteFixture site) { this.site = site; }

        [Fact]
        public void CrudChangesATaskWhenOnlyChangedIsPosted()
        {
            // Only changed is posted, and the answer is the full task list after the change.
            var tasks = MvcSite.Tasks(site.PostJson("Kanban/Crud", "{\"changed\":[{\"Id\":1,\"Status\":\"Testing\",\"Summary\":\"Analyzed\"}]}"));
            Assert.Equal("Testing", tasks[1]["Status"]);
            Assert.Equal("Analyzed", tasks[1]["Summary"]);
        }

        [Fact]
        public void CrudAddsAndDeletesWhenChangedIsNull()
        {
            // The test expects an explicit null for changed to be skipped, while added and deleted
            // are still applied.
            var tasks = MvcSite.Tasks(site.PostJson("Kanban/Crud",
                "{\"added\":[{\"Status\":\"Open\",\"Summary\":\"New task\"}],\"deleted\":[{\"Id\":3}],\"changed\":null}"));
            Assert.False(tasks.ContainsKey(3));
            // The new task is expected to get id 9, one past the eight seeded tasks.
            Assert.Equal("New task", tasks[9]["Summary"]);
        }
    }

    public class MvcRestartTests
    {
        [Fact]
        public void CrudChangesSurviveARestart()
        {
            // This test uses its own copy rather than a fixture, because the site is stopped and
            // restarted on the same folder.
            string dir = MvcSite.CopySite();
            try
            {
                // Disposing stops the first site, so the second process can see the changes only
                // if they were persisted in the copy.
                using (var site = new MvcSite(dir))
                    site.Post("Kanban/Crud", "{\"changed\":[{\"Id\":2,\"Status\":\"Done\",\"Summary\":\"Performance improved\"}]," +
                        "\"added\":[{\"Status\":\"Open\",\"Summary\":\"Write the manual\",\"Assignee\":\"Anne\"}],\"deleted\":[{\"Id\":6}]}");
                using (var site = new MvcSite(dir))
                {
                    var tasks = MvcSite.Tasks(((Dictionary<string, object>)site.PostJson("Kanban/GetData", "{}"))["result"]);
                    Assert.Equal("Performance improved", tasks[2]["Summary"]);
                    Assert.Equal("Done", tasks[2]["Status"]);
                    Assert.Equal("Write the manual", tasks[9]["Summary"]);
                    Assert.False(tasks.ContainsKey(6));
                }
            }
            finally
            {
                // The copy is removed even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
