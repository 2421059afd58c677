// Stand-in for the host's Windows account token (System.Security.Principal.WindowsIdentity), used by the
// main window for the current user's SID. Mono on this host leaves WindowsIdentity.User unimplemented (it
// throws), so within CalvaVo this class takes its place: the current Unix account's SID in the S-1-22-1-<uid>
// form that Unix accounts are given, read from /proc/self/status.
using System.IO;
using System.Linq;

namespace System.Security.Principal
{
    internal sealed class WindowsIdentity
    {
        internal SecurityIdentifier User { get; private set; }

        internal static WindowsIdentity GetCurrent()
        {
            string uid = File.ReadLines("/proc/self/status").First(l => l.StartsWith("Uid:")).Split('\t')[1];
            return new WindowsIdentity { User = new SecurityIdentifier("S-1-22-1-" + uid) };
        }
    }
}
