using System;
using System.IO;
using PhoneScreen;
using UMappe.Helpers;
using UMappe.ViewModels.Security;
using UMappe.Views.Security;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.Phone
{
    /// <summary>
    /// The app started as example/ starts it (MainActivity: create, start, resume) on a phone of its own (its own data folder),
    /// seen and touched through the text screen.
    /// </summary>
    [Collection("App")]
    public class PhoneStartTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "umappe-phone-" + Guid.NewGuid().ToString("N"));
        private readonly string previousDataDir = Environment.GetEnvironmentVariable("PHONE_DATA_DIR");
        private readonly string previousDocuments = Environment.GetEnvironmentVariable("XDG_DOCUMENTS_DIR");

        public PhoneStartTests()
        {
            Environment.SetEnvironmentVariable("PHONE_DATA_DIR", folder);
        }

        [Fact]
        public void TheLoginPageComesUpAndWhatIsTypedReachesItsViewModel()
        {
            var screen = new Screen(TextReader.Null, new StringWriter()) { Activity = Example.Program.StartApp() };
            screen.Settle();

            Assert.Contains("(LoginPage)", screen.Render());
            var page = Assert.IsType<LoginPage>(Xamarin.Forms.Internals.Phone.VisiblePage);
            var viewModel = Assert.IsType<LoginPageViewModel>(page.BindingContext);
            Assert.Contains("button \"Anmelden\" (disabled)", screen.Render());

            // a new phone: the first app password, typed twice (the return key of the second field logs in)
            screen.Execute("type 1 Passwort-1!");
            Assert.Equal("Passwort-1!", viewModel.Key);
            screen.Execute("type 2 Passwort-1!");
            Assert.Equal("Passwort-1!", viewModel.KeyCopy);
            Assert.True(MainLoop.RunUntil(() => !(Xamarin.Forms.Internals.Phone.VisiblePage is LoginPage), TimeSpan.FromSeconds(30)));
            Assert.True(File.Exists(Path.Combine(folder, "UmappeDatabase.db3")));
            Assert.Null(screen.LastError);
        }

        public void Dispose()
        {
            foreach (PendingAlert alert in Alerts.Pending)
            {
                alert.Dismiss();
            }
            LogoutTimer.StopAutoLogoutTimer();
            Environment.SetEnvironmentVariable("PHONE_DATA_DIR", previousDataDir);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", previousDocuments);
        }
    }
}
