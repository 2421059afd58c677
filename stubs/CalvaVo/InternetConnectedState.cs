// Stand-in for the host's connection query (Windows: wininet's InternetGetConnectedState), which this host lacks.
// It reports what the host's network interfaces say: connected when any interface other than loopback is up.
using System.Net.NetworkInformation;

namespace CalvaVo
{
    internal static partial class NativeMethods
    {
        internal static bool InternetGetConnectedState(ref int lpdwFlags, int dwReserved)
        {
            lpdwFlags = 0;
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
