using System;
using System.IO;
using System.Security.Cryptography;

namespace CalvaVo
{
    internal static class Crypto
    {
        /// <summary>
        /// Returns the file's SHA-256 as lowercase hex, or an empty string when the path has no
        /// extension, the file does not exist, or any step throws.
        /// </summary>
        internal static string GetSHA256(string processPath)
        {
            try
            {
                // Every pair of backslashes is removed, along with trailing spaces, before the
                // extension and existence checks run.
                if (processPath.Contains("\\\\"))
                {
                    processPath = processPath.Replace("\\\\", "").TrimEnd(new char[] { ' ' });
                }
                if (CurrentData.FilePathHasInvalidChars(processPath))
                {
                    processPath = CurrentData.RemoveInvalidPathCharacters(processPath);
                }
                if (Path.HasExtension(processPath) && File.Exists(processPath))
                {
                    using (FileStream fileStream = File.OpenRead(processPath))
                    {
                        using (SHA256 sha = SHA256.Create())
                        {
                            // BitConverter gives dash-separated pairs such as "AB-CD", so dropping
                            // dashes and lowercasing yields 64 hex characters.
                            return string.Concat(BitConverter.ToString((sha.ComputeHash(new BufferedStream(fileStream))))
                                .Replace("-", string.Empty)
                                .ToLower() ?? string.Empty);
                        }
                    }
                }
                return string.Empty;
            }
            catch (Exception)
            {
            }
            // Reached only after a swallowed exception.
            return string.Empty;
        }
    }
}
