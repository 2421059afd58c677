namespace CalvaVo
{
    // Catalog signatures are checked by CalvaVo's service, which offers the check.
    internal static class CatalogSignatureVerifier
    {
        internal static bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner)
        {
            return CSM.Get().HasValidCatalogSignature(filePath, requireMicrosoftSigner);
        }
    }
}
