/*
 * Carries three values describing the outcome of adding a segment: a validity flag, a count of
 * segments imported, and a count of segments the import requires.
 */
namespace UMappe.Services.AccountImporter
{
    public class SegmentAddingResult
    {
        private bool _IsValid;
        private int _SegmentsImported;
        private int _SegmentsRequiredForImport;

        public bool IsValid
        {
            get => _IsValid;
            set => _IsValid = value;
        }

        public int SegmentsImported
        {
            get => _SegmentsImported;
            set => _SegmentsImported = value;
        }

        public int SegmentsRequiredForImport
        {
            get => _SegmentsRequiredForImport;
            set => _SegmentsRequiredForImport = value;
        }

        /// <summary>
        /// Sets all three values through the properties. The setters stay public, so the values can
        /// still change after construction.
        /// </summary>
        public SegmentAddingResult(bool isValid, int segmentsImported, int segmentsRequiredForImport)
        {
            IsValid = isValid;
            SegmentsImported = segmentsImported;
            SegmentsRequiredForImport = segmentsRequiredForImport;
        }
    }
}
