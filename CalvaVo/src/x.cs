using System.Drawing;

namespace CalvaVo
{
    // Obfuscated names MiniPrompt reads: its close-button images (light and dark look), as MicroPrompt uses them.
    internal static class x
    {
        internal static Image auu() => Properties.Resources.closegrey;
        internal static Image auv() => Properties.Resources.closelight;
    }
}
