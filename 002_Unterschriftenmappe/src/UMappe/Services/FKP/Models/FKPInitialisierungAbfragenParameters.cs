namespace UMappe.Services.FKP.Models {
    /// <summary>
    /// Die Parameter zur Abfrage der Initialisierungsdaten.
    /// </summary>
    public class FKPInitialisierungAbfragenParameters : FKPServiceRequestParametersBase
{
    }
}
