using System;
using System.Net.NetworkInformation;

namespace CalvaVo
{
    internal static partial class Utilities
    {
        // Pings one address; true when it answers within the timeout (milliseconds).
        internal static bool CheckForInternetConnection(string PingAddress, int Timeout)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    // Any failure gives false, including a bad address, a negative timeout or a
                    // host that blocks ping.
                    return ping.Send(PingAddress, Timeout).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
