/*
 * Holds a raw command line and splits it on demand into the executable path and the remaining
 * argument text. Either property triggers Split, which uses one regex to take a quoted or unquoted
 * first token and caches both parts; the executable is normalized and lowercased through WinPath.
 */
using System;
using System.Text.RegularExpressions;

namespace CalvaVo
{
    internal class WinCmd
    {
        //Fields
        private WinPath _process;
        private string _arguments;
        private string _cmd;

        private WinCmd(string cmd)
        {
            _cmd = cmd;
        }

        internal WinPath Process
        { 
            get 
            {
                // A null command gives null for both parts; if splitting fails, an empty value is
                // returned and Split is retried on the next access.
                if (_cmd == null) { return null; }
                if (_process == null) { Split(); }
                if (_process == null)
                    return (WinPath)string.Empty;
                return _process;
            }
        }

        internal string Arguments
        {
            get
            {
                if (_cmd == null) { return null; }
                if (_arguments == null) { Split(); }
                if (_arguments == null)
                    return (WinPath)string.Empty;
                return _arguments;
            }
        }

        public static implicit operator string(WinCmd cmd) => cmd._cmd;
        public static explicit operator WinCmd(string cmd) => new WinCmd(cmd);


        private void Split()
        {
            try
            {
                // Group p is either the text inside double quotes or the shortest run of non-space
                // characters before whitespace or the end; group a is everything after it. For
                // "C:\Program Files\app.exe" -x, p is C:\Program Files\app.exe and a trims to -x.
                var m = Regex.Match(_cmd, @"(?:""(?<p>[^""]*?)""|(?<p>(?:\\""|[^\s])+?))(?=\s+|$)(?<a>.*)");
                if (!m.Success) { return; }
                if (m.Groups["p"].Success)
                {
                    _process = (WinPath)m.Groups["p"].Value.Trim('"').Trim();
                }
                if (m.Groups["a"].Success)
                {
                    _arguments = m.Groups["a"].Value.Trim();
                }
            }
            catch (Exception) { }
        }
        public override string ToString() => _cmd;
    }
}
