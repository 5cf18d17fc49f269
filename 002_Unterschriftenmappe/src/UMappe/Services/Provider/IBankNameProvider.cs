using UMappe.Entities;

namespace UMappe.Services.Provider
{
    /// <summary>
    /// Names and locations of the banks, from the bank code list shipped with the app.
    /// </summary>
    public interface IBankNameProvider
    {
        string GetBankNameForAccount(AccountEntity account);
        void LoadCsvIntoMemory();
    }
}
