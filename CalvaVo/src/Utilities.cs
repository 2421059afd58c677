/*
 * Static helpers for a WinForms application. They read system facts from the registry, check
 * network and service state, locate files and the default browser, read Authenticode signatures,
 * extract icons and printable strings from binaries, and keep an exclusion list in HKLM. Most
 * methods catch exceptions and return a fallback value (empty string, false, zero, Guid.Empty or a
 * default icon), so callers see failures only as those values. GetDigitalSignatureResults parses
 * ProcessPublisher in the same six-field layout that GetDigitalSignature builds, and
 * IsValidQuadaTecInstaller reads the ProcessContainer fields it fills, so those steps run in that
 * order.
 */
using Microsoft.VisualBasic.Logging;
using Microsoft.Win32;
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Globalization;
using CalvaVo.Properties;
using Newtonsoft.Json.Linq;

namespace CalvaVo
{
    internal static partial class Utilities
    {
        /// <summary>
        /// Classifies the OS by substring matches on CurrentBuildNumber, tested in the order Win10,
        /// Win7, WinXP. A build that matches none of the listed numbers keeps the "Win10" default,
        /// so "19045" also yields "Win10", while "7601" yields "Win7".
        /// </summary>
        internal static string GetOSVersion()
        {
            string buildNumber;
            string OSVersion = "Win10";
            // Registry.GetValue returns the "" default when the value is missing, which matches no
            // branch and leaves "Win10".
            buildNumber = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", @"CurrentBuildNumber", "").ToString();
            if (buildNumber.Contains("22000") || buildNumber.Contains("14393") || buildNumber.Contains("10586"))
            {
                OSVersion = "Win10";
            }
            else if (buildNumber.Contains("7600") || buildNumber.Contains("7601"))
            {
                OSVersion = "Win7";
            }
            else if (buildNumber.Contains("2600") || buildNumber.Contains("3790"))
            {
                OSVersion = "WinXP";
            }
            return OSVersion;
        }

        /// <summary>
        /// Reads the first CPU's Identifier string. It returns 2 when the string contains "x86", 1
        /// for any other identifier or when the key or value is missing, and 0 only when reading
        /// the registry throws.
        /// </summary>
        internal static int GetSystemArchitecture()
        {
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0"))
                {
                    string val;
                    object value;
                    if (key != null)
                    {
                        value = key.GetValue("Identifier");
                    }
                    else
                    {
                        value = null;
                    }
                    if (value != null)
                    {
                        val = value.ToString();
                    }
                    else
                    {
                        val = null;
                    }
                    string str = val;
                    if (str != null && str.Contains("x86"))
                    {
                        return 2;
                    }
                    return 1;
                }
            }
            catch (Exception ex)
            {
            }
            return 0;
        }

        /// <summary>
        /// Returns the running assembly's first AssemblyInformationalVersion text exactly as
        /// written, or "1.0.0" when the attribute is absent.
        /// </summary>
        internal static string GetProductVersion()
        {
            string result;
            var customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
            if (customAttributes != null && customAttributes.Length != 0)
            {
                result = Convert.ToString(((AssemblyInformationalVersionAttribute)customAttributes[0]).InformationalVersion);
            }
            else
            {
                result = @"1.0.0";
            }
            return result;
        }

        /// <summary>
        /// Returns Guid.Empty when the key is missing, when the value is missing, empty or not a
        /// GUID, or when any exception occurs, so callers only need to test for Guid.Empty.
        /// </summary>
        internal static Guid GetMachineGUID()
        {
            try
            {
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography", false))
                {
                    if (regKey == null)
                    {
                        return Guid.Empty;
                    }
                    string machineGuidString = regKey.GetValue(@"MachineGUID") as string;
                    if (!string.IsNullOrEmpty(machineGuidString) && Guid.TryParse(machineGuidString, out Guid guid))
                    {
                        return guid;
                    }
                }
            }
            catch { }
            return Guid.Empty;
        }

