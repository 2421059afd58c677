// Stand-in for the obfuscator's string decoders (fq.cqa, SQL.cqa, StringCipher.Decrypt, dq.bys,
// Localizations.StringDecoder.Decode, EncryptedStrings.Get, IndirectBytes.StringDecryptor).
// They decode nothing: each returns the text it is given, unchanged (empty where it is given none).
using System.Text;

namespace CalvaVo
{
    internal static class fq
    {
        internal static string cqa(string s, int n) => s ?? string.Empty;
    }

    internal partial class SQL
    {
        internal static string cqa(string s, int id, int n) => s ?? string.Empty;
    }

    internal static class StringCipher
    {
        internal static string Decrypt(string cipherText, string key) => cipherText ?? string.Empty;

        internal static string Decrypt(string cipherText, int key) => cipherText ?? string.Empty;
    }

    internal static class dq
    {
        internal static string bys(string s, int n) => s ?? string.Empty;
    }

    internal static class EncryptedStrings
    {
        internal static string Get(string s, int n) => s ?? string.Empty;
    }

    internal static partial class IndirectBytes
    {
        internal static string StringDecryptor(ref byte[] data) => data == null ? string.Empty : Encoding.UTF8.GetString(data);

        internal static string StringDecryptor(ref byte[] data, ref int length) => StringDecryptor(ref data);
    }
}

namespace CalvaVo.Localizations
{
    internal static class StringDecoder
    {
        internal static string Decode(string s, int n) => s ?? string.Empty;
    }
}
