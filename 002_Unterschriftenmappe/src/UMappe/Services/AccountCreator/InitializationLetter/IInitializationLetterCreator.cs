using UMappe.Entities;

namespace UMappe.Services.AccountCreator.InitializationLetter
{
    /// <summary>
    /// Creates the initialisation letters (INI/HIA) of an account as PDF.
    /// </summary>
    public interface IInitializationLetterCreator
    {
        void CreateINILetter(AccountEntity account);
        void CreateHIALetter(AccountEntity account);
    }
}
