/*
 * Adds nothing to the base request parameters, so validation is entirely inherited.
 */
namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetArtParameters : FKPServiceRequestParametersBase
    {
    }
}
