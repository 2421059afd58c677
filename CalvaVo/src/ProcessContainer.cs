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
        internal string CounterSignerName = string.Empty;
        internal string DigitalSignatureVerified = string.Empty;
        internal string SignerName = string.Empty;
        internal string SignerThumbprint = string.Empty;
        internal int DigitalSignatureVoodooVerified;

        // the same members under the names MiniPrompt uses
        internal ProcessItem kq { get => newProcess; set => newProcess = value; }
        internal string ks { get => ExecutablePath; set => ExecutablePath = value; }
        internal string kt { get => RuleID; set => RuleID = value; }
        internal string li { get => SignerName; set => SignerName = value; }
        internal bool ku { get => allows; set => allows = value; }
        internal bool lc { get => InternetIsActive; set => InternetIsActive = value; }
        internal bool ld { get => ScanAndAllow; set => ScanAndAllow = value; }
        internal bool ll { get => DigitalSignatureValid; set => DigitalSignatureValid = value; }
        internal int lm { get => DigitalSignatureVoodooVerified; set => DigitalSignatureVoodooVerified = value; }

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
