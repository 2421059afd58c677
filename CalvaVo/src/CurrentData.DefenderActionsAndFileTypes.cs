/*
 * Reads Windows Defender, firewall and ASR settings from the registry as integers with fixed
 * fallbacks. It copies the signature timestamps and version into the shared static fields
 * VersionCreatedOnValue, LastUpdateValue, LatestVersionValue and SecurityIntelligenceVersionValue.
 * It also classifies file paths by folder prefix, by extension set and by the machine field of the
 * PE header. HandleBlockedFileTypes and IsBlockedFileType are the only methods that change a
 * process record: IsBlockedFileType scans the command-line arguments for a path with a risky
 * extension and stores it in VC.ExecutablePath. HandleBlockedFileTypes then re-targets
 * VC.newProcess to that file and moves the original process into the parent fields, unless the
 * path lies in a Windows or Program Files folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalvaVo
{
    internal static partial class CurrentData
    {
        /// <summary>
        /// Reads value name "2" under ThreatSeverityDefaultAction. The result counts only if it
        /// comes back as an int, so a missing value or one of another type gives 0 through
        /// GetValueOrDefault, and a stored -1 is also turned into 0. The two methods below repeat
        /// this with value names "4" and "5".
        /// </summary>
        internal static int ModerateThreatDefaultActionValue()
        {
            int value =
                (CSM.Get()
                    .ReadHKLMRegistryValue(
                        @"SOFTWARE\Microsoft\Windows Defender\Threats\ThreatSeverityDefaultAction",
                        @"2", 4) as int?).GetValueOrDefault();
            return value == -1 ? 0 : value;
        }
        internal static int HighThreatDefaultActionValue()
        {
            int value =
                (CSM.Get()
                    .ReadHKLMRegistryValue(
                        @"SOFTWARE\Microsoft\Windows Defender\Threats\ThreatSeverityDefaultAction",
                        @"4", 4) as int?).GetValueOrDefault();
            return value == -1 ? 0 : value;
        }

        internal static int SevereThreatDefaultActionValue()
        {
            int value =
                (CSM.Get()
                    .ReadHKLMRegistryValue(
                        @"SOFTWARE\Microsoft\Windows Defender\Threats\ThreatSeverityDefaultAction",
                        @"5", 4) as int?).GetValueOrDefault();
            return value == -1 ? 0 : value;
        }
        /// <summary>
        /// Same int-or-0 rule, with Rule used unchanged as the value name under the ASR Rules key,
        /// so callers must pass the exact name stored there.
        /// </summary>
        internal static int ASRValue(string Rule)
        {
            int value = (CSM.Get()
                .ReadHKLMRegistryValue(
                    @"SOFTWARE\Microsoft\Windows Defender\Windows Defender Exploit Guard\ASR\Rules",
                    Rule, 4) as int?).GetValueOrDefault();
            return value == -1 ? 0 : value;
        }
        /// <summary>
        /// Converts whatever the read returns to text and parses it. A null result or text that is
        /// not a whole number makes TryParse fail and gives 10, so a stored 10 and an unreadable
        /// value look the same to callers, while "0" returns 0. The next two methods use the same
        /// fallback.
        /// </summary>
        internal static int RealtimeProtectionAutoReactivationValue()
        {
            return
                int.TryParse(
                    CSM.Get()
                        .ReadHKLMRegistryValue(
                            @"SOFTWARE\Policies\Microsoft\Windows Defender\Real-Time Protection",
                            @"DisableRealtimeMonitoring", 1)?.ToString(), out var result)
                    ? result
                    : 10;
        }
        internal static int CloudDeliveredProtectionAutoReactivationValue()
        {
            return
                int.TryParse(
                    CSM.Get()
                        .ReadHKLMRegistryValue(
                            @"SOFTWARE\Policies\Microsoft\Windows Defender\MpEngine",
                            @"MpCloudBlockLevel",
                            1)?.ToString(), out var result)
                    ? result
                    : 10;
        }
        internal static int WindowsFirewallAutoReactivationValue()
        {
            return
                int.TryParse(
                    CSM.Get()
                        .ReadHKLMRegistryValue(
                            @"SYSTEM\CurrentControlSet\Services\SharedAccess",
                            @"Start", 1)?.ToString(), out var result)
                    ? result
                    : 10;
        }
        /// <summary>
        /// Same parse but with fallback 1. This reads the same value name as
        /// RealtimeProtectionAutoReactivationValue, but from the non-policy key instead of the
        /// Policies key.
        /// </summary>
        internal static int RealtimeProtectionDefenderGuardValue()
        {
            return
                int.TryParse(
                    CSM.Get()
                        .ReadHKLMRegistryValue(
                            @"SOFTWARE\Microsoft\Windows Defender\Real-Time Protection",
                            @"DisableRealtimeMonitoring", 1)?.ToString(), out var result)
                    ? result
                    : 1;
        }
        internal static int CloudDeliveredProtectionDefenderGuardValue()
        {
            return
                int.TryParse(
                    CSM.Get()
                        .ReadHKLMRegistryValue(
                            @"SOFTWARE\Microsoft\Windows Defender\Real-Time Protection",
                            @"DisableBlockAtFirstSeen",
                            1)?.ToString(), out var result)
                    ? result
                    : 1;
        }
        /// <summary>
        /// Only the DomainProfile key is read, so other firewall profiles have no effect on this
        /// result.
        /// </summary>
        internal static int WindowsFirewallDefenderGuardValue()
        {
            return
                int.TryParse(
                    CSM.Get()
                        .ReadHKLMRegistryValue(
                            @"SOFTWARE\Policies\Microsoft\WindowsFirewall\DomainProfile",
                            @"EnableFirewall", 1)?.ToString(), out var result)
                    ? result
                    : 1;
        }
        /// <summary>
        /// A missing subkey gives "N/A". An existing subkey without the named value makes GetValue
        /// return null, so ToString throws and the catch returns "ERROR", as it does for any access
        /// failure.
        /// </summary>
        internal static string ReadHKCURegistryValue(string subkey, string value)
        {
            try
            {
                using (var myKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subkey))
                {
                    if (myKey != null) return myKey.GetValue(value).ToString();
                    else return ("N/A");
                }
            }
            catch (Exception)
            {
                return "ERROR";
            }
        }
        /// <summary>
        /// The numbers match the RegistryValueKind enum's own values (String 1, ExpandString 2,
        /// DWord 4, MultiString 7, QWord 11). Any other number, for example 3, which the enum uses
        /// for Binary, returns Unknown.
        /// </summary>
        internal static Microsoft.Win32.RegistryValueKind GetValueKind(int valuekind)
        {
            switch (valuekind)
            {
                case 1:
                    {
                        return Microsoft.Win32.RegistryValueKind.String;
                    }
                case 2:
                    {
                        return Microsoft.Win32.RegistryValueKind.ExpandString;
                    }
                case 4:
                    {
                        return Microsoft.Win32.RegistryValueKind.DWord;
                    }
                case 7:
                    {
                        return Microsoft.Win32.RegistryValueKind.MultiString;
                    }
                case 11:
                    {
                        return Microsoft.Win32.RegistryValueKind.QWord;
                    }
                default:
                    {
                        return Microsoft.Win32.RegistryValueKind.Unknown;
                    }
            }
        }
        /// <summary>
        /// Opens the 64-bit registry view explicitly, so the Signature Updates key is read from the
        /// native hive even in a 32-bit process. Returns true when that key exists and false when
        /// it is missing or any step throws; the static fields are set as a side effect.
        /// </summary>
        internal static bool GetDefenderSignatureVersion()
        {
            try
            {
                using var MPBaseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                using var MPSigStub = MPBaseKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows Defender\Signature Updates");
                if (MPSigStub != null)
                {
                    object RegistryValue1 = MPSigStub.GetValue("AVSignatureApplied");
                    object RegistryValue2 = MPSigStub.GetValue("SignaturesLastUpdated");
                    if (RegistryValue1 is byte[])
                    {
                        // The binary value is read as a 64-bit count of 100-nanosecond intervals,
                        // the same unit DateTime ticks use. Adding 1600 years to DateTime's zero
                        // moves the count onto the FILETIME epoch, and because 1600 is a multiple
                        // of 400 the leap years line up, so no day shifts. ToLocalTime treats the
                        // Unspecified result as UTC. A value shorter than 8 bytes makes ToInt64
                        // throw, which lands in the catch.
                        DateTime FromTicks;
                        FromTicks = new DateTime();
                        FromTicks = FromTicks.AddTicks(BitConverter.ToInt64((byte[])RegistryValue1, 0));
                        FromTicks = FromTicks.AddYears(1600);
                        FromTicks = FromTicks.ToLocalTime();
                        VersionCreatedOnValue = FromTicks.ToString();
                    }
                    else
                    {
                        VersionCreatedOnValue = "N/A";
                    }

                    if (RegistryValue2 is byte[])
                    {
                        // Same tick conversion as above, applied to SignaturesLastUpdated.
                        DateTime FromTicks2;
                        FromTicks2 = new DateTime();
                        FromTicks2 = FromTicks2.AddTicks(BitConverter.ToInt64((byte[])RegistryValue2, 0));
                        FromTicks2 = FromTicks2.AddYears(1600);
                        FromTicks2 = FromTicks2.ToLocalTime();
                        LastUpdateValue = FromTicks2.ToString();
                    }
                    else
                    {
                        LastUpdateValue = "N/A";
                    }

                    // Both version fields get the same text. A missing value sets them to null,
                    // not "N/A".
                    object RegistryValue3 = MPSigStub.GetValue("AVSignatureVersion");
                    LatestVersionValue = (RegistryValue3 != null ? RegistryValue3.ToString() : null);
                    SecurityIntelligenceVersionValue = (RegistryValue3 != null ? RegistryValue3.ToString() : null);
                    return true;
                }
                else
                {
                    // LatestVersionValue is not touched on this path, so it keeps whatever a
                    // previous call stored.
                    VersionCreatedOnValue = "N/A";
                    LastUpdateValue = "N/A";
                    SecurityIntelligenceVersionValue = "N/A";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Logs the exception message and stack trace under the source name CalvaVo, then
                // reports failure.
                CSM.Get().WriteEventLogEntry("CalvaVo", "Error Reading Get-MpComputerStatus Return Value for AVSignatureApplied and AVSignatureVersion: " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 4, 10);
                return false;
            }
        }
        /// <summary>
        /// The path is lowercased with ToLower, so allUsersProfile and userProfileAppData only
        /// match when they hold lowercase text. Any one of the three prefixes returns true. A null
        /// FilePath throws here because there is no null check.
        /// </summary>
        internal static bool IsProcessInAppDataOrProgramData(string FilePath)
        {
            if (FilePath.ToLower().StartsWith(allUsersProfile))
            {
                return true;
            }
            else if (FilePath.ToLower().StartsWith(userProfileAppData))
            {
                return true;
            }
            else if (FilePath.ToLower().StartsWith(@"c:\programdata\"))
            {
                return true;
            }
            return false;
        }
        internal static bool IsProcessInSafeUserSpace(string FilePath)
        {
            if (FilePath.ToLower().StartsWith(@"c:\users\"))
            {
                if (FilePath.ToLower().StartsWith(allUsersProfile)
                    || FilePath.ToLower().StartsWith(userProfileAppData)
                    || FilePath.ToLower().StartsWith(@"c:\programdata\"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Path.GetFullPath resolves a relative path against the current directory and collapses
        /// "." and ".." before lowercasing, so c:\program files\..\temp\a.exe no longer starts with
        /// the Program Files prefix. Apart from the two folder prefixes, a path also counts when
        /// any entry of buildToolProcessNames appears anywhere in it as a substring. A path that
        /// GetFullPath rejects throws, and the method returns false.
        /// </summary>
        internal static bool IsProgramFilesProcess(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            try
            {
                var normalized = Path.GetFullPath(filePath).ToLowerInvariant();
                if (normalized.StartsWith(programFilesFolder) || normalized.StartsWith(programFilesX86Folder)) return true;
                foreach (var key in buildToolProcessNames)
                {
                    if (normalized.Contains(key))
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Same normalization as IsProgramFilesProcess, but the extra checks against
        /// trustedProductFolders are prefix tests, not substring tests.
        /// </summary>
        internal static bool IsSystemProcess(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            try
            {
                var normalized = Path.GetFullPath(filePath).ToLowerInvariant();
                if (normalized.StartsWith(systemFolder) || normalized.StartsWith(windowsFolder)) return true;
                foreach (var key in trustedProductFolders)
                {
                    if (normalized.StartsWith(key))
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// A process under Program Files still fails this check when its ProcessName is listed in
        /// parsableCommandLineNames. The path test uses ProcessPath, while the list test uses
        /// ProcessName.
        /// </summary>
        internal static bool IsProcessInAllowedProgramFilesPath(ProcessItem newProcess)
        {
            if (IsProgramFilesProcess(newProcess.ProcessPath) && !IsParsableCommandLine(newProcess.ProcessName))
                return true;

            return false;
        }
        /// <summary>
        /// Same rule as the Program Files check, with IsSystemProcess as the path test.
        /// </summary>
        internal static bool IsProcessInAllowedWindowsPath(ProcessItem newProcess)
        {
            if (IsSystemProcess(newProcess.ProcessPath) && !IsParsableCommandLine(newProcess.ProcessName))
                return true;

            return false;
        }

        /// <summary>
        /// Path.GetExtension returns the extension with its leading dot, for example ".exe" for
        /// c:\a\b.exe and an empty string for a name without one, so the sets must hold dotted
        /// entries. This method looks up trustedSystemBinaries, and each sibling below looks up the
        /// set named in its own body.
        /// </summary>
        internal static bool IsExecutablePath(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && trustedSystemBinaries.Contains(ext);
        }

        internal static bool IsScriptExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && installerArtifactExtensions.Contains(ext);
        }

        internal static bool IsMacroExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && aiExcludedBinaries.Contains(ext);
        }

        internal static bool IsSignableFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && alwaysAnalyzedNames.Contains(ext);
        }

        internal static bool IsCatSigFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && scriptExtensions.Contains(ext);
        }
        /// <summary>
        /// Matches the whole name against parsableCommandLineNames, with no path or extension
        /// handling.
        /// </summary>
        internal static bool IsParsableCommandLine(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && parsableCommandLineNames.Contains(name);
        }
        /// <summary>
        /// Looks up portableExecutableExtensions, the same set IsPortableExecutable uses, so the
        /// two return the same result for any input.
        /// </summary>
        internal static bool IsVoodooAiFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(ext))
                return false;

            return portableExecutableExtensions.Contains(ext);

        }

        /// <summary>
        /// Returns 1 for x86, 2 for x64, 3 for ARM or ARMNT and 4 for ARM64. It returns 0 for a
        /// missing file, a file that is too short, an unknown machine value or any exception.
        /// </summary>
        internal static int GetMachineType(string filePath)
        {
            if (!File.Exists(filePath)) return 0;
            byte[] buffer;
            int bytesRead;  // number of bytes read
            int e_lfanew; // offset of PE header
            ushort Machine; // type of file
            int ReturnCode;
            try
            {
                // FileShare ReadWrite and Delete let the open succeed while another process holds
                // the file open for writing or deletion.
                using (var fs = new FileStream(
                    filePath,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.ReadWrite | FileShare.Delete))
                {
                    if (fs.Length < 64) return 0; // too small to be valid PE

                    // Reads at most the first 4096 bytes in one Read call, which may return fewer.
                    // A header whose offset points past what was read gives 0.
                    buffer = new byte[4096];
                    bytesRead = fs.Read(buffer, 0, buffer.Length);
                    if (bytesRead < 64) return 0;

                    // Offset 60 holds e_lfanew in the DOS header. The machine field is the two
                    // bytes after the four-byte PE signature, hence the e_lfanew + 6 bound. For
                    // example, e_lfanew 128 needs at least 134 bytes read and takes the machine
                    // value from bytes 132 and 133.
                    e_lfanew = BitConverter.ToInt32(buffer, 60);
                    if (e_lfanew < 0 || e_lfanew + 6 > bytesRead) return 0;

                    Machine = BitConverter.ToUInt16(buffer, e_lfanew + 4);
                    switch (Machine)
                    {
                        case 0x014C: // x86
                            ReturnCode = 1;
                            break;
                        case 0x8664: // x64
                            ReturnCode = 2;
                            break;
                        case 0xAA64: // ARM64
                            ReturnCode = 4;
                            break;
                        case 0x01C0: // ARM
                            ReturnCode = 3;
                            break;
                        case 0x01C4: // ARMNT (rare on desktop)
                            ReturnCode = 3;
                            break;
                        default:
                            ReturnCode = 0;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                ReturnCode = 0;
            }
            return ReturnCode;
        }
        internal static bool IsPortableExecutable(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && portableExecutableExtensions.Contains(ext);
        }
        /// <summary>
        /// True when the extension is in portableExecutableExtensions or in
        /// installerArtifactExtensions, the set IsScriptExtension consults.
        /// </summary>
        internal static bool IsSiriusFileType(string filePath)
        {
            if (IsVoodooAiFileType(filePath))
                return true;

            if (IsScriptExtension(filePath))
                return true;

            return false;
        }
        internal static bool IsAllowedBySignatureOnlyFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && signatureOnlyExtensions.Contains(ext);
        }
        internal static bool IsDynamicHashTypeExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;
            var ext = Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && dynamicHashExtensions.Contains(ext);
        }
        /// <summary>
        /// The early return compares ProcessPath with the command line's ToString() after removing
        /// every double quote and trimming, and the comparison is case-sensitive. For example, path
        /// c:\x\a.exe with the quoted command line "c:\x\a.exe" matches and nothing changes, while
        /// any extra argument makes them differ. VC.newProcess, its ProcessPath and its CommandLine
        /// must be non-null because they are used before any check.
        /// </summary>
        internal static void HandleBlockedFileTypes(ProcessContainer VC)
        {
            //------------------------if process is executed directly without using CMD/Shell/Script Utility Process-------------------------
            if (VC.newProcess.ProcessPath.Equals(VC.newProcess.CommandLine.ToString().Replace(@"""", "").Trim()))
            {
                return;
            }

            // IsBlockedFileType also writes VC.BlockedFileType itself. On a hit it sets FileType
            // to 0 and fills VC.ExecutablePath, which both branches below rely on.
            VC.BlockedFileType = IsBlockedFileType(VC);

            // The file-name test is case-sensitive, so CMD.EXE does not match. Setting FileType to
            // 2 keeps the re-targeting block below from running, because that block requires
            // FileType 0.
            if (VC.BlockedFileType == "BlockedShell")
            {
                if (Path.GetFileName(VC.newProcess.ProcessPath).Equals(@"cmd.exe") || Path.GetFileName(VC.newProcess.ProcessPath).Equals("pwsh.exe"))
                {
                    VC.newProcess.FileType = 2;
                    VC.newProcess.ProcessPath = VC.ExecutablePath;
                }
            }

            // Runs only when a blocked type was found, FileType is still 0, and VC.ExecutablePath
            // is outside the system and Program Files folders and does not end in unknown.exe.
            if (string.IsNullOrEmpty(VC.BlockedFileType) == false && VC.newProcess.FileType == 0 &&
                (!(IsSystemProcess(VC.ExecutablePath)) && !(IsProgramFilesProcess(VC.ExecutablePath)) &&
                 !(VC.ExecutablePath.EndsWith("unknown.exe"))))
            {
                //update parent path
                VC.newProcess.ParentProcessPath = VC.newProcess.ProcessPath;
                VC.newProcess.ParentProcessName = Path.GetFileName(VC.newProcess.ParentProcessPath);
                // ProcessPath is overwritten only after ParentProcessPath has taken its old value.
                // The hash, publisher, size and title are then recomputed from the new path, so
                // they describe the file found in the arguments rather than the launching process.
                VC.newProcess.ProcessPath = VC.ExecutablePath;
                VC.newProcess.ProcessName = Path.GetFileName(VC.newProcess.ProcessPath);
                VC.newProcess.ProcessHash = Crypto.GetSHA256(VC.newProcess.ProcessPath);
                VC.newProcess.ProcessPublisher = Utilities.GetDigitalSignature(VC.newProcess.ProcessPath, true);
                VC.newProcess.FileSize = Utilities.GetFileSize(VC.newProcess.ProcessPath);
                VC.title = VC.newProcess.ProcessPath;
            }
        }
        /// <summary>
        /// Every return also stores the returned string in VC.BlockedFileType. The result is empty
        /// unless one of the first ten candidate paths has an extension in riskyExtensions; then
        /// the first such candidate's extension is returned. Any exception also yields empty.
        /// </summary>
        internal static string IsBlockedFileType(ProcessContainer VC)
        {
            try
            {
                var commandLine = VC?.newProcess?.CommandLine?.Arguments;
                // Null arguments give empty as well, since the null-conditional chain yields null,
                // which IsNullOrWhiteSpace accepts.
                if (string.IsNullOrWhiteSpace(commandLine))
                {
                    VC.BlockedFileType = string.Empty;
                    return string.Empty;
                }

                // Fast pre-check before extracting candidate paths
                if (!quotedRiskyPathRegex.IsMatch(commandLine) && !unquotedRiskyPathRegex.IsMatch(commandLine))
                {
                    // This exit needs both regexes to miss. A match on either one only lets
                    // candidate extraction run and does not decide the result.
                    VC.BlockedFileType = string.Empty;
                    return string.Empty;
                }

                // Extract likely paths from the arguments.
                var candidates = GetCandidatePaths(commandLine);
                if (candidates.Count == 0)
                {
                    VC.BlockedFileType = string.Empty;
                    return string.Empty;
                }

                // Cap the number of candidates processed.
                foreach (var raw in candidates.Take(10))
                {
                    // Take(10) is applied before expansion, so candidates that expand to empty
                    // still count toward the ten. For example, with twelve candidates where only
                    // the eleventh is risky, the method returns empty.
                    var candidatePath = ExpandArgument(raw);
                    if (string.IsNullOrEmpty(candidatePath))
                        continue;

                    var ext = GetProcessExtensionName(candidatePath);
                    if (!string.IsNullOrEmpty(ext) && riskyExtensions.Contains(ext))
                    {
                        VC.BlockedFileType = ext;
                        // FileType 0 lets the re-targeting condition in HandleBlockedFileTypes
                        // pass. ExecutablePath receives the expanded path, not the raw argument.
                        VC.newProcess.FileType = 0;
                        VC.ExecutablePath = candidatePath;
                        return VC.BlockedFileType;
                    }
                }

                VC.BlockedFileType = string.Empty;
                return string.Empty;
            }
            catch (Exception)
            {
                VC.BlockedFileType = string.Empty;
                return string.Empty;
            }
        }
    }
}
