namespace UMappe.Services.AccountImporter
{
    public static class ImportConstants
    {
        /// <summary>Version written into exported segments; the importer recognises an export by it.</summary>
        public const string SegmentVersion = Constants.Umap1_2;
    }
}
