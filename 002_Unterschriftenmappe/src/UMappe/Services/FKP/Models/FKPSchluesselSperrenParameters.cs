/*
 * Parameters for blocking keys; validation adds nothing to the shared base checks.
 */
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public class FKPSchluesselSperrenParameters : FKPServiceRequestParametersBase
    {
        public override void Validate()
        {
            base.Validate();
        }
    }
}
