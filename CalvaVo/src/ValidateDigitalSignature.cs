using System;
using System.Security.Cryptography.X509Certificates;

namespace CalvaVo
{
    // Whether a signed file's signer certificate chains up to a trusted root.
    internal static class ValidateDigitalSignature
    {
        internal static bool IsTrusted(string filePath)
        {
            try
            {
                using (X509Certificate2 certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath)))
                using (X509Chain chain = new X509Chain())
                {
                    // Revocation is not checked, so a revoked signer still builds a chain.
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                    // An unsigned or unreadable file throws before this line and gives false.
                    return chain.Build(certificate);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
