using System;
using System.Collections.Generic;
using System.Resources;

namespace CalvaVo
{
    // Obfuscated names MiniPrompt reads, pointed at the members that carry them.
    internal static class b
    {
        internal static ResourceManager gn => CurrentData.RM;
        internal static bool eq => CurrentData.ScanAndAllow;
        internal static readonly HashSet<Tuple<string, int>> gg = new HashSet<Tuple<string, int>>(); // cloud verdicts by (hash, result); nothing in this version fills it
        internal static int hq() => CurrentData.TransparencyValue();
        internal static bool hq(string path) => CurrentData.IsSignableFileType(path);
        internal static int hp() => CurrentData.DarkModeValue();
        internal static bool hl(string path) => CurrentData.IsSystemProcess(path);
    }
}
