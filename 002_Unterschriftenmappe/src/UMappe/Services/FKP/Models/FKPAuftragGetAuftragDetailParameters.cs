/*
 * Parameters that address one segment of one order.
 */
namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetAuftragDetailParameters : FKPServiceRequestParametersBase
    {
        #region Properties
        public string AuftragId { get; set; }

        public string SegmentId { get; set; }
        #endregion Properties


        public override void Validate()
        {
            // The base checks run first, so a base validation error is reported before either id
            // is checked.
            base.Validate();

            // If both ids are blank, only the AuftragId error is thrown because the check stops at
            // the first failure.
            if (string.IsNullOrWhiteSpace(AuftragId))
            {
                throw new FKPException(FKPExceptionCodes.VALIDATION_AUFTRAGID_IS_REQUIRED);
            }

            if (string.IsNullOrWhiteSpace(SegmentId))
            {
                throw new FKPException(FKPExceptionCodes.VALIDATION_SEGMENTID_IS_REQUIRED);
            }
        }
    }
}
