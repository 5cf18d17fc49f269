#pragma warning disable CS8981 // the type name is the one the obfuscated callers use
namespace UMappe
{
    /// <summary>
    /// String table of the obfuscator for the import password page: text keys, a separator and property names.
    /// </summary>
    public sealed class j
    {
        private const int First = 2962;

        private static readonly string[] Values =
        {
            "AccountMigratorFurtherMoreInformation",        // 2962
            " ",                                            // 2963
            "AccountMigratorFurtherMoreInformationLink",    // 2964
            "AccountMigratorFurtherMoreInformationLineEnd", // 2965
            "AccountMigratorTransportPassword",             // 2966
            "AccountImporterImportPasswordPageHeader",      // 2967
            "AccountMigratorTransportPasswordText",         // 2968
            "AccountImporterImportPasswordPageHeaderText",  // 2969
            "AccountMigratorTransportPasswordPlaceholder",  // 2970
            "AccountImporterImportPasswordPagePlaceholder", // 2971
            "PageHeader",                                   // 2972
            "PageHeaderText",                               // 2973
            "Placeholder",                                  // 2974
            "FurtherMoreInformation",                       // 2975
            null,
            null,
            null,
            "AccountMigratorFurtherMoreInformationUrl"      // 2979
        };

        public string this[int index] => Values[index - First];
    }
}
