using System;
using System.IO;

namespace CalvaVo
{
    // Where CalvaVo keeps its files: its folder under the machine's common application data.
    internal static class Paths
    {
        internal static readonly string UtilityPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalvaVo");
        internal static readonly string WhitelistPath = Path.Combine(UtilityPath, "Whitelist.db");
        internal static readonly string CommandLinePath = Path.Combine(UtilityPath, "CommandLine.db");
        internal static readonly string SignersPath = Path.Combine(UtilityPath, "Signers.db");
        internal static readonly string QuarantinePath = Path.Combine(UtilityPath, "Quarantine.db");
        internal static readonly string EventViewerPath = Path.Combine(UtilityPath, "EventViewer.db");
    }
}
