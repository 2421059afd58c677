using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Text;

namespace CalvaVo
{
    /// <summary>
    /// Shared in-memory data model and storage access used across the CalvaVo admin console, including whitelist, command-line
    /// history, and WDAC XML rule management logic.
    /// </summary>
 internal static partial class CurrentData
 {
            /// <summary>Collects the executable paths found in a command line, also within each piped or redirected segment.</summary>
            /// <param name="commandLine">The command-line string to scan.</param>
            /// <returns>The paths found, compared case-insensitively.</returns>
            private static HashSet<string> ExtractCommandLinePaths(string commandLine)
            {
                HashSet<string> paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                MatchCollection quotedMatches = quotedRiskyPathRegex.Matches(commandLine);
                for (int i = 0; i < Math.Min(quotedMatches.Count, 50); i++)
                {
                    if (!quotedMatches[i].Groups[1].Success)
                        continue;
                    string value = quotedMatches[i].Groups[1].Value;
                    if (!string.IsNullOrEmpty(value))
                        paths.Add(value);
                }

                MatchCollection unquotedMatches = unquotedRiskyPathRegex.Matches(commandLine);
                for (int i = 0; i < Math.Min(unquotedMatches.Count, 50); i++)
                {
                    if (!unquotedMatches[i].Groups[1].Success)
                        continue;
                    string value = unquotedMatches[i].Groups[1].Value;
                    if (!string.IsNullOrEmpty(value))
                        paths.Add(value);
                }

                if (!commandLine.Contains('|') && !commandLine.Contains('>') && !commandLine.Contains('<'))
                    return paths;

                string[] segments = commandLine.Split(new char[] { '|', '>', '<' }, StringSplitOptions.RemoveEmptyEntries);
                for (int s = 0; s < Math.Min(segments.Length, 10); s++)
                {
                    string segment = segments[s].Trim();

                    MatchCollection segmentQuoted = quotedRiskyPathRegex.Matches(segment);
                    for (int i = 0; i < Math.Min(segmentQuoted.Count, 20); i++)
                    {
                        if (!segmentQuoted[i].Groups[1].Success)
                            continue;
                        string value = segmentQuoted[i].Groups[1].Value;
                        if (!string.IsNullOrEmpty(value))
                            paths.Add(value);
                    }

                    MatchCollection segmentUnquoted = unquotedRiskyPathRegex.Matches(segment);
                    for (int i = 0; i < Math.Min(segmentUnquoted.Count, 20); i++)
                    {
                        if (!segmentUnquoted[i].Groups[1].Success)
                            continue;
                        string value = segmentUnquoted[i].Groups[1].Value;
                        if (!string.IsNullOrEmpty(value))
                            paths.Add(value);
                    }
                }

                return paths;
            }

            /// <summary>Extracts an executable file path from a raw command-line or shell command string, stripping quote marks and device-path prefixes.</summary>
            /// <param name="cmd">The command-line string to parse.</param>
            /// <returns>The first matched executable path, or an empty string if none is found.</returns>
            private static string ExtractProcessPath(string cmd)
            {
                if (string.IsNullOrWhiteSpace(cmd))
                    return string.Empty;

                cmd = cmd.Trim();

                char[] invalidPathChars = Path.GetInvalidPathChars();
                if (cmd.IndexOfAny(invalidPathChars) >= 0)
                {
                    // Take the token after the last invalid char as the best path candidate.
                    int lastBad = cmd.LastIndexOfAny(invalidPathChars);
                    if (lastBad >= 0 && lastBad < cmd.Length - 1)
                    {
                        string afterBad = StripDevicePrefix(cmd.Substring(lastBad + 1).Trim());
                        if (!string.IsNullOrEmpty(afterBad) && IsAbsolutePathWithExtension(afterBad))
                            return afterBad;
                    }
                    // No valid path remaining — nothing executable can be extracted safely.
                    return string.Empty;
                }

                string stripped = StripDevicePrefix(cmd);
                if (IsAbsolutePathWithExtension(stripped))
                    return stripped;

                return string.Empty;
            }

