// Stand-in for the host's window manager query (Windows: the foreground window's rectangle against its monitor).
// This host offers no such query to the program, so no other application is ever reported as full screen.
namespace CalvaVo
{
    internal static class FullScreenDetector
    {
        internal static bool IsAnotherAppFullScreen()
        {
            return false;
        }
    }
}
