/*
 * Declares the single lookup that returns an IKEA record for a given blz value.
 */
using System.Threading.Tasks;
using UMappe.Services.IKEA.RestSharp;

namespace UMappe.Services.IKEA
{
    public interface IIKEAManager
    {
        Task<IKEA> FetchIKEAData(string blz);
    }
}
