/*
 * Normalizes a Windows path string: strips surrounding quotes and the \\?\ and \??\ prefixes,
 * rewrites a UNC\ prefix as \\, and lowercases the result so paths compare without regard to case.
 * Only the UNC\ form marks the value as a network path; a string that already begins with \\ is
 * not flagged.
 */
using System;
using System.Text.RegularExpressions;

namespace CalvaVo
{
    internal class WinPath
    {
        //Fields
        private string _path;
        private bool _isNet;

        private WinPath(string p) { _path = p; }

        internal bool IsNetworkPath
        {
            get { return _isNet; }
            private set { _isNet = value; }
        }


        //Operators
        public static implicit operator string(WinPath p) => p._path;
        public static explicit operator WinPath(string p)
        {
            // A null input throws on Trim and comes back as null, so callers must handle a null
            // WinPath.
            try
            {
                bool localPath = true;
                p = p.Trim('"');
                // Both prefixes are four characters long, and the two checks run in sequence. For
                // example, \??\UNC\srv\share\a.exe becomes \\srv\share\a.exe with IsNetworkPath
                // true.
                if (p.StartsWith(@"\\?\"))
                {
                    p = p.Substring(@"\??\".Length);
                }
                if (p.StartsWith(@"\??\"))
                {
                    p = p.Substring(@"\??\".Length);
                }
                if (p.ToUpperInvariant().StartsWith(@"UNC\"))
                {
                    p = @"\\" + p.Substring(@"UNC\".Length);
                    localPath = false;
                }

                p = Regex.Replace(p, @"(?<=(.?\\)+)\.\.\.(?=\\)", @"...\", RegexOptions.IgnoreCase);
                return new WinPath(p.ToLowerInvariant()) { IsNetworkPath = !localPath };
            }
            catch (Exception) { return null; }
        }
        public override string ToString() => _path;
    }
}
