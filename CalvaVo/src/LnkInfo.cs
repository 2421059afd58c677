namespace CalvaVo
{
    // What LnkParser reads from a shortcut: the target, the command line it starts, or why it could not be read.
    internal class LnkInfo
    {
        internal string Error;
        internal string TargetPath;
        internal string FullCommandLineRaw;
    }
}
