using System;

namespace CalvaVo
{
    // One process (or file) event as the driver reports it and as the stores keep it.
    internal class ProcessItem : IDisposable
    {
        private bool disposed;

        internal DateTime TimeStamp { get; set; }
        internal string User { get; set; }
        internal string Action { get; set; }
        internal int FileType { get; set; }
        internal uint ProcessID { get; set; }
        internal string ProcessName { get; set; }
        internal string ProcessPath { get; set; }
        internal string ProcessHash { get; set; }
        internal string ProcessPublisher { get; set; }
        internal WinCmd CommandLine { get; set; }
        internal long FileSize { get; set; }
        internal uint ParentProcessID { get; set; }
        internal string ParentProcessName { get; set; }
        internal string ParentProcessPath { get; set; }
        internal int UserManuallyAllowed { get; set; }
        internal int UserFalsePositive { get; set; }
        internal int ScanResult { get; set; }
        internal double VoodooAiComposite { get; set; }
        internal int WhitelistCloudResult { get; set; }
        internal int SiriusLLMResult { get; set; }
        internal int FirewallStatus { get; set; }
        internal string ApplicationName { get; set; }
        internal int WebApp { get; set; }
        internal int UserWebApp { get; set; }
        internal int VulnerableApp { get; set; }
        internal int UserVulnerableApp { get; set; }

        internal ProcessItem(DateTime _TimeStamp, string _User, string _Action, int _FileType, uint _ProcessID, string _ProcessName, string _ProcessPath, string _ProcessHash,
            string _ProcessPublisher, string _CommandLine, long _FileSize, uint _ParentProcessID, string _ParentProcessName, string _ParentProcessPath,
            int _UserManuallyAllowed, int _UserFalsePositive, int _ScanResult, double _VoodooAiComposite, int _WhitelistCloudResult, int _SiriusLLMResult,
            int _FirewallStatus, string _ApplicationName, int _WebApp, int _UserWebApp, int _VulnerableApp, int _UserVulnerableApp)
        {
            TimeStamp = _TimeStamp;
            User = _User ?? string.Empty;
            Action = _Action ?? string.Empty;
            FileType = _FileType;
            ProcessID = _ProcessID;
            ProcessName = _ProcessName ?? string.Empty;
            ProcessPath = _ProcessPath ?? string.Empty;
            ProcessHash = _ProcessHash ?? string.Empty;
            ProcessPublisher = _ProcessPublisher ?? string.Empty;
            CommandLine = (WinCmd)(_CommandLine ?? string.Empty);
            FileSize = _FileSize;
            ParentProcessID = _ParentProcessID;
            ParentProcessName = _ParentProcessName ?? string.Empty;
            ParentProcessPath = _ParentProcessPath ?? string.Empty;
            UserManuallyAllowed = _UserManuallyAllowed;
            UserFalsePositive = _UserFalsePositive;
            ScanResult = _ScanResult;
            VoodooAiComposite = _VoodooAiComposite;
            WhitelistCloudResult = _WhitelistCloudResult;
            SiriusLLMResult = _SiriusLLMResult;
            FirewallStatus = _FirewallStatus;
            ApplicationName = _ApplicationName ?? string.Empty;
            WebApp = _WebApp;
            UserWebApp = _UserWebApp;
            VulnerableApp = _VulnerableApp;
            UserVulnerableApp = _UserVulnerableApp;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
    }
}
