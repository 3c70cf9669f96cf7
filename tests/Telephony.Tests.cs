/*
 * End-to-end tests of the Web Forms telephony site. ApiRows reads the phone-number records from
 * api/main1. PostGridEvent replays the grid script's postback: it loads default.aspx, copies its
 * hidden fields, replaces the grid's held rows, and sets __EVENTTARGET and __EVENTARGUMENT.
 * HeldRows reads back the rows that the answered page holds in the grid's hidden input. The tests
 * check edits, adds, deletes and Excel exports against those rows, as well as the contact page,
 * its cache header and the answer to an oversize post.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using ClosedXML.Excel;
using Xunit;

namespace Sites.Tests
{
    public class TelephonySiteFixture : Site
    {
        /// <summary>
        /// The relative path is passed as is to the start script, which runs with the repository
        /// root as its working directory.
        /// </summary>
        public TelephonySiteFixture() : base("001_SYNCTelephony/src") { }
    }

    public class TelephonyPageTests : IClassFixture<TelephonySiteFixture>
    {
        /// <summary>
        /// Lifts JavaScriptSerializer's default JSON length limit, so long row lists deserialize.
        /// </summary>
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        readonly Site site;
        public TelephonyPageTests(TelephonySiteFixture site) { this.site = site; }

        List<Dictionary<string, object>> ApiRows()
        {
            return Json.Deserialize<List<Dictionary<string, object>>>(new WebClient().DownloadString(site.Url + "api/main1"));
        }

        /// <summary>Posts the grid page back as its script does: the held rows and one grid event.</summary>
        byte[] PostGridEvent(WebClient client, List<Dictionary<string, object>> rows, string eventType, object args)
        {
            string page = client.DownloadString(site.Url + "default.aspx");
            var form = new NameValueCollection();
            // Copies every hidden input, including view state and the grid's held-rows field, as a
            // browser form post would.
            foreach (Match input in Regex.Matches(page, "<input type=\"hidden\"[^>]*>"))
                form[Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value] =
                    HttpUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            // The grid's hidden input is named by its UniqueID, which ends in mainGrid; Single
            // throws if no name or more than one name matches.
            string grid = form.AllKeys.Single(k => k.EndsWith("mainGrid"));
            form[grid] = Json.Serialize(rows);
            form["__EVENTTARGET"] = grid;
            // Builds the same JSON that the grid script hands to __doPostBack, for example
            // {"eventType":"edit","args":{"data":{...}}}, which RaisePostBackEvent splits into
            // event type and arguments.
            form["__EVENTARGUMENT"] = Json.Serialize(new { eventType, args });
            return client.UploadValues(site.Url + "default.aspx", form);
        }

        static List<Dictionary<string, object>> HeldRows(byte[] page)
        {
            string html = Encoding.UTF8.GetString(page);
            // The held input's id is the grid's ClientID plus _rows, and the grid writes the value
            // attribute after the id, so this regex finds it.
            string held = Regex.Match(html, "id=\"[^\"]*mainGrid_rows\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            return Json.Deserialize<List<Dictionary<string, object>>>(HttpUtility.HtmlDecode(held));
        }

        [Fact]
        public void PhoneNumberApiAnswersThe49Records()
        {
            var numbers = ApiRows().Select(r => (string)r["PHONENUMBER"]).ToList();
            Assert.Equal(49, numbers.Count);
            Assert.Equal("076120000", numbers.First());
            Assert.Equal("076120096", numbers.Last());
        }

        [Fact]
        public void GridPageShowsTheApiRowsInABrowser()
        {
            string dom = Browser.DumpDom(site.Url + "default.aspx");
            Assert.Contains("<th>USER_SOURCE_SYS_TITLE</th>", dom);
            Assert.Contains("<td>076120096</td>", dom);
        }

        /// <summary>
        /// Each case posts a copy of the second row with its number and PNR_TYP replaced. An edit
        /// keeps 49 rows, an add makes 50 and a delete leaves 48. An edit to 000000000 is expected
        /// to change nothing: no Hamburg row appears and the original number remains.
        /// </summary>
        [Theory]
        [InlineData("edit", "076120002", 49)]
        [InlineData("add", "076199999", 50)]
        [InlineData("delete", "076120002", 48)]
        [InlineData("edit", "000000000", 49)]
        public void GridEditIsCarriedOutOnTheHeldRows(string eventType, string number, int count)
        {
            var rows = ApiRows();
            var record = new Dictionary<string, object>(rows[1]) { ["PHONENUMBER"] = number, ["PNR_TYP"] = "Hamburg" };
            var held = HeldRows(PostGridEvent(new WebClient(), rows, eventType, new { data = record }));
            Assert.Equal(count, held.Count);
            Assert.Equal(eventType != "delete" && number != "000000000", held.Any(r => (string)r["PNR_TYP"] == "Hamburg"));
            Assert.Equal(eventType != "delete", held.Any(r => (string)r["PHONENUMBER"] == rows[1]["PHONENUMBER"] as string));
        }

        [Fact]
        public void ExcelExportSendsTheHeldRows()
        {
            var rows = ApiRows().Take(3).ToList();
            // The rows are nested under dataSource.dataSource.json, the same shape the grid script
            // builds for an export.
            var model = Json.Serialize(new { dataSource = new { dataSource = new { url = "api/main1", json = rows } } });
            var client = new WebClient();
            byte[] file = PostGridEvent(client, rows, "excelExport", new { model });
            Assert.Contains("Export.xlsx", client.ResponseHeaders["Content-Disposition"]);
            var sheet = new XLWorkbook(new MemoryStream(file)).Worksheet(1);
            Assert.Equal(14, sheet.LastColumnUsed().ColumnNumber());
            // A header row plus three data rows makes row 4 the last, and its first cell holds the
            // third record's phone number.
            Assert.Equal(4, sheet.LastRowUsed().RowNumber());
            Assert.Equal("076120004", sheet.Cell(4, 1).GetString());
        }

        [Fact]
        public void ExcelExportWithoutJsonAnswersAnError()
        {
            var model = Json.Serialize(new { dataSource = new { dataSource = new { url = "api/main1" } } });
            // Without json in the model, the site is expected to answer 500, which WebClient
            // raises as a WebException.
            var error = Assert.Throws<WebException>(() => PostGridEvent(new WebClient(), ApiRows(), "excelExport", new { model }));
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
        }

        [Fact]
        public void ContactPageRendersInsideTheMasterPage()
        {
            string page = new WebClient().DownloadString(site.Url + "Contact.aspx");
            Assert.Contains("<h2>Contact</h2>", page);
            Assert.Contains("SYNC Telephony", page);
        }

        [Fact]
        public void MasterPagesAreCachedForAnHour()
        {
            var client = new WebClient();
            client.DownloadString(site.Url + "Contact.aspx");
            Assert.Equal("public, max-age=3600", client.ResponseHeaders["Cache-Control"]);
        }

        [Fact]
        public void OverSizePostIsAnsweredAndANormalPostIsNot()
        {
            var client = new WebClient();
            client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            // A 5 MB body gets the short text answer, while a 1 KB body gets the normal page.
            string big = Encoding.UTF8.GetString(client.UploadData(site.Url + "Contact.aspx", new byte[5 * 1024 * 1024]));
            Assert.Equal("Too big a file, dude", big);
            string normal = Encoding.UTF8.GetString(client.UploadData(site.Url + "Contact.aspx", new byte[1024]));
            Assert.Contains("<h2>Contact</h2>", normal);
        }
    }
}
