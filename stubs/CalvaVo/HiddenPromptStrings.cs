// Stand-in for MicroPrompt's hidden strings (obfuscator leftovers Data and Other): their text is hidden and not decoded,
// so each gives the empty string.
namespace CalvaVo
{
    internal static class Data
    {
        internal static string _OI = string.Empty;
        internal static string _OH = string.Empty;
    }

    internal static class Other
    {
        internal static string _HD() => string.Empty;
        internal static string _FC() => string.Empty;
    }
}
