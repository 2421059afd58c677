using System.Drawing;

namespace CalvaVo
{
    // Obfuscated name MiniPrompt reads, pointed at the member that carries it.
    internal static class w
    {
        internal static Image aug(string path, int size) => Utilities.GetAppIcon(path, size);
    }
}