            /// <summary>Removes surrounding quotes and spaces and Windows device-path prefixes (<c>\\?\</c>, <c>\??\</c>) from a file path.</summary>
            /// <param name="s">The path to normalise.</param>
            /// <returns>The path with any known device prefix removed, or an empty string on failure.</returns>
            private static string StripDevicePrefix(string s)
            {
                if (string.IsNullOrWhiteSpace(s))
                    return string.Empty;
                try
                {
                    s = s.Trim('"', '\'', ' ');
                    if (s.StartsWith(@"\\?\", StringComparison.OrdinalIgnoreCase))
                        s = s.Substring(4);
                    else if (s.StartsWith(@"\??\", StringComparison.OrdinalIgnoreCase))
                        s = s.Substring(4);
                    return s;
                }
                catch
                {
                    return string.Empty;
                }
            }

            /// <summary>Determines whether the supplied string is a file path with an extension that looks like a local or device path.</summary>
            /// <param name="path">The candidate file path to evaluate.</param>
            /// <returns>True if the string looks like a local or device path with an extension; false otherwise.</returns>
            private static bool IsAbsolutePathWithExtension(string path)
            {
                if (string.IsNullOrWhiteSpace(path))
                    return false;
                try
                {
                    // Paths without an extension are never treated as executables.
                    if (string.IsNullOrEmpty(GetProcessExtensionName(path)))
                        return false;

                    // Must look like an absolute local path: X:\rest
                    bool looksAbsolute =
                        (path.Length >= 3 && char.IsLetter(path[0]) && path[1] == ':' && path[2] == '\\');

                    // Must look like an extended-length path prefix: \\?\rest
                    bool hasDevicePrefix =
                        path.StartsWith(@"\\?\") && path.Length > 3;

                    // Device namespace paths are accepted as well.
                    if (path.StartsWith(@"\\.\") ||
                        path.StartsWith(@"\??\"))
                        return true;

                    return looksAbsolute || hasDevicePrefix;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>Returns the dotted file extension portion of a file path, or an empty string if it cannot be determined.</summary>
            /// <param name="path">The file path whose extension should be returned.</param>
            /// <returns>The extension including the leading dot (e.g. <c>.exe</c>), or an empty string on failure.</returns>
            private static string GetProcessExtensionName(string path)
            {
                if (string.IsNullOrWhiteSpace(path))
                    return string.Empty;

                try
                {
                    path = StripDevicePrefix(path);

                    if (string.IsNullOrEmpty(path))
                        return string.Empty;

                    // Split by last backslash and resolve the filename portion
                    int lastBackslash = path.LastIndexOf('\\');
                    string filename = lastBackslash >= 0 ? path.Substring(lastBackslash + 1) : path;

                    if (string.IsNullOrWhiteSpace(filename))
                        return string.Empty;

                    return Path.GetExtension(filename) ?? string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }

            /// <summary>
            /// Determines whether a file path ends with a double extension pattern commonly used to disguise executable files, such as <c>.exe.txt</c> or <c>.scr.pdf</c>.
            /// </summary>
            /// <param name="filePath">The formatted file path to examine.</param>
            /// <returns>True if the path contains a suspicious double extension; false otherwise.</returns>
            internal static bool IsHiddenExtension(string filePath)
            {
                if (string.IsNullOrWhiteSpace(filePath))
                    return false;

                string fileName = Path.GetFileName(filePath);
                if (string.IsNullOrEmpty(fileName))
                    return false;

                // Strip Unicode override characters before checking.
                // Attackers use these (\u202e = right-to-left override) to visually hide the
                // real extension — e.g. "report\u202efdp.exe" renders as "reportexe.pdf".
                while (fileName.Contains('\u202e'))
                    fileName = fileName.Replace("\u202e", string.Empty);

                string[] parts = fileName.Split('.');
                if (parts.Length < 3)
                    return false;

                string lastExt = @"." + parts[parts.Length - 1];
                string penultimateExt = @"." + parts[parts.Length - 2];

                return executableExtensions.Contains(lastExt)
                    && penultimateExtensions.Contains(penultimateExt);
            }

            /// <summary>
            /// Checks whether a file extension string is in the known executable extension set.
            /// </summary>
            /// <param name="extension">The extension string to evaluate, including the leading dot.</param>
            /// <returns>True if the extension is in the known executable list; otherwise, false.</returns>
            private static bool IsExecutableExtension(string extension)
            {
                if (string.IsNullOrWhiteSpace(extension))
                    return false;
                return executableExtensions.Contains(extension);
            }

            /// <summary>
            /// Checks whether a value matches the set used when detecting the penultimate segment of a double extension.
            /// </summary>
            /// <param name="fileName">The value to evaluate.</param>
            /// <returns>True if the value is in the known list; otherwise, false.</returns>
            private static bool IsExecutableFileName(string fileName)
            {
                if (string.IsNullOrWhiteSpace(fileName))
                    return false;
                return penultimateExtensions.Contains(fileName);
            }

            /// <summary>
            /// Tests whether a file path contains character sequences that are forbidden on the Windows file-system, because such paths can cause unhandled exceptions when passed to System.IO APIs.
            /// </summary>
            /// <param name="processPath">The file path to inspect.</param>
            /// <returns>True if the path contains one or more invalid characters; false otherwise.</returns>
            internal static bool FilePathHasInvalidChars(string processPath)
            {
                if (string.IsNullOrEmpty(processPath))
                    return false;

                char[] invalidChars = Path.GetInvalidPathChars();
                return processPath.IndexOfAny(invalidChars) >= 0;
            }

            /// <summary>
            /// Removes invalid file-system characters and device-prefix notation (<c>\\?\</c>) from a file path and collapses doubled backslashes.
            /// </summary>
            /// <param name="processPath">The raw file path that may contain device-specific prefixes or invalid characters.</param>
            /// <returns>A clean, normalised file path suitable for logging and display.</returns>
            internal static string RemoveInvalidPathCharacters(string processPath)
            {
                if (string.IsNullOrEmpty(processPath)) return string.Empty;

                char[] invalidChars = Path.GetInvalidPathChars();

                // Step 1 — strip invalid characters.
                var sb = new StringBuilder();
                string current = processPath;
                for (int i = 0; i < current.Length; i++)
                {
                    char c = current[i];
                    if (!invalidChars.Contains(c))
                        sb.Append(c);
                }
                string result = sb.ToString();

                // Step 2 — device-prefix removal: the first four characters are dropped; a network share keeps its leading double backslash.
                if (result.StartsWith(@"\\?\UNC\"))
                    result = @"\\" + result.Substring(8);
                else if (result.StartsWith(@"\\?\"))
                    result = result.Substring(4);

                // Step 3 — replace any remaining double backslashes, past a network share's leading pair.
                if (result.Contains(@"\\"))
                    result = (result.StartsWith(@"\\") ? @"\" : "") + result.Replace(@"\\", @"\");

                return result;
            }

            /// <summary>
            /// Tests whether a file extension belongs to the subset of extensions that should be handled by the WDAC policy management pipeline.
            /// </summary>
            /// <param name="extension">The file extension to check, including the leading dot.</param>
            /// <returns>True if the extension is in the approved list for WDAC policies; false otherwise.</returns>
            internal static bool IsWDACFileType(string extension)
            {
                if (string.IsNullOrWhiteSpace(extension))
                    return false;
                return wdacFileExtensions.Contains(extension);
            }

            /// <summary>
            /// Determines whether the registration value is a product key rather than an e-mail address.
            /// </summary>
            /// <param name="Email">The registration value to examine.</param>
            /// <returns>True if the value has the shape of a product key; false otherwise.</returns>
            internal static bool UsingProductKey(string Email)
            {
                if (Email == null)
                    return false;

                if (Email.Length == 29 && Email.Contains(".") && !Email.Contains("@"))
                    return true;

                return false;
            }

        // ── IsParentProcessInCurrentWhiteList ────────────────────────────────────────
        /// <summary>
        /// Tests whether a parent process has already been trusted in the whitelist for a given process path and size.
        /// </summary>
        /// <param name="ProcessPath">The executable path of the process to check.</param>
        /// <param name="FileSize">The file size of the process executable in bytes.</param>
        /// <returns>The whitelist storage result, or 0 on failure.</returns>
        internal static int IsParentProcessInCurrentWhiteList(string ProcessPath, long FileSize)
        {
            try
            {
                return _whitelistStorage.IsParentProcessInCurrentWhiteList(ProcessPath, FileSize);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Inserts a new process entry into the whitelist storage. When the process already exists and was manually allowed, entries created by it as a parent are removed first.
        /// </summary>
        /// <param name="newProcess">A <see cref="ProcessItem"/> containing the process details to whitelist.</param>
        internal static void AddItemToWhiteList(ProcessItem newProcess)
        {
            string toUse;
            try
            {
                if (_whitelistStorage.DoesProcessExists(newProcess) == true)
                {
                    if (newProcess.UserManuallyAllowed == 1)
                    {
                        using (ProcessItem oldProcess = new ProcessItem(
                            DateTime.Now, newProcess.User, newProcess.Action, newProcess.FileType,
                            newProcess.ProcessID, newProcess.ProcessName, newProcess.ProcessPath,
                            newProcess.ProcessHash, newProcess.ProcessPublisher, (string)newProcess.CommandLine,
                            newProcess.FileSize, newProcess.ParentProcessID, newProcess.ParentProcessName,
                            newProcess.ParentProcessPath, newProcess.UserManuallyAllowed, newProcess.UserFalsePositive,
                            newProcess.ScanResult, newProcess.VoodooAiComposite, newProcess.WhitelistCloudResult,
                            newProcess.SiriusLLMResult, newProcess.FirewallStatus,
                            newProcess.ApplicationName, newProcess.WebApp, newProcess.UserWebApp,
                            newProcess.VulnerableApp, newProcess.UserVulnerableApp))
                        {
                            _whitelistStorage.RemoveProcessByParent(oldProcess);
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                if (IsParsableCommandLine(newProcess.ProcessName) || newProcess.ProcessPath.StartsWith(@"MULTIPLE"))
                {
                    return;
                }

                if (newProcess != null && newProcess.ProcessPath.Contains(":\\") && FilePathHasInvalidChars(newProcess.ProcessPath) == false)
                {
                    string appName = null;
                    toUse = newProcess.ProcessPath;
                    if (newProcess.FileType == 1 || toUse.EndsWith(".exe") || toUse.EndsWith(".com"))
                    {
                        if (!string.IsNullOrEmpty(newProcess.CommandLine.Process.ToString()) && IsExecutablePath(newProcess.CommandLine.Process.ToString()))
                            toUse = newProcess.CommandLine.Process.ToString();
                        else
                            toUse = newProcess.ParentProcessPath;
                    }
                    try
                    {
                        appName = CSM.Get().GetApplicationName(toUse);
                    }
                    catch (Exception ex)
                    {

                    }
                    using (ProcessItem dataToUpdate = new ProcessItem(DateTime.Now, newProcess.User, newProcess.Action, newProcess.FileType, newProcess.ProcessID,
                        newProcess.ProcessName, newProcess.ProcessPath, newProcess.ProcessHash, newProcess.ProcessPublisher, (string)newProcess.CommandLine, newProcess.FileSize,
                        newProcess.ParentProcessID, newProcess.ParentProcessName, newProcess.ParentProcessPath, newProcess.UserManuallyAllowed, newProcess.UserFalsePositive,
                        newProcess.ScanResult, newProcess.VoodooAiComposite, newProcess.WhitelistCloudResult, newProcess.SiriusLLMResult, newProcess.FirewallStatus,
                        appName, IsWebApp(newProcess.ProcessPath), newProcess.UserWebApp, IsVulnerableApp(newProcess.ProcessPath), newProcess.UserVulnerableApp))
                    {
                        _whitelistStorage.AddProcess(dataToUpdate);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

            /// <summary>
            /// Removes <see cref="AttackChainNodes"/> entries that haven't been touched within <see cref="AttackChainIdleWindow"/>, bounding the in-process attack-chain tree.
            /// </summary>
            internal static void PruneAttackChainNodes()
            {
                DateTime cutoff = DateTime.Now - AttackChainIdleWindow;
                foreach (KeyValuePair<string, ProcessNode> kvp in AttackChainNodes)
                {
                    if (kvp.Value.LastSeen < cutoff)
                    {
                        ProcessNode removed;
                        AttackChainNodes.TryRemove(kvp.Key, out removed);
                    }
                }
            }

        // ── CommandLinesItems ───────────────────────────────────────────────────────
        /// <summary>Returns a read-only collection of all tracked command-line items.</summary>
        internal static ReadOnlyCollection<CommandLineItem> CommandLinesItems
        {
            get
            {
                try
                {
                    List<CommandLineItem> items = _commandlineStorage.GetAllCommandLines().ToList();
                    return items.AsReadOnly();
                }
                catch (Exception ex)
                {
                    return new List<CommandLineItem>().AsReadOnly();
                }
            }
        }

        // ── GetAllowCommandLinesOnly ─────────────────────────────────────────────────
        /// <summary>Returns the command-line strings whose action allows them to run.</summary>
        internal static List<string> GetAllowCommandLinesOnly()
        {
            try
            {
                return _commandlineStorage.GetAllowCommandLinesOnly();
            }
            catch (Exception ex)
            {
                return new List<string>();
            }
        }

            /// <summary>Ensures the command-line de-duplication engine is built.</summary>
            internal static void LoadCommandLineItems()
            {
                try
                {
                    CommandLineHandler.EnsureDedupEngineBuilt();
                }
                catch (Exception ex)
                {
                    // Bootstrap failure is non-fatal; callers will proceed with whatever is already in memory.
                }
            }

            /// <summary>
            /// Adds a permit/block action for a specific command line, but skips saving it when the command line contains a path from the excluded vulnerable applications list or is already decided by a matching wildcard rule.
            /// </summary>
            /// <param name="CommandLine">The raw command-line string to record.</param>
            /// <param name="Action">The permit or block action to associate with the command line.</param>
            /// <param name="ProcessPath">The executable path of the process spawned by this command line.</param>
            /// <param name="ParentProcessPath">The executable path of the parent process.</param>
            /// <param name="SiriusLLMResult">The AI classification score for this command line.</param>
            internal static void UpdateCommandLine(string CommandLine, string Action, string ProcessPath, string ParentProcessPath, int SiriusLLMResult)
            {
                try
                {
                    if (string.IsNullOrEmpty(CommandLine)) return;
                    if (CommandLine.Contains("powershell.exe")
                        || CommandLine.Contains("AttackSurfaceReductionOnlyExclusions")
                        || CommandLine.Equals("iTunesHelper"))
                        return;

                    if (CommandLine.Equals("%WINDOWS%\\Explorer.exe"))
                        return;

                    if (ProcessPath == null) ProcessPath = string.Empty;
                    if (ParentProcessPath == null) ParentProcessPath = string.Empty;

                    if (WindowsExludedVulnerableAppsList != null)
                    {
                        foreach (string vulnerableAppsPath in WindowsExludedVulnerableAppsList)
                        {
                            if (!string.IsNullOrEmpty(vulnerableAppsPath) && CommandLine.Contains(vulnerableAppsPath))
                                return;
                        }
                    }

                    // If an identical wildcard pattern with the same action already decides this
                    // exact command line, do not persist a duplicate non-wildcard row.
                    try
                    {
                        var existing = _commandlineStorage.GetAllCommandLines();
                        foreach (CommandLineItem existingItem in existing)
                        {
                            if (existingItem == null) continue;
                            if (!existingItem.IsWildcard) continue;
                            if (existingItem.IsWildcardMatch(CommandLine) && existingItem.Action != null && existingItem.Action.Equals(Action))
                                return;
                        }
                    }
                    catch { }

                    CommandLineItem item = new CommandLineItem(CommandLine, Action, ProcessPath, ParentProcessPath, SiriusLLMResult, string.Empty, string.Empty, string.Empty);
                    _commandlineStorage.UpdateCommandLine(item);
                    CommandLineHandler.MarkDedupEngineDirty();
                }
                catch (Exception)
                {
                }
            }

        // ── UpdateCommandLineAction ─────────────────────────────────────────────────
        /// <summary>
        /// Updates the action on an existing command-line entry, for example converting a permit to a block or vice versa.
        /// </summary>
        /// <param name="commandLine">The command-line string identifying the item.</param>
        /// <param name="oldAction">The current action stored for this command line.</param>
        /// <param name="newAction">The action to assign going forward.</param>
        /// <param name="processPath">The executable path of the process associated with this command line.</param>
        /// <param name="parentProcessPath">The executable path of the parent process.</param>
        internal static void UpdateCommandLineAction(string commandLine, string oldAction, string newAction, string processPath, string parentProcessPath)
        {
            try
            {
                _commandlineStorage.UpdateAction(new CommandLineItem(commandLine, oldAction, processPath, parentProcessPath, 0, string.Empty, string.Empty, string.Empty), newAction);
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces an existing command-line entry with a new one. Used when the user edits a command line from the UI.
        /// </summary>
        /// <param name="oldCmd">The existing item to remove.</param>
        /// <param name="newCmd">The replacement item to insert.</param>
        internal static void ReplaceCommandLine(CommandLineItem oldCmd, CommandLineItem newCmd)
        {
            try
            {
                if (oldCmd == null) return;
                if (string.IsNullOrEmpty(oldCmd.Action)) return;
                if (string.IsNullOrEmpty(oldCmd.CommandLine)) return;

                _commandlineStorage?.ReplaceCommandLine(oldCmd, newCmd);
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception)
            {
            }
        }

        // ── ResetCommandLineItems ───────────────────────────────────────────────────
        internal static void ResetCommandLineItems(IList<CommandLineItem> newItems) { }

        /// <summary>
        /// Removes a single command-line entry from storage. Used when the user removes a command line from the UI.
        /// </summary>
        /// <param name="item">The command-line item to remove.</param>
        internal static void RemoveCommandLineItem(CommandLineItem item)
        {
            try
            {
                if (item == null) return;
                if (string.IsNullOrEmpty(item.CommandLine)) return;

                _commandlineStorage?.RemoveItem(item);
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes every command-line item from storage. Intended for troubleshooting when command-line storage needs to be reset to a clean state.
        /// </summary>
        internal static void ClearCommandLine()
        {
            try
            {
                _commandlineStorage.ClearAll();
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception)
            {
            }
        }

        // ── UpdateXMLFile ────────────────────────────────────────────────────────────
        /// <summary>
        /// Appends a new file-rule entry to a WDAC XML policy file and a matching SetCiSigners entry.
        /// </summary>
        /// <param name="XMLFilePath">The full path of the XML policy file to modify.</param>
        /// <param name="RuleID">The unique rule identifier to write into both the new file-rule and SetCiSigners entries.</param>
        /// <param name="FilePath">The full executable path to add to the policy.</param>
        /// <returns>True if the entry was added; false if the file path was already present in the policy.</returns>
        internal static bool UpdateXMLFile(string XMLFilePath, string RuleID, string FilePath)
        {
            XDocument old_xml_doc = XDocument.Load(XMLFilePath);
            XNamespace x_ns = "urn:schemas-microsoft-com:sipolicy";
            if (old_xml_doc.Descendants(x_ns + "Name").Any(el => el.Attribute("MinimumFileVersion")?.Value == FilePath))
                return false;
            XElement x_element_1 = new XElement(x_ns + "Name",
                new XAttribute("Name", RuleID),
                new XAttribute("Value", FilePath),
                new XAttribute("MinimumFileVersion", FilePath));
            old_xml_doc.Descendants(x_ns + "FileRules").First().Add(x_element_1);
            XElement x_element_2 = new XElement(x_ns + "SetCiSigners", new XAttribute("UserID", RuleID));
            old_xml_doc.Descendants(x_ns + "Signers").First().Add(x_element_2);
            old_xml_doc.Save(XMLFilePath);
            return true;
        }

        /// <summary>
        /// Appends multiple event rules to a supplemental WDAC XML policy file.
        /// Each event is added as a rule and as a separate RemoveEventRule entry under ErrorEvents.
        /// </summary>
        /// <param name="XMLFilePath">The full path of the XML policy file to modify.</param>
        /// <param name="updates">List of (RuleID, EventName) pairs to add.</param>
        /// <returns>True if the entries were successfully added.</returns>
        internal static bool UpdateSupplementalXMLFileWithMultipleEvents(string XMLFilePath, System.Collections.Generic.List<System.Tuple<string, string>> updates)
        {
            XDocument xml_doc = XDocument.Load(XMLFilePath);
            XNamespace x_ns = "urn:schemas-microsoft-com:sipolicy";

            foreach (var update in updates)
            {
                string ruleId = update.Item1;
                string eventName = update.Item2;

                // Add to Rules section
                XElement rule = new XElement(x_ns + "Rule",
                    new XAttribute("Id", ruleId),
                    new XAttribute("EventName", "%EVENTNAME%" + eventName),
                    new XAttribute("RuleId", eventName)
                );

                xml_doc.Descendants(x_ns + "Rules").First().Add(rule);

                // Add to ErrorEvents section
                XElement error_event = new XElement(x_ns + "RemoveEventRule",
                    new XAttribute("RuleId", ruleId)
                );

                xml_doc.Descendants(x_ns + "ErrorEvents").First().Add(error_event);
            }

            xml_doc.Save(XMLFilePath);
            return true;
        }

        internal static int GetRuleNumberFromXML(string XMLFilePath)
        {
            XmlDocument document = new XmlDocument();
            document.Load(XMLFilePath);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);
            nsmgr.AddNamespace("ns", "urn:schemas-microsoft-com:sipolicy");
            return document.SelectNodes("//ns:FileRules/*", nsmgr).Count;
        }

        internal static string GetRuleIDFromXML(string XMLFilePath, string FilePath, int RuleNumber)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(XMLFilePath);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
            nsmgr.AddNamespace("ns", "urn:schemas-microsoft-com:sipolicy");
            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//ns:FileRules/*", nsmgr);
            IEnumerable<XElement> source = from el in XDocument.Parse(xmlDocument.OuterXml).Descendants()
                                           where el.Name.LocalName == "Name" && el.Attribute("MinimumFileVersion")?.Value == FilePath
                                           select el;
            if (!source.Any())
            {
                if (RuleNumber != 0)
                    return "ID_FILE_A_" + RuleNumber.ToString();
                return "ID_FILE_A_" + xmlNodeList.Count.ToString();
            }
            return string.Empty;
        }

        // ── GetSiriusLLMResult ────────────────────────────────────────────────────────
        /// <summary>Looks up the classification result of a given model for a file hash and file size in the database.</summary>
        /// <param name="tableName">The name of the database table to query.</param>
        /// <param name="fileHash">The file hash to look up in the model results.</param>
        /// <param name="fileSize">The file size in bytes associated with this hash.</param>
        /// <param name="model">The identifier of the model whose result is wanted.</param>
        /// <returns>The classification score of that model for the given hash and size, or 0 if not found.</returns>
        internal static int GetSiriusLLMResult(string tableName, string fileHash, long fileSize, int model)
        {
            foreach ((int modelId, int result) in SQL.GetAllModelResults(tableName, fileHash, fileSize))
            {
                if (modelId == model)
                {
                    return result;
                }
            }

            return 0;
        }
    }
}
