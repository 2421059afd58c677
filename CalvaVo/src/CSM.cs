using System;
using System.ServiceModel;
using CalvaVo.CalvaVoService;

namespace CalvaVo
{
    // Service manager: hands out the client of CalvaVo's privileged service and names the registry keys it reads and writes.
    internal static class CSM
    {
        internal static readonly string registryFolder = @"SOFTWARE\CalvaVo";
        internal static readonly string x64_CalvaVo_RegPath = @"SOFTWARE\WOW6432Node\CalvaVo";
        internal static readonly string generalRegPath = @"SOFTWARE\CalvaVo\General";
        internal static readonly string SysKeyFolder = @"SOFTWARE\CalvaVo\System";
        internal static readonly string CustomProfileValueName = "CustomProfile";
        internal static readonly string TrialKeyFolder = @"SOFTWARE\CalvaVo\Registration";
        internal static readonly string VersionNumberName = "VersionNumber";
        internal static readonly string StartupRegistryKeyFolder = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        internal static readonly string StartupRegistryKeyName = "CalvaVo";
        internal static readonly string windowsNTCurrentVersionPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        private static readonly object _opening = new object();

        [ThreadStatic]
        private static CalvaVoClient _client;

        // One client for each thread (a channel here mixes up the replies of calls made at once from several threads);
        // a faulted or closed one is replaced by a new one.
        internal static CalvaVoClient Get()
        {
            if (_client == null || _client.State == CommunicationState.Faulted || _client.State == CommunicationState.Closed || _client.State == CommunicationState.Closing)
            {
                if (_client != null && _client.State == CommunicationState.Faulted)
                {
                    _client.Abort();
                }
                lock (_opening) // Mono reads the client's configuration unsafely when several threads do it at once
                {
                    _client = new CalvaVoClient();
                    _client.Open();
                }
            }
            return _client;
        }
    }
}
