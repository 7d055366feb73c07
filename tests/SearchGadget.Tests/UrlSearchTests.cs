/*
 * Checks the results URL that UrlSearch.Load builds from a config, a user, a module, the query
 * text and two flags. A true fifth argument leaves out the user and password, and the sixth sets
 * synonym. No files are touched, so no working folder is needed.
 */
using Search_Gadget;
using Xunit;

namespace SearchGadget.Tests
{
    public class UrlSearchTests
    {
        private static readonly Config Config = new Config { Url = "http://localhost" };

        private static Module NewModule(string matter, string matterKey)
        {
            // Tab, ResultsPage and SearchPage supply the tabs value, the path and the searchPage
            // value in the expected URLs.
            return new Module { Tab = "2", ResultsPage = "Results.aspx", SearchPage = "Search.aspx", Matter = matter, MatterKey = matterKey };
        }

        [Fact]
        public void Load_WithLogin_CarriesQueryUserPasswordAndModule()
        {
            string url = UrlSearch.Load(Config, new User("ana maria", "p&ss"), NewModule(null, null), "tax law", false, true);

            // Form encoding turns the space in "tax law" into + and the & in "p&ss" into %26, so
            // the password stays a single query value.
            Assert.Equal("http://localhost/Content/Results.aspx?queryText=tax+law&synonym=True&tabs=2&actualDoc=1&activeTab=0&orderBy=0"
                + "&showNavigationBar=True&user=ana+maria&passw=p%26ss&ubs=btnGadget&searchPage=Search.aspx", url);
        }

        [Fact]
        public void Load_ByIp_LeavesOutUserAndPassword()
        {
            string url = UrlSearch.Load(Config, new User("ana", "secret"), NewModule(null, null), "civil code", true, false);

            Assert.Equal("http://localhost/Content/Results.aspx?queryText=civil+code&synonym=False&tabs=2&actualDoc=1&activeTab=0&orderBy=0"
                + "&showNavigationBar=True&ubs=btnGadget&searchPage=Search.aspx", url);
        }

        [Fact]
        public void Load_AppendsMatterOnlyWhenModuleHasBoth()
        {
            var user = new User("ana", "secret");

            Assert.EndsWith("&searchPage=Search.aspx&matter=civil&matterKey=7", UrlSearch.Load(Config, user, NewModule("civil", "7"), "tax", true, false));
            // With MatterKey null, neither matter nor matterKey appears anywhere in the URL.
            Assert.DoesNotContain("matter", UrlSearch.Load(Config, user, NewModule("civil", null), "tax", true, false));
        }
    }
}
