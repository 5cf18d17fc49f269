/*
 * Parameters for listing orders awaiting signature, with a filter value that must not be blank.
 */
namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetZuUnterschreibenParameters : FKPServiceRequestParametersBase
    {
        public const string FILTER_VALUE_ALLE = "ALLE";
        public const string FILTER_VALUE_MARKIERT = "MARKIERT";

        #region Properties
        /// <summary>
        /// Defaults to ALLE, so validation passes unless a caller sets it blank; any non-blank
        /// string is accepted, not only the two constants.
        /// </summary>
        public string Filter { get; set; } = FILTER_VALUE_ALLE;
        #endregion Properties


        public override void Validate()
        {
            base.Validate();

            if (string.IsNullOrWhiteSpace(Filter))
            {
                throw new FKPException(FKPExceptionCodes.VALIDATION_FILTER_IS_REQUIRED);
            }
        }
    }
}
