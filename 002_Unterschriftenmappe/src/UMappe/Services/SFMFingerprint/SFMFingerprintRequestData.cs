using System.Collections.Generic;

namespace UMappe.Services.SFMFingerprint
{
    /// <summary>Body of the fingerprint request.</summary>
    public class SFMFingerprintRequestData
    {
        public int hash;
        public List<string> urls;
    }
}
