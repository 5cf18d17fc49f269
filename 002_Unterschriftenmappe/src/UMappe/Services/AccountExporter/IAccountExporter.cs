namespace UMappe.Services.AccountExporter
{
    public interface IAccountExporter
    {
        /// <summary>Exports the accounts, encrypted with the transport password, as JSON segments.</summary>
        string[] ExportAllAccountsToJSONSegments(string authPassword, string signPassword, string cryptPassword);
    }
}