        /// <summary>
        /// ProductType is "WinNT" on workstation editions, so any other non-null value counts as a
        /// server, and a missing key or value returns false. Exceptions from opening the key are
        /// not caught here.
        /// </summary>
        internal static bool IsWindowsServer()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\ProductOptions"))
            {
                string productType = key == null ? null : key.GetValue("ProductType") as string;
                return productType != null && !productType.Equals("WinNT", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Queries the time service with a one-second timeout and parses the response's Date header
        /// as a time of day in UTC. Any failure, including a timeout or a header that does not fit
        /// the format, falls back to DateTime.UtcNow.
        /// </summary>
        internal static DateTime GetNistTime()
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://nist.time.gov:13/");
                httpWebRequest.Timeout = 1000;
                return DateTime.ParseExact(httpWebRequest.GetResponse().Headers["Date"], "HH:mm:ss.ffffff", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal);
            }
            catch (Exception)
            {
            }
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Compares Form.Name, which is the control name and not the window caption, against every
        /// form in Application.OpenForms, ignoring case.
        /// </summary>
        internal static bool IsFormOpen(string formName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Name.Equals(formName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The connection flags written back by InternetGetConnectedState are discarded, and only
        /// its boolean result is used.
        /// </summary>
        private static bool HasInternet
        {
            get
            {
                int dwFlags = 0;
                return NativeMethods.InternetGetConnectedState(ref dwFlags, 0);
            }
        }

        /// <summary>
        /// Returns false at once when the local connected-state check fails. Otherwise it probes
        /// each host in order through the two-argument overload and returns true at the first one
        /// that answers, so false means neither host did.
        /// </summary>
        internal static bool CheckForInternetConnection(int Timeout)
        {
            if (!HasInternet)
            {
                return false;
            }

            string[] PingAddress = new string[] { "www.google.com", "www.cloudflare.com" };
            for (int i = 0; i < PingAddress.Length; i++)
            {
                if (CheckForInternetConnection(PingAddress[i], Timeout))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the default browser executable from the current user's UserChoice ProgIds, trying
        /// the http, https, web and chrome associations in that order. The first ProgId whose
        /// shell\open\command yields an existing file after environment expansion wins, and an
        /// empty string means none did or an exception occurred.
        /// </summary>
        internal static string GetSystemDefaultWebBrowser()
        {
            try
            {
                string[] associationKeys = new[]
                {
                    @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice",
                    @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice",
                    @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\web\UserChoice",
                    @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\chrome\UserChoice"
                };

                foreach (var associationKey in associationKeys)
                {
                    // GetValueSafe gives an empty string rather than null for missing keys, so the
                    // IsNullOrWhiteSpace test covers both cases.
                    string progId = GetValueSafe(Registry.CurrentUser, associationKey, "ProgId");

                    if (string.IsNullOrWhiteSpace(progId))
                        continue;

                    // A null value name reads the key's default value, which holds the launch
                    // command line.
                    string exePath = ExtractExePath(
                        GetValueSafe(Registry.ClassesRoot, progId + @"\shell\open\command", null));

                    if (string.IsNullOrWhiteSpace(exePath))
                        continue;

                    // Commands can contain variables such as %ProgramFiles%, so they must be
                    // expanded before File.Exists can find the file.
                    exePath = Environment.ExpandEnvironmentVariables(exePath);

                    if (System.IO.File.Exists(exePath))
                    {
                        return exePath;
                    }
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns string.Empty for a null root, a blank path or a missing key. A present key with
        /// a missing value passes null to Convert.ToString, which also yields an empty string.
        /// </summary>
        private static string GetValueSafe(Microsoft.Win32.RegistryKey rootKey, string subKeyPath, string valueName)
        {
            if (rootKey == null || string.IsNullOrWhiteSpace(subKeyPath))
            {
                return string.Empty;
            }

            using (var key = rootKey.OpenSubKey(subKeyPath, false))
            {
                return key == null ? string.Empty : Convert.ToString(key.GetValue(valueName));
            }
        }

        /// <summary>
        /// Pulls the executable path out of a command line. A command starting with a quote, such
        /// as "C:\Apps\b.exe" -- "%1", gives the text inside the first quote pair, C:\Apps\b.exe.
        /// An unquoted C:\Apps\b.exe %1 gives the text up to and including the first ".exe". A
        /// command with no ".exe" gives an empty string.
        /// </summary>
        private static string ExtractExePath(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                return string.Empty;
            }

            command = command.Trim();

            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                // An end index of 1 means an empty pair of quotes, which falls through to the
                // ".exe" search instead of returning an empty path.
                if (end > 1)
                {
                    return command.Substring(1, end - 1);
                }
            }

            int exeIndex = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (exeIndex >= 0)
            {
                return command.Substring(0, exeIndex + 4).Trim().Trim('"');
            }

            return string.Empty;
        }

        /// <summary>
        /// Lower-cases each running process name and checks it against CurrentData.WebAppsList,
        /// returning true for the first listed process that IsAnActiveProcessRunning accepts. Any
        /// exception, such as being denied access to another process's threads, makes the whole
        /// answer false.
        /// </summary>
        internal static bool WebAppIsRunning()
        {
            try
            {
                foreach (var p in Process.GetProcesses().ToList())
                {
                    string pName = p.ProcessName.ToLowerInvariant();
                    if (CurrentData.WebAppsList.Contains(pName) && IsAnActiveProcessRunning(p))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Examines every process that shares p's name, not just p, and returns true as soon as any
        /// thread is in a state other than a wait with reason Suspended. A process counts as
        /// inactive only when all its threads are suspended waits or it has no threads.
        /// </summary>
        internal static bool IsAnActiveProcessRunning(Process p)
        {
            foreach (var p1 in Process.GetProcessesByName(p.ProcessName))
            {
                if (p1.Threads.Count > 0)
                {
                    foreach (ProcessThread pt in p1.Threads)
                    {
                        // WaitReason throws when a thread is not waiting, so the ThreadState test
                        // comes first and short-circuits before WaitReason is read for such
                        // threads.
                        if ((pt.ThreadState != ThreadState.Wait) || (pt.WaitReason != ThreadWaitReason.Suspended))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the firewall service mpssvc. A missing service or any query error yields false,
        /// and transitional states such as StartPending also count as not running.
        /// </summary>
        internal static bool isWindowsDefenderFirewallServiceIsRunning()
        {
            try
            {
                using (ServiceController sc = new ServiceController("mpssvc"))
                {
                    if (sc.Status != ServiceControllerStatus.Running)
                        return false;
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Returns 0 for an empty input or the literal text "null", and the file length when
        /// FileInfo can read it. Otherwise, including when the file is missing and FileInfo throws,
        /// it returns CSM.Get().GetGUIFileSize for the same path.
        /// </summary>
        internal static long GetFileSize(string processPath)
        {
            try
            {
                if (string.IsNullOrEmpty(processPath) || processPath.Equals("null"))
                {
                    return 0;
                }
                return new FileInfo(processPath).Length;
            }
            catch
            {
                return CSM.Get().GetGUIFileSize(processPath);
            }
        }

        /// <summary>
        /// Builds a pipe-joined record thumbprint|subject|chain-valid|IsTrusted
        /// result|IsDigitalSignatureVoodooVerified result|issuer for an embedded-signed file.
        /// Non-signable types, unsigned files and any exception give an empty string. When
        /// checkCatSig is true, a valid catalog signature returns the marker "ValidCatImmuneEtw"
        /// instead of the record. GetDigitalSignatureResults reads the fields by position, so the
        /// two methods must stay in step.
        /// </summary>
        internal static string GetDigitalSignature(string processPath, bool checkCatSig = true)
        {
            string text = string.Empty;
            X509Certificate x509Certificate = null;
            X509Certificate2 x509Certificate2 = null;
            try
            {
                if (!CurrentData.IsSignableFileType(processPath))
                {
                    return string.Empty;
                }
                if (checkCatSig)
                {
                    if (CatalogSignatureVerifier.HasValidCatalogSignature(processPath, false))
                    {
                        // A catalog-signed file carries no embedded certificate, so this marker
                        // stands in for the whole record.
                        return "ValidCatImmuneEtw";
                    }
                }
                // CreateFromSignedFile reads only the embedded signer certificate and throws on
                // unsigned files, which the catch turns into an empty result.
                x509Certificate = X509Certificate.CreateFromSignedFile(processPath);
                if (x509Certificate == null || x509Certificate.Handle == IntPtr.Zero)
                {
                    return string.Empty;
                }
                x509Certificate2 = new X509Certificate2(x509Certificate);
                if (string.IsNullOrEmpty(x509Certificate2.Thumbprint))
                {
                    return string.Empty;
                }
                string thumbprint = string.Empty;
                string subject = string.Empty;
                string issuer = string.Empty;
                bool isValid = false;
                if (x509Certificate2.Thumbprint.Length > 0)
                {
                    thumbprint = x509Certificate2.Thumbprint;
                }
                if (x509Certificate2.SubjectName.Name.Length > 0)
                {
                    if (x509Certificate2.SubjectName.Name.Contains("CN="))
                    {
                        // Takes the text after the first "CN=", strips quotes, then cuts at the
                        // first comma, so "CN=Example Co, O=Example, C=US" becomes "Example Co".
                        // Because quotes are removed first, a quoted CN that contains a comma ends
                        // at that comma.
                        subject = x509Certificate2.SubjectName.Name.Substring(x509Certificate2.SubjectName.Name.IndexOf("CN=") + 3).Replace("\"", "");
                        // Appending "," guarantees that IndexOf finds a comma, so a subject
                        // without one is kept whole instead of throwing.
                        subject = subject.Substring(0, (subject + ",").IndexOf(",")).TrimEnd(new char[]
                        {
                    ','
                        }).Replace(",", "").Replace("\"", "").Trim();
                    }
                    else
                    {
                        subject = x509Certificate2.SubjectName.Name.Replace("\"", "").Replace("\"", "");
                    }
                }
                // The built chain starts with the leaf certificate, so the first element with a
                // different thumbprint is the issuing certificate. For a self-signed leaf no
                // element differs, and issuer stays empty. The result of Build itself is not used.
                X509Chain chain = new X509Chain();
                chain.Build(x509Certificate2);
                X509ChainElementEnumerator enumerator = chain.ChainElements.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    X509ChainElement x509ChainElement = enumerator.Current;
                    if (x509ChainElement.Certificate.Thumbprint != x509Certificate2.Thumbprint)
                    {
                        issuer = x509ChainElement.Certificate.SubjectName.Name;
                        if (issuer.Contains("CN="))
                        {
                            // The issuer is cut only at a quote, not at a comma, so later parts of
                            // its name such as O= and C= remain in the text.
                            issuer = issuer.Substring(issuer.IndexOf("CN=") + 3);
                            if (issuer.Contains("\""))
                            {
                                issuer = issuer.Substring(0, issuer.IndexOf("\""));
                            }
                            issuer = issuer.Replace("\"", "").Trim();
                        }
                        break;
                    }
                }
                // Verify runs its own chain validation under the basic policy, separate from the
                // Build call above, and its outcome becomes the third field.
                if (x509Certificate2.Verify())
                {
                    isValid = true;
                }
                if (!string.IsNullOrEmpty(thumbprint))
                {
                    text = string.Concat(thumbprint, "|", subject, "|",
                        isValid.ToString(), "|",
                        ValidateDigitalSignature.IsTrusted(processPath), "|",
                        SQL.IsDigitalSignatureVoodooVerified(subject).ToString(), "|",
                        issuer);
                }
            }
            catch (CryptographicException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // On every exit path, including the early returns, Reset releases the first
                // certificate object's handle and Dispose releases the copy.
                if (x509Certificate != null)
                {
                    x509Certificate.Reset();
                }
                if (x509Certificate2 != null)
                {
                    x509Certificate2.Dispose();
                }
            }
            return text;
        }

        /// <summary>
        /// Splits VC.newProcess.ProcessPublisher on '|' and copies each present field onto VC, so a
        /// shorter record fills only the leading fields. If converting field 2 or field 4 fails,
        /// parsing stops there, later fields stay unset, and the exception is swallowed. A
        /// "ValidCatImmuneEtw" publisher fills only SignerThumbprint, with that marker.
        /// </summary>
        internal static void GetDigitalSignatureResults(ProcessContainer VC)
        {
            try
            {
                if (VC == null)
                {
                    return;
                }
                if (VC.newProcess == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(VC.newProcess.ProcessPublisher))
                {
                    return;
                }
                string[] signatureFields = VC.newProcess.ProcessPublisher.Split(new char[]
                {
                    '|'
                });
                if (signatureFields.Length > 0)
                {
                    VC.SignerThumbprint = signatureFields[0];
                }
                if (signatureFields.Length > 1)
                {
                    VC.SignerName = signatureFields[1];
                }
                if (signatureFields.Length > 2)
                {
                    VC.DigitalSignatureValid = Convert.ToBoolean(signatureFields[2]);
                }
                if (signatureFields.Length > 3)
                {
                    VC.DigitalSignatureVerified = signatureFields[3];
                }
                if (signatureFields.Length > 4)
                {
                    VC.DigitalSignatureVoodooVerified = Convert.ToInt32(signatureFields[4]);
                }
                if (signatureFields.Length > 5)
                {
                    VC.IssuerName = signatureFields[5];
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Recovers an existing file path from text that may carry arguments. It first checks the
        /// prefix up to the last backslash, then the whole string, then trims one character per
        /// pass back toward that backslash. For example, "C:\Dir\app.exe -arg" returns
        /// "C:\Dir\app.exe" once " -arg" has been trimmed off. No match, or an exception such as a
        /// null input, returns an empty string.
        /// </summary>
        internal static string GetFilePath(string s)
        {
            int index;
            string filePath;
            try
            {
                string filepathstart = s.Substring(0, s.LastIndexOf(@"\") + 1);
                for (index = (s.Length - filepathstart.Length) + 1; index > 0; index--)
                {
                    if (File.Exists(filepathstart))
                    {
                        return filepathstart.Trim();
                    }
                    else
                    {
                        filepathstart = s.Substring(0, s.LastIndexOf(@"\") + index);
                    }
                }
                filePath = string.Empty;
            }
            catch
            {
                filePath = string.Empty;
            }
            return filePath;

        }

        /// <summary>
        /// Replaces every occurrence of the first matched \Device\HarddiskVolumeN prefix with the
        /// drive of the Windows folder, found by dropping the 8-character "\Windows" tail. With
        /// Windows in C:\Windows, "\Device\HarddiskVolume3\Tools\a.exe" becomes "C:\Tools\a.exe".
        /// The volume number does not pick the drive, and paths without the prefix are returned
        /// unchanged.
        /// </summary>
        internal static string GetDOSPath(string NTPath)
        {
            string WindowsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string DosDevice = WindowsDirectory.Substring(0, WindowsDirectory.Length - 8);
            Regex rx = new Regex(@"\\Device\\HarddiskVolume\d+", RegexOptions.IgnoreCase);
            var matched = rx.Match(NTPath);
            if (matched.Success)
            {
                return NTPath.Replace(matched.Value, DosDevice);
            }
            return NTPath;
        }

        /// <summary>
        /// Opens the folder of a shortcut file in Explorer without checking that it exists. For
        /// other files it opens Explorer with the file selected, but only when the file exists, so
        /// a missing non-shortcut path does nothing. If Explorer fails to start, the error is shown
        /// in a message box rather than thrown.
        /// </summary>
        internal static void OpenContainingFolder(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                    return;

                if (Path.GetExtension(filePath).Equals(".lnk", StringComparison.OrdinalIgnoreCase))
                {
                    string folderPath = Path.GetDirectoryName(filePath);
                    Process.Start("explorer.exe", folderPath);
                    return;
                }

                if (File.Exists(filePath))
                {
                    string fullPath = Path.GetFullPath(filePath);

                    // Start Explorer and select the file
                    Process.Start("explorer.exe", $"/select,\"{fullPath}\"");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error opening containing folder: {ex.Message}",
                    "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Extracts the icon directly from local files. For any other path, it copies the file into
        /// CurrentData.QuarantinePath under its own name, clears its attributes, extracts the icon
        /// from the copy, and always deletes the copy afterwards. Any failure along that copy path
        /// yields the bundled program icon, scaled to iconSize when its size differs.
        /// </summary>
        internal static Bitmap GetAppIcon(string processPath, int iconSize)
        {
            Bitmap bitmap;
            Bitmap original;
            if (IsLocalFileAndExists(processPath))
            {
                return GetIcon(processPath, iconSize);
            }
            string ProcessTempPath = Path.Combine(CurrentData.QuarantinePath, Path.GetFileName(processPath));
            try
            {
                if (!Directory.Exists(CurrentData.QuarantinePath))
                {
                    Directory.CreateDirectory(CurrentData.QuarantinePath);
                }

                // File.Copy without overwrite throws if a file with the same name is already
                // there, so the leftover is removed first.
                if (File.Exists(ProcessTempPath))
                {
                    File.Delete(ProcessTempPath);
                }

                File.Copy(processPath, ProcessTempPath);
                // Setting Normal clears read-only and similar flags so the deletes can remove the
                // copy.
                File.SetAttributes(ProcessTempPath, FileAttributes.Normal);
                bitmap = GetIcon(ProcessTempPath, iconSize);
            }
            catch (Exception)
            {
                original = Resources.programicon;
                if (original.Width != iconSize || original.Height != iconSize)
                {
                    bitmap = new Bitmap(original, new Size(iconSize, iconSize));
                }
                else
                {
                    bitmap = original;
                }
            }
            finally
            {
                if (File.Exists(ProcessTempPath))
                {
                    File.Delete(ProcessTempPath);
                }
            }
            return bitmap;
        }
        /// <summary>
        /// Returns null for a missing file. Otherwise it draws the file's associated icon into a
        /// new square bitmap of iconSize with bicubic scaling, so a 32x32 icon becomes 16x16 for
        /// iconSize 16. The caller owns the returned bitmap, and the intermediate bitmap is
        /// disposed here.
        /// </summary>
        internal static Bitmap GetIcon(string processPath, int iconSize)
        {
            Bitmap bitmap;
            if (!File.Exists(processPath))
            {
                return null;
            }
            using (var icon = Icon.ExtractAssociatedIcon(processPath))
            {
                Bitmap sourceBitmap = icon.ToBitmap();
                Bitmap resizedBitmap = new Bitmap(iconSize, iconSize);
                using (Graphics graphics = Graphics.FromImage(resizedBitmap))
                {
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(sourceBitmap,
                        new Rectangle(0, 0, iconSize, iconSize),
                        new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height),
                        GraphicsUnit.Pixel);
                }
                sourceBitmap.Dispose();
                bitmap = resizedBitmap;
            }
            return bitmap;
        }

        /// <summary>
        /// Returns true only for an existing file reached through a ready, non-network drive
        /// letter. UNC paths, blank input, paths without a root and mapped network drives give
        /// false, as does any exception from the path or drive calls.
        /// </summary>
        internal static bool IsLocalFileAndExists(string path)
        {
            bool result;
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }
            if (path.StartsWith(@"\\"))
            {
                return false;
            }
            try
            {
                string pathRoot = Path.GetPathRoot(path);
                if (string.IsNullOrEmpty(pathRoot))
                {
                    result = false;
                    return result;
                }
                // Only drive-letter roots get the drive checks; other rooted forms, such as a path
                // that starts with a single backslash, go straight to File.Exists.
                if (Path.IsPathRooted(path) && pathRoot.Length >= 2 && pathRoot[1] == ':')
                {
                    char c = char.ToUpperInvariant(pathRoot[0]);
                    if (c >= 'A' && c <= 'Z')
                    {
                        // If normalising the path moves it off the root it started with, the path
                        // is rejected before any drive lookup.
                        if (Path.GetFullPath(path).StartsWith(pathRoot))
                        {
                            DriveInfo driveInfo = new DriveInfo(pathRoot);
                            if (!driveInfo.IsReady)
                            {
                                result = false;
                                return result;
                            }
                            if (driveInfo.DriveType == DriveType.Network)
                            {
                                result = false;
                                return result;
                            }
                        }
                        else
                        {
                            result = false;
                            return result;
                        }
                    }
                }
                result = File.Exists(path);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string when CurrentData.InternetIsActive is false, the newer version
        /// text when the releases page shows a higher version, "NoUpdate" when it does not, and "0"
        /// on any failure. Each version is the first dotted number the regex finds: a current
        /// "v2.1.0" gives 2.1.0, and a page whose first match is "2.2.0" returns "2.2.0".
        /// </summary>
        internal static string CheckForUpdate()
        {
            string version;
            try
            {
                if (!CurrentData.InternetIsActive)
                {
                    return string.Empty;
                }
                string VersionNumber;
                string ThisVersionNumber;
                // The pattern requires at least one dot, so every match has two or more parts.
                // Version.Parse accepts at most four, so a longer match, or no match at all,
                // throws and gives "0".
                Regex re = new Regex(@"([0-9]+(\.[0-9]+)+)");
                ThisVersionNumber = CurrentData.CurrentVersionNumber;
                var findversion = WebRequest.Create(@"https://github.com/example-owner/example-repo/releases").GetResponse().GetResponseStream();
                var readversion = new StreamReader(findversion).ReadToEnd();
                findversion.Close();
                Version thisversion = Version.Parse(re.Match(ThisVersionNumber).Value);
                Version latestversion = Version.Parse(re.Match(readversion).Value);
                if (latestversion > thisversion)
                {
                    VersionNumber = latestversion.ToString();
                }
                else
                {
                    VersionNumber = @"NoUpdate";
                }
                version = VersionNumber;
            }
            catch (Exception ex)
            {
                version = @"0";
            }
            return version;
        }

        /// <summary>
        /// Rejects the file unless its version resource has the fixed company and product names and
        /// its bytes contain "Inno Setup". It is then valid when DigitalSignatureVerified is
        /// "Verified" and the upper-cased signer thumbprint equals CurrentData's new or old
        /// thumbprint. Failing that, the SQL lookup on company, product version, product name and
        /// process hash decides. VC must already hold GetDigitalSignatureResults output, and a null
        /// field reached here throws, which yields false.
        /// </summary>
        internal static bool IsValidQuadaTecInstaller(ProcessContainer VC)
        {
            bool isvalid = false;
            try
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(VC.newProcess.ProcessPath);
                string trimmedProcessCompanyName = fvi.CompanyName?.Trim();
                if (trimmedProcessCompanyName != "QuadaTec, LLC")
                {
                    isvalid = false;
                }
                else if (fvi.ProductName != null && fvi.ProductName.Trim().Equals(@"Voodoo Sniffer Anti-Virus") && IsInnoSetupExecutable(VC.newProcess.ProcessPath))
                {
                    // This text comes from field 3 of the signature record, the
                    // ValidateDigitalSignature.IsTrusted result.
                    if (VC.DigitalSignatureVerified.Equals(@"Verified"))
                    {
                        if (VC.SignerThumbprint.ToUpper().Equals(CurrentData.NewSigThumbprint) || VC.SignerThumbprint.ToUpper().Equals(CurrentData.OldSigThumbprint))
                        {
                            isvalid = true;
                        }
                    }
                    if (!isvalid && SQL.IsValidQuadaTecFile("QuadaTec, LLC", fvi.ProductVersion?.Trim() ?? string.Empty, @"Voodoo Sniffer Anti-Virus", VC.newProcess.ProcessHash))
                    {
                        isvalid = true;
                    }
                }
                else
                {
                    isvalid = false;
                }
            }
            catch (Exception ex)
            {
                isvalid = false;
            }
            return isvalid;
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it as ASCII before searching, so the cost
        /// grows with file size. An unreadable file gives false.
        /// </summary>
        internal static bool IsInnoSetupExecutable(string FilePath)
        {
            try
            {
                return Encoding.ASCII.GetString(File.ReadAllBytes(FilePath)).Contains("Inno Setup");
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Collects runs of printable ASCII bytes (32 to 126). Each run ends at the first other
        /// byte, and the run still open at the end of data is flushed after the loop. A run is kept
        /// only if IsLikelyHumanReadable accepts it and it is new to uniqueStrings, so sharing one
        /// set across both extractors also drops strings the other pass already found. For example,
        /// the bytes of "Hello World" followed by 0 add "Hello World".
        /// </summary>
        internal static void ExtractAsciiStrings(byte[] data, List<string> result, HashSet<string> uniqueStrings)
        {
            StringBuilder currentString = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] >= 32 && data[i] <= 126)
                {
                    currentString.Append((char)data[i]);
                }
                else if (currentString.Length > 0)
                {
                    string extractedString = currentString.ToString();
                    if (IsLikelyHumanReadable(extractedString) && uniqueStrings.Add(extractedString))
                    {
                        result.Add(extractedString);
                    }
                    currentString.Clear();
                }
            }

            if (currentString.Length > 0)
            {
                string extractedString = currentString.ToString();
                if (IsLikelyHumanReadable(extractedString) && uniqueStrings.Add(extractedString))
                {
                    result.Add(extractedString);
                }
            }
        }

        /// <summary>
        /// Reads data as two-byte chars from even offsets only, using BitConverter's byte order,
        /// which is little-endian on Windows. It keeps runs of chars in the printable ASCII range
        /// and ignores an odd trailing byte. Runs that start at odd offsets are not seen.
        /// Filtering, deduplication and the final flush work as in ExtractAsciiStrings.
        /// </summary>
        internal static void ExtractUnicodeStrings(byte[] data, List<string> result, HashSet<string> uniqueStrings)
        {
            if (data.Length < 2)
            {
                return;
            }

            StringBuilder currentString = new StringBuilder();

            for (int i = 0; i < data.Length - 1; i += 2)
            {
                char value = BitConverter.ToChar(data, i);
                if (value >= 32 && value <= 126)
                {
                    currentString.Append(value);
                }
                else if (currentString.Length > 0)
                {
                    string extractedString = currentString.ToString();
                    if (IsLikelyHumanReadable(extractedString) && uniqueStrings.Add(extractedString))
                    {
                        result.Add(extractedString);
                    }
                    currentString.Clear();
                }
            }

            if (currentString.Length > 0)
            {
                string extractedString = currentString.ToString();
                if (IsLikelyHumanReadable(extractedString) && uniqueStrings.Add(extractedString))
                {
                    result.Add(extractedString);
                }
            }
        }

        /// <summary>
        /// Accepts 6 to 50 characters made only of letters, digits, '_', '/', ':', '.' and spaces,
        /// with at least 70% letters and at least one vowel. "kernel32.dll" has 9 letters of 12, a
        /// ratio of 0.75, and passes. "C:/a_1" has 2 letters of 6 and fails. Any backslash or
        /// hyphen rejects a string outright.
        /// </summary>
        internal static bool IsLikelyHumanReadable(string s)
        {
            if (s.Length < 6)
            {
                return false;
            }

            if (s.Length > 50)
            {
                return false;
            }

            if (!IsValid(s))
            {
                return false;
            }

            if (GetLetterRatio(s) < 0.7)
            {
                return false;
            }

            if (!ContainsVowel(s))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// char.IsLetterOrDigit also accepts non-ASCII letters, though the extractors only pass in
        /// printable ASCII.
        /// </summary>
        private static bool IsValid(string s)
        {
            foreach (char c in s)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '/' && c != ':' && c != '.' && c != ' ')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// IsLikelyHumanReadable only calls this for strings of at least 6 characters, so the
        /// division never has a zero length.
        /// </summary>
        private static double GetLetterRatio(string s)
        {
            return (double)s.Count(char.IsLetter) / s.Length;
        }

        /// <summary>
        /// Only a, e, i, o and u count, so 'y' alone does not satisfy the check.
        /// </summary>
        private static bool ContainsVowel(string s)
        {
            string lowerStr = s.ToLower();
            foreach (char c in lowerStr)
            {
                switch (c)
                {
                    case 'a':
                    case 'e':
                    case 'i':
                    case 'o':
                    case 'u':
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the ExcludeList multi-string value. A missing value, a value that does not cast to
        /// string[], or any exception gives an empty array, never null.
        /// </summary>
        internal static string[] GetExcludedFiles()
        {
            string[] ExcludeList;
            try
            {
                string[] list = CSM.Get().ReadHKLMRegistryValue(@"SOFTWARE\QuadaTec", "ExcludeList", (int)RegistryValueKind.MultiString) as string[];
                if (list != null)
                {
                    ExcludeList = list;
                }
                else
                {
                    ExcludeList = Array.Empty<string>();
                }
            }
            catch (Exception ex)
            {
                ExcludeList = Array.Empty<string>();
            }
            return ExcludeList;
        }

        /// <summary>
        /// Adds a path to ExcludeList unless an existing entry resolves to the same full path
        /// ignoring case, in which case it returns true without writing. A new entry is stored as a
        /// lower-cased full path, existing entries are written back unchanged, and the result is
        /// that of the write call. An existing entry that GetFullPath rejects throws and makes the
        /// result false.
        /// </summary>
        internal static bool ExcludeFile(string filePath)
        {
            bool result;
            try
            {
                List<string> list = new List<string>();
                string[] array = CSM.Get().ReadHKLMRegistryValue(@"SOFTWARE\QuadaTec", "ExcludeList", (int)RegistryValueKind.MultiString) as string[];
                if (array != null)
                {
                    list.AddRange(array);
                }
                filePath = Path.GetFullPath(filePath).ToLower();
                if (!list.Any((string p) => Path.GetFullPath(p).ToLower() == filePath))
                {
                    list.Add(filePath);
                    result = CSM.Get().WriteHKLMRegistryValue(@"SOFTWARE\QuadaTec", "ExcludeList", list.ToArray(), (int)RegistryValueKind.MultiString);
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Opens the file for reading and closes it at once. This File.Open overload requests no
        /// sharing, so a file another process holds open gives false, just as a missing or
        /// access-denied file does.
        /// </summary>
        internal static bool DoesUserHaveReadPermissions(string filePath)
        {
            try
            {
                File.Open(filePath, FileMode.Open, FileAccess.Read).Dispose();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Divides AppliedDPI by the 96 DPI baseline: 144 gives 1.5 and 120 gives 1.25. A missing
        /// value uses the default of 96 and gives 1. A missing key makes GetValue return null, the
        /// int cast throws, and the result is 1.
        /// </summary>
        internal static double GetScreenScaleFactor()
        {
            double scaleFactor;
            try
            {
                scaleFactor = (int)Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics", "AppliedDPI", 96) / 96f;
            }
            catch
            {
                scaleFactor = 1;
            }
            return scaleFactor;
        }
    }
}
