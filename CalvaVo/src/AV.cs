using System;
using System.Threading;

namespace CalvaVo
{
    internal static class AV
    {
        // Runs a scan command through the service. -1: cancelled before it ran, 0: the scan failed, 1: the scan ran.
        internal static int Start(CancellationToken token, string command)
        {
            if (token.IsCancellationRequested)
                return -1;
            try
            {
                return CSM.Get().RunPS(command, Timeout.Infinite) ? 1 : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
