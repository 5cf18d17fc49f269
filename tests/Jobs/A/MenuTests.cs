using Unterschriftenmappe.Tests.Support;
using Xunit;

namespace Unterschriftenmappe.Tests.Jobs.A
{
    /// <summary>Each entry of the burger menu opens its page (the logout entry: the login page).</summary>
    [Collection(AppCollection.Name)]
    public class MenuTests : IClassFixture<ServersFixture>
    {
        [Fact]
        public void EachEntryOfTheBurgerMenuOpensItsPage()
        {
            using var phone = LoginJobsTests.LoggedIn();
            Assert.Contains("V1.0.0", phone.Tap("☰"));
            phone.Tap("☰");
            foreach (var (entry, page) in new[] { ("Aufträge", "(OrdersPage)"), ("Bankzugänge", "(BankAccountsPage)"),
                ("Kontakt & Informationen", "(ContactAndInformationPage)"), ("Einstellungen", "(SettingsPage)"), ("Abmelden", "(LoginPage)") })
            {
                LoginJobsTests.Menu(phone, entry);
                phone.WaitFor(page);
            }
        }
    }
}
