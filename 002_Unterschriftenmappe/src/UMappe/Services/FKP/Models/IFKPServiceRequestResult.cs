using System.IO;
using System.Threading.Tasks;

namespace UMappe.Services.FKP.Models
{
    /// <summary>Result of an FKP service request, filled from the server's answer.</summary>
    public interface IFKPServiceRequestResult
    {
        /// <summary>Reads the answer; false if it cannot be handled.</summary>
        Task<bool> HandleServiceResponseAsync(int statusCode, Stream stream);
    }
}
