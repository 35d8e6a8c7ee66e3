using Xunit;

namespace EllaBex.Tests
{
    public class SignInTests
    {
        [Fact]
        public void AdminSignsInAndReachesDefault()
        {
            var browser = new Browser().SignIn("admin", "admin");
            Assert.EndsWith("/Default.aspx", browser.Url.AbsolutePath);
            Assert.Contains("Sign out", browser.Text);
        }
    }
}
