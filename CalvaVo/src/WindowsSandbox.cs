/*
 * Launches either a copied executable or a web address inside Windows Sandbox. RunInWindowsSandbox
 * checks the installed flag, empties the host folder Documents\Sandbox, writes a .wsb
 * configuration through CreateWsb, and in file mode copies the executable there and strips its
 * alternate data streams before opening the .wsb through the shell. ExtractUrl pulls an http or
 * https address out of a browser command line. IsRecentDuplicate uses lock-guarded static state to
 * suppress repeat launches of the same address within five seconds.
 */
using System;
using System.IO;
using System.Security;
using System.Windows.Forms;

namespace CalvaVo
{
    internal class WindowsSandbox
    {
        /// <summary>
        /// _lastUrl and _lastRun hold the last address accepted by IsRecentDuplicate and are read
        /// and written only under _dedupLock.
        /// </summary>
        private static string _lastUrl = string.Empty;
        private static DateTime _lastRun = DateTime.MinValue;
        private static readonly object _dedupLock = new object();
        /// <summary>
        /// The Win32 failure value returned by FindFirstStreamW.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// RunInWindowsSandbox reads CurrentData.WindowsSandboxIsInstalled rather than calling this
        /// check.
        /// </summary>
        internal static bool isWindowsSandboxInstalled()
        {
            if (!File.Exists(Environment.SystemDirectory + "\\WindowsSandbox.exe"))
            {
                return false;
            }
            return true;
        }

        internal static void RunInWindowsSandbox(ProcessContainer VC, string URL)
        {
            FileInfo[] files = null;
            int i;
            // If the sandbox is not installed, the user is offered the documentation page and
            // nothing is launched.
            if (!CurrentData.WindowsSandboxIsInstalled)
            {
                if (MessageBox.Show(
                    CurrentData.RM.GetString("wsndWarningHead") + Environment.NewLine
                    + Environment.NewLine
                    + CurrentData.RM.GetString("wsndWarningBody"),
                    CurrentData.RM.GetString("wsndWarningTitle"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information
                    ) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(@"https://learn.microsoft.com/en-us/windows/security/application-security/application-isolation/windows-sandbox/windows-sandbox-overview");
                }



                return;
            }
            string wsandboxfolder = Environment.GetEnvironmentVariable("USERPROFILE") + @"\Documents\Sandbox\";
            // Top-level files from an earlier run are deleted, with read-only cleared first so
            // Delete can succeed. Files that still fail are skipped, and subfolders are kept
            // because GetFiles lists files only.
            if (Directory.Exists(wsandboxfolder))
            {
                files = new DirectoryInfo(wsandboxfolder).GetFiles();

                for (i = 0; i < files.Length; i++)
                {
                    FileInfo file = files[i];
                    try
                    {
                        FileInfo p = new FileInfo(file.FullName);
                        if (p.IsReadOnly) { p.IsReadOnly = false; }
                        file.Delete();
                    }
                    catch (Exception) { }
                }
            }
            Directory.CreateDirectory(wsandboxfolder);
            CreateWsb(VC, URL);
            // An empty URL means file mode: the executable is copied under its own name,
            // overwriting any earlier copy, and its streams are removed.
            if (string.IsNullOrEmpty(URL))
            {
                File.Copy(VC.newProcess.ProcessPath, wsandboxfolder + VC.newProcess.ProcessName, true);
                RemoveZone(wsandboxfolder + VC.newProcess.ProcessName);
            }
            try
            {
                // Starting the sandbox depends on the shell association for .wsb files; launch
                // errors are ignored.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = wsandboxfolder + @"VoodooShield.wsb" });
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns true when the same address, compared without case, was accepted less than five
        /// seconds ago. A duplicate does not refresh the timestamp: with calls at 0, 3 and 6
        /// seconds, the second returns true, and the third returns false and starts a new window.
        /// An empty address returns false and is not stored.
        /// </summary>
        internal static bool IsRecentDuplicate(string url)
        {
            try
            {
                if (string.IsNullOrEmpty(url)) { return false; }

                lock (_dedupLock)
                {
                    if (url.Equals(_lastUrl, StringComparison.OrdinalIgnoreCase) &&
                        (DateTime.UtcNow - _lastRun).TotalSeconds < 5)
                    {
                        return true;
                    }
                    _lastUrl = url;
                    _lastRun = DateTime.UtcNow;
                    return false;
                }
            }
            catch (Exception) { return false; }
        }

        internal static string ExtractUrl(string arguments)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(arguments)) { return string.Empty; }
                const string launchPrefix = "--app-launch-url";
                int idx = arguments.IndexOf(launchPrefix, StringComparison.OrdinalIgnoreCase);
                // With the launch prefix present, a url= query value is percent-decoded and
                // preferred. Otherwise the text after the prefix, minus leading slashes, must
                // itself be an absolute http or https address; a failure returns empty without
                // falling back to a plain http search.
                if (idx >= 0)
                {
                    string token = CleanUrl(arguments.Substring(idx));
                    int query = token.IndexOf('?');
                    if (query >= 0)
                    {
                        string[] pairs = token.Substring(query + 1).Split('&');
                        for (int i = 0; i < pairs.Length; i++)
                        {
                            string pair = pairs[i];
                            int eq = pair.IndexOf('=');
                            // eq > 0 skips pairs with no name, and a url pair that does not decode
                            // to http or https lets the loop go on to later pairs.
                            if (eq > 0 && pair.Substring(0, eq).Equals("url", StringComparison.OrdinalIgnoreCase))
                            {
                                string decoded = Uri.UnescapeDataString(pair.Substring(eq + 1));
                                if (IsHttpUrl(decoded)) { return decoded; }
                            }
                        }
                    }
                    string rest = token.Substring(launchPrefix.Length).TrimStart('/');
                    if (IsHttpUrl(rest)) { return rest; }
                    return string.Empty;
                }
                // Without the prefix, the first occurrence of http in any case starts the
                // candidate.
                int httpIdx = arguments.IndexOf("http", StringComparison.OrdinalIgnoreCase);
                if (httpIdx < 0) { return string.Empty; }
                string candidate = CleanUrl(arguments.Substring(httpIdx));
                if (IsHttpUrl(candidate)) { return candidate; }
                return string.Empty;
            }
            catch (Exception) { return string.Empty; }
        }

