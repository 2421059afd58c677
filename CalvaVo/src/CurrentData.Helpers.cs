using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace CalvaVo
{
    internal static partial class CurrentData
    {
        // The names IsBlockedFileType calls for the helpers CurrentData.PathsAndWhitelist.cs holds.
        private static List<string> GetCandidatePaths(string commandLine) => ExtractCommandLinePaths(commandLine).ToList();
        private static string ExpandArgument(string argument) => ExtractProcessPath(Environment.ExpandEnvironmentVariables(argument ?? string.Empty));

        internal static readonly HashSet<Tuple<string, int>> CloudVerdicts = new HashSet<Tuple<string, int>>(); // cloud verdicts by (hash, result); nothing in this version fills it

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
