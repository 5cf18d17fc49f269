using System;
using UMappe.Configuration;
using UMappe.Droid.Configuration;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.Configuration
{
    /// <summary>UMAPPE_SERVER_URL replaces only the host of each server address; without it the app's own addresses stay.</summary>
    public class ServerUrlTests
    {
        [Fact]
        public void TheSettingReplacesTheHostAndWithoutItTheAppsAddressesStay()
        {
            string previous = Environment.GetEnvironmentVariable("UMAPPE_SERVER_URL");
            var config = new ConfigManager(new AppInfos(), null);
            try
            {
                Environment.SetEnvironmentVariable("UMAPPE_SERVER_URL", null);
                Assert.Equal("https://killswitch.signing-app.example", config.KillswitchBaseUrl);
                Assert.Equal("https://initialization.signing-app.example/", config.FKPUrlAbfragenBaseUrl);

                Environment.SetEnvironmentVariable("UMAPPE_SERVER_URL", "http://servers.test:8080/");
                Assert.Equal("http://servers.test:8080/", config.KillswitchBaseUrl);
                Assert.Equal("http://servers.test:8080/", config.FKPUrlAbfragenBaseUrl);
            }
            finally
            {
                Environment.SetEnvironmentVariable("UMAPPE_SERVER_URL", previous);
            }
        }
    }
}
