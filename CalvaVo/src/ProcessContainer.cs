using System;

namespace CalvaVo
{
    // A process event on its way through the verdict: the process and what was found out about it.
    public class ProcessContainer : IDisposable
    {
        private bool disposed;

        internal ProcessItem newProcess;
        internal bool allows;
        internal bool dropped;
        internal bool possibleExploit;
        internal bool AllowedBySignatureOnlyFileType;
        internal bool CanAccessFile;
        internal bool DigitalSignatureValid;
        internal bool InternetIsActive;
        internal bool IsProcessInCurrentSnapShot;
        internal bool ScanAndAllow;
        internal bool SiriusFileType;
        internal bool SuspiciousCommandLine;
        internal bool WebAppIsRunning;
        internal string title = string.Empty;
        internal string RuleID = "00"; // no rule matched yet: the prompt and the event-log entry read its first two characters
        internal string BlockedFileType = string.Empty;
        internal string ExecutablePath = string.Empty;
        internal string IssuerName = string.Empty;
        internal string DigitalSignatureVerified = string.Empty;
        internal string SignerName = string.Empty;
        internal string SignerThumbprint = string.Empty;
        internal int DigitalSignatureVoodooVerified;

        public void Dispose()
        {
            Dispose(disposing: true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    newProcess?.Dispose();
                }
                disposed = true;
            }
        }
    }
}