        private static string CleanUrl(string value)
        {
            // Cutting at the first space, tab or double quote drops trailing arguments and a
            // closing quote.
            int ws = value.IndexOfAny(new[] { ' ', '\t', '"' });
            if (ws >= 0) { value = value.Substring(0, ws); }
            return value.Trim();
        }

        private static bool IsHttpUrl(string value)
        {
            Uri uri;
            // Uri reports schemes in lowercase, so HTTP or HTTPS written in capitals still
            // matches.
            return Uri.TryCreate(value, UriKind.Absolute, out uri) &&
                   (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Rebuilds the .wsb file from scratch and returns false if any file step throws.
        /// Networking is enabled only in URL mode. The logon command runs the launcher from the
        /// mapped folder, with either the copied file or a browser path followed by the address.
        /// </summary>
        private static bool CreateWsb(ProcessContainer VC, string URL)
        {
            try
            {
                string wsbfile = Environment.GetEnvironmentVariable("USERPROFILE") + @"\Documents\Sandbox\VoodooShield.wsb";
                if (File.Exists(wsbfile)) { File.Delete(wsbfile); }
                if (!File.Exists(wsbfile)) { File.Create(wsbfile).Close(); }
                using (StreamWriter VoodooShieldWsb = File.AppendText(wsbfile))
                {
                    VoodooShieldWsb.WriteLine("<Configuration>");
                    VoodooShieldWsb.WriteLine("    <vGPU>Enable</vGPU>");
                    VoodooShieldWsb.WriteLine("    <Networking>" + (string.IsNullOrEmpty(URL) ? "Disable" : "Enable") + "</Networking>");
                    VoodooShieldWsb.WriteLine("    <MappedFolders>");
                    VoodooShieldWsb.WriteLine("        <MappedFolder>");
                    // SecurityElement.Escape replaces XML special characters, so a profile path,
                    // file name or address containing &, < or quotes keeps the configuration well
                    // formed.
                    VoodooShieldWsb.WriteLine("            <HostFolder>" + SecurityElement.Escape(Environment.GetEnvironmentVariable("USERPROFILE") + @"\Documents\Sandbox") + "</HostFolder>");
                    VoodooShieldWsb.WriteLine(@"            <SandboxFolder>c:\users\wdagutilityaccount\desktop\Sandbox</SandboxFolder>");
                    VoodooShieldWsb.WriteLine("            <ReadOnly>false</ReadOnly>");
                    VoodooShieldWsb.WriteLine("        </MappedFolder>");
                    VoodooShieldWsb.WriteLine("    </MappedFolders>");
                    VoodooShieldWsb.WriteLine("    <LogonCommand>");
                    if (string.IsNullOrEmpty(URL))
                    {
                        VoodooShieldWsb.WriteLine(
                            "    <Command>c:\\users\\wdagutilityaccount\\desktop\\Sandbox\\StartVoodooShield.exe "
                            + "c:\\users\\wdagutilityaccount\\desktop\\Sandbox\\"
                            + SecurityElement.Escape(VC.newProcess.ProcessName) + "</Command>"
                        );
                    }
                    else
                    {
                        VoodooShieldWsb.WriteLine(
                            "    <Command>c:\\users\\wdagutilityaccount\\desktop\\Sandbox\\StartVoodooShield.exe "
                            + "c:\\users\\wdagutilityaccount\\desktop\\Sandbox\\microsoft\\edge\\msedge.exe "
                            + SecurityElement.Escape(URL) + "</Command>"
                        );
                    }
                    VoodooShieldWsb.WriteLine("    </LogonCommand>");
                    VoodooShieldWsb.WriteLine("</Configuration>");
                }
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Deletes every stream except the unnamed main stream ::$DATA. Stream names come back as
        /// :name:$DATA, so appending one to the path addresses that alternate stream. An invalid
        /// handle ends the method at once.
        /// </summary>
        private static void RemoveZone(string file)
        {
            try
            {
                NativeMethods.WIN32_FIND_STREAM_DATA data;
                IntPtr first = NativeMethods.FindFirstStreamW(file, IntPtr.Zero, out data, 0);
                if (first == INVALID_HANDLE_VALUE) { return; }
                do
                {
                    if (data.StreamName != "::$DATA") { NativeMethods.DeleteFile(file + data.StreamName); }
                } while (NativeMethods.FindNextStreamW(first, out data));
                NativeMethods.FindClose(first);
            }
            catch (Exception) { }
        }
    }
}
