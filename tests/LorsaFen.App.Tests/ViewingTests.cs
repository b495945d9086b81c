using Xunit;

namespace LorsaFen.App.Tests
{
    public class ViewingTests
    {
        [Fact]
        public void HomepageShowsSeededPageInsideMasterPage()
        {
            var site = new Site();
            var html = site.Get("/");

            Assert.Contains("<h1>Welcome to LorsaFen</h1>", html);
            Assert.Contains("<p>About our research.</p>", html);
            Assert.Contains("<p>News and events.</p>", html);
            Assert.Contains("FIND A RESEARCHER", html);
            Assert.Contains("id=\"top-navigation\"", html);
            Assert.Contains("<div id=\"footer\">LorsaFen</div>", html);
            Assert.Contains("href=\"/Public/Css/Custom.asmx\"", html);
            Assert.Contains("<h1>Welcome to LorsaFen</h1>", site.Get("/Default.aspx"));
        }
    }
}
