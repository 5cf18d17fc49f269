using System.Collections.Generic;
using UMappe.Entities;
using UMappe.Services.Provider;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.Provider
{
    /// <summary>
    /// The bank code list shipped with the app (embedded UMappe.bankenStore.csv) names the bank of an account.
    /// </summary>
    public class BankNameProviderTests
    {
        [Fact]
        public void TheBankOfAnAccountIsNamedFromItsBankCode()
        {
            var provider = new BankNameProvider();
            provider.LoadCsvIntoMemory();

            Assert.Equal("Sparkasse KölnBonn", provider.GetBankNameForAccount(new AccountEntity { BankCodes = new List<string> { "37050198" } }));
            Assert.Equal("Commerzbank", provider.GetBankNameForAccount(new AccountEntity { BankCodes = new List<string> { "99999999", "50040000" } }));
            Assert.Equal(string.Empty, provider.GetBankNameForAccount(new AccountEntity { BankCodes = new List<string> { "99999999" } }));
        }
    }
}
