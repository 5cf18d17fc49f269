using UMappe.Entities;
using UMappe.Services.AccountImporter;

namespace UMappe.Services.AccountMigrator
{
    /// <summary>
    /// Takes over the accounts of the old app.
    /// </summary>
    public interface IAccountMigrator
    {
        void AddMigrationData(MigrationData migrationData);
        void SetSigningPassword(string password);
        void SetAuthenticationPassword(string password);
        void SetTransportPassword(string password);
        AccountImporterResult Save();
        AccountImporterResult Validate();
    }
}
