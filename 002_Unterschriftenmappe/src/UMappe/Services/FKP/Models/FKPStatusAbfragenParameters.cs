/*
 * Parameters for a status query that need no fields; Validate never throws, and Empty is one
 * shared instance.
 */
using System.Diagnostics.CodeAnalysis;
using UMappe.Models;

namespace UMappe.Services.FKP.Models
{
    public class FKPStatusAbfragenParameters : IFKPServiceRequestParameters
    {
        public static readonly FKPStatusAbfragenParameters Empty = new FKPStatusAbfragenParameters();

        public void Validate()
        {
            return;
        }
    }
}
