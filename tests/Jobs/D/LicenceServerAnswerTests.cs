using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Unterschriftenmappe.Tests.Services;
using UMappe.Configuration;
using UMappe.Droid.Configuration;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Services.LMS;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.D
{
    /// <summary>
    /// How the app takes the licence server's answers (LMSManager, behind the licence page and every login): a refusal, valid keys,
    /// an expired product and the kill switch; a code counts only for a valid licence that is not privileged.
    /// </summary>
    public sealed class LicenceServerAnswerTests : IDisposable
    {
        private readonly HttpListener server = new HttpListener();
        private readonly ServiceTestEnvironment services = new ServiceTestEnvironment().LoggedIn();
        private readonly string previousUrl = Environment.GetEnvironmentVariable("UMAPPE_SERVER_URL");
        private readonly LMSManager lms;
        private string answer;

        public LicenceServerAnswerTests()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            server.Prefixes.Add(url);
            server.Start();
            _ = Task.Run(Answer);
            Environment.SetEnvironmentVariable("UMAPPE_SERVER_URL", url);
            lms = new LMSManager(new ConfigManager(new AppInfos(), services.SecureStorage), services.Accounts, services.SecureStorage, new SFServicesHttpClient());
            Settings.License = null;
            Settings.Killswitch = null;
        }

        private async Task Answer()
        {
            while (server.IsListening)
            {
                HttpListenerContext context = await server.GetContextAsync();
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
            }
        }

        private bool Send(string json, string code = "ABCDE-FGHIJ")
        {
            answer = json;
            return lms.ExecuteLMSRequest(code).GetAwaiter().GetResult();
        }

        [Fact]
        public void ARefusalLeavesAPrivilegedLicenceButKeepsABoughtSubscription()
        {
            Assert.False(Send("{\"state\":0,\"hotline\":{\"phone\":\"+49 30 1\"}}"));
            Assert.Equal((int)UMappe.Enums.LicenseTypes.Privileged, Settings.License.Type);
            Assert.Equal("+49 30 1", Settings.License.Phone);

            Settings.License = new License { Type = LicenseType.Premium };
            Assert.True(Send("{\"state\":0}"));
            Assert.Equal(LicenseType.Premium, Settings.License.Type);
        }

        [Fact]
        public void ValidKeysGiveABankOrAnInstituteLicence()
        {
            Assert.True(Send("{\"state\":4,\"licenseKey\":\"12345678\"}"));
            Assert.Equal(LicenseType.Bank, Settings.License.Type);
            Assert.True(Send("{\"state\":4,\"licenseKey\":\"UNLOCK-4711\"}"));
            Assert.Equal(LicenseType.Institute, Settings.License.Type);
            Assert.Equal("UNLOCK-4711", Settings.License.InstituteCode);
            Assert.True(Send("{\"state\":4,\"blz\":\"37040044\"}"));
            Assert.Equal(LicenseType.Bank, Settings.License.Type);
            Assert.Equal("37040044", Settings.BrandingBLZ);
        }

        [Fact]
        public void AnExpiredProductRefusesTheCodeAndTheKillSwitchIsKeptUntilTheNextAnswer()
        {
            Send("{\"state\":4,\"licenseKey\":\"12345678\"}");
            Assert.False(Send("{\"state\":7,\"killswitch\":{\"action\":1,\"expDuraton\":3,\"text\":\"Bitte aktualisieren\"}}"));
            Assert.True(Settings.License.Expired);
            Assert.Equal(1, Settings.Killswitch.Action);
            Assert.Equal("Bitte aktualisieren", Settings.Killswitch.Text);

            Assert.True(Send("{\"state\":4,\"licenseKey\":\"12345678\"}"));
            Assert.False(Settings.License.Expired);
            Assert.Null(Settings.Killswitch);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UMAPPE_SERVER_URL", previousUrl);
            server.Close();
            services.Dispose();
        }
    }
}
