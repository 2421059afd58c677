using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace CalvaVo
{
    internal static partial class CurrentData
    {
        // The obfuscated names CurrentData.3.cs and CurrentData.4.cs read, in declaration order of the sets CurrentData.6.cs holds.
        private static string[] jc => buildToolProcessNames;
        private static string jd => programFilesFolder;
        private static string je => programFilesX86Folder;
        private static string[] jf => trustedProductFolders;
        private static string jg => systemFolder;
        private static string jh => windowsFolder;
        private static HashSet<string> ji => trustedSystemBinaries;
        private static HashSet<string> jj => installerArtifactExtensions;
        private static HashSet<string> jk => aiExcludedBinaries;
        private static HashSet<string> jl => alwaysAnalyzedNames;
        private static HashSet<string> jm => scriptExtensions;
        private static HashSet<string> jn => scriptInterpreterNames;
        private static HashSet<string> jo => nameSet1;
        private static HashSet<string> jp => nameSet2;
        private static HashSet<string> jq => nameSet3;
        private static HashSet<string> jr => riskyExtensions;
        private static Regex jt => riskyExtensionRegex;
        private static Regex ju => riskyExtensionFileRegex;
        private static HashSet<string> jv => nameSet4;
        private static HashSet<string> jw => nameSet5;
        private static HashSet<string> jx => nameSet6;

        // The names IsBlockedFileType calls for the helpers CurrentData.4.cs holds.
        private static List<string> GetQuotedPath(string commandLine) => ExtractCommandLinePaths(commandLine).ToList();
        private static string ExpandArgument(string argument) => ExtractProcessPath(Environment.ExpandEnvironmentVariables(argument ?? string.Empty));
        private static string KnownBlockedExt(string path) => GetProcessExtensionName(path);

        internal static string AppVersion => CurrentVersionNumber;

        // HKEY_USERS belongs to the signed-in user, so the program writes it itself (HKLM goes through the service).
        internal static bool WriteHKURegistryValue(string subkey, string name, object value, int valuekind)
        {
            try
            {
                using (RegistryKey key = Registry.Users.CreateSubKey(subkey))
                {
                    key.SetValue(name, value, (RegistryValueKind)valuekind);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
