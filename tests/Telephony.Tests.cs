using System.Net;
using Xunit;

namespace Sites.Tests
{
    public class TelephonySiteFixture : Site
    {
        public TelephonySiteFixture() : base("001_SYNCTelephony/src") { }
    }

    public class TelephonyPageTests : IClassFixture<TelephonySiteFixture>
    {
        readonly Site site;
        public TelephonyPageTests(TelephonySiteFixture site) { this.site = site; }

        [Fact]
        public void PhoneNumberApiAnswersTheRecords()
        {
            string json = new WebClient().DownloadString(site.Url + "api/main1");
            Assert.Contains("076120096", json);
        }
    }
}
