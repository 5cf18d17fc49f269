/*
 * Parameters type whose validation only runs the base class checks and adds no fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UMappe.Services.FKP.Models {
    public class FKPPushKonfigurationEinliefernParameters : FKPServiceRequestParametersBase
{
        
        public override void Validate() {
            base.Validate();
        }
    }
}
