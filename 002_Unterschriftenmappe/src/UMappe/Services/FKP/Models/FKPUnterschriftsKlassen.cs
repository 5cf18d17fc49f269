namespace UMappe.Services.FKP.Models
{
    /// <summary>Signature classes of the FKP.</summary>
    public static class FKPUnterschriftsKlassen
    {
        /// <summary>First signature: the order id is not yet an EBICS order id.</summary>
        public const string Erst = "ERST";
    }
}
