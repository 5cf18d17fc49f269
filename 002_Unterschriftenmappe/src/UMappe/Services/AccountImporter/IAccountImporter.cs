using System.Threading.Tasks;

namespace UMappe.Services.AccountImporter
{
    /// <summary>
    /// Imports accounts from scanned segments or FKP import data.
    /// </summary>
    public interface IAccountImporter
    {
        ImportType CurrentImportType { get; }
        void Reset();
        SegmentAddingResult AddSegment(string segment);
        void SetFKPImportData(FKPImportData data);
        void SetSigningPassword(string password);
        void SetAuthenticationPassword(string password);
        void SetImportPassword(string password);
        AccountImporterResult Save();
        AccountImporterResult Validate();
        Task<AccountImporterResult> StoreFKP();
    }
}
