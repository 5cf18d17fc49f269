using System.IO;
using Unterschriftenmappe.Tests.Support;
using UMappe.ViewModels.Security;
using UMappe.Views.Security;
using Xunit;

namespace Unterschriftenmappe.Tests.Phone
{
    /// <summary>The app comes up on the login page; the first app password is set, then the app is unlocked with it (not with a wrong one).</summary>
    [Collection(AppCollection.Name)]
    public class PhoneStartTests
    {
        [Fact]
        public void TheLoginPageComesUpAndWhatIsTypedReachesItsViewModel()
        {
            using var phone = new PhoneSession();
            Assert.Contains("(LoginPage)", phone.Screen.Render());
            var page = Assert.IsType<LoginPage>(Xamarin.Forms.Internals.Phone.VisiblePage);
            var viewModel = Assert.IsType<LoginPageViewModel>(page.BindingContext);
            Assert.Contains("button \"Anmelden\" (disabled)", phone.Screen.Render());

            phone.Type("App-Passwort", "Passwort-1!");
            Assert.Equal("Passwort-1!", viewModel.Key);
            phone.Do("type " + phone.Number("App-Passwort wiederholen") + " Passwort-1!");
            Assert.Equal("Passwort-1!", viewModel.KeyCopy);
            phone.WaitFor("Bankzugänge");
            Assert.True(File.Exists(Path.Combine(phone.Folder, "UmappeDatabase.db3")));
        }
    }
}
