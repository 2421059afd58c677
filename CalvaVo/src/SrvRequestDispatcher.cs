/*
 * Decides, for each process-creation callback from the driver communication service, whether the
 * new process may run, and sends that verdict back over the same connection. One shared instance
 * opens the connection with a pool of worker threads. Each callback is queued to the thread pool,
 * where HandleProcess builds a ProcessContainer, fills in hash, publisher, size and owner, and
 * runs whitelist, path, file-type and command-line checks. Cases those checks leave open go to
 * NewProcessHandler. CompleteProcessRequest sends at most one answer per request, guarded by a ref
 * flag that the finally block also checks; after a denial, WaitForAndCloseWindow tries to close
 * the window of the blocked process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ServiceModel;
using static CalvaVo.NativeMethods;
using CalvaVo.DriverCommService;

namespace CalvaVo
{
    /// <summary>
    /// With ConcurrencyMode.Multiple and no synchronization context, OnProcessCreation can run on
    /// several threads at once, so it only queues work and returns.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class SrvRequestDispatcher : IDriverCommunicationServiceCallback, IDisposable
    {
        /// <summary>
        /// Created lazily by GetInstance and set back to null by Dispose, so a later GetInstance
        /// builds a fresh dispatcher.
        /// </summary>
        private static SrvRequestDispatcher _instance = null;
        private static object syncRoot = new Object();

        /// <summary>
        /// Worker count passed to both NewProcessHandler and Connect when GetInstance is called
        /// without an argument.
        /// </summary>
        private const int ConnectionPoolSize = 10;
        private DriverCommunicationServiceClient _driverCommSrv;

        private const int WindowFindAttempts = 16;

        private NewProcessHandler _processHandler;

        /// <summary>
        /// A process whose owner resolves to one of these three service-account SIDs is treated
        /// like one owned by the current user.
        /// </summary>
        private static readonly SecurityIdentifier localSystemSid =
            new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);

        private static readonly SecurityIdentifier localServiceSid =
            new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);

        private static readonly SecurityIdentifier networkServiceSid =
            new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

        /// <summary>
        /// Once set, CompleteProcessRequest sends nothing, so requests still in flight during
        /// teardown get no answer from this instance.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// The handler is created before Connect, so a callback that arrives as soon as the
        /// connection opens already has a handler to use.
        /// </summary>
        private SrvRequestDispatcher(int threads)
        {
            _processHandler = new NewProcessHandler(threads);
            _driverCommSrv = new DriverCommunicationServiceClient(new InstanceContext(this));
            _driverCommSrv.Connect(threads);
        }

        public static SrvRequestDispatcher GetInstance()
        {
            return GetInstance(ConnectionPoolSize);
        }

        /// <summary>
        /// Double-checked locking: only the first successful call creates the instance, and its
        /// threads value is kept; later calls return that instance whatever threads they pass.
        /// </summary>
        public static SrvRequestDispatcher GetInstance(int threads)
        {
            if (_instance == null)
            {
                lock (syncRoot) {
                    if (_instance == null)
                    {
                        _instance = new SrvRequestDispatcher(threads);
                    }
                }
            }

            return _instance;
        }

        public void OnProcessCreation(ProcessCreationCtx ctx)
        {
            // The context travels as the work item's state and is cast back in HandleProcess; a
            // non-ProcessCreationCtx state leaves ctx null and nothing is sent.
            ThreadPool.QueueUserWorkItem(HandleProcess, ctx);
        }

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public void HandleProcess(object state)
        {
            var complete = false;
            var allow = false;
            var verdictDecided = false;

            var ctx = state as ProcessCreationCtx;
            var extraTitle = string.Empty;

            try
            {
                if (ctx != null)
                {
                    var container = new ProcessContainer();
                    {
                        // The path loses its "\??\" prefix and trailing spaces before any check
                        // uses it; user and action start empty, and the numeric fields start at 0
                        // or -1.
                        container.newProcess = new ProcessItem(
                        DateTime.Now, CurrentData.CurrentUser, string.Empty, ctx.Info.FileType, ctx.Info.ProcessID,
                        ctx.Info.ProcessName, ctx.Info.ProcessPath.Replace(@"\??\", "").TrimEnd(' '), ctx.Info.ProcessHash, ctx.Info.ProcessPublisher,
                        ctx.Info.CommandLine, ctx.Info.FileSize, ctx.Info.ParentProcessID, ctx.Info.ParentProcessName,
                        ctx.Info.ParentProcessPath, 0, 0, -1, -1, -1, 0, 0, string.Empty, -1, -1, -1, -1);
                    }
                    
                    try
                    {
                        // With lockdown on, hash, publisher and size are computed here only when
                        // the driver sent no hash, a path is present and the file type is not 2;
                        // type 2 goes through the command-line comparison below.
                        if (CurrentData.KernelLockdown)
                        {
                            if (string.IsNullOrEmpty(container.newProcess.ProcessHash) && !string.IsNullOrEmpty(container.newProcess.ProcessPath) && container.newProcess.FileType != 2)
                            {
                                container.newProcess.ProcessHash = Crypto.GetSHA256(container.newProcess.ProcessPath);

                                if (CurrentData.IsSignableFileType(container.newProcess.ProcessPath))
                                {
                                    container.newProcess.ProcessPublisher = Utilities.GetDigitalSignature(container.newProcess.ProcessPath, true);
                                }

                                container.newProcess.FileSize = Utilities.GetFileSize(container.newProcess.ProcessPath);
                            }
                        }
                        else
                        {
                            // With lockdown off, every process is allowed and the answer goes out
                            // before the handler sees the process, so process creation does not
                            // wait on it. The return still runs the finally block, which finds
                            // complete already set.
                            allow = true;
                            verdictDecided = true;

                            CompleteProcessRequest(ctx, allow, ref complete);
                            _processHandler.HandleProcess(container); // lockdown off: the handler learns the process it allowed

                            if (_processHandler.UpdateRequested)
                            {
                                Environment.Exit(-1);
                            }
                            return;
                        }
                    }
                    catch { }


                    CurrentData.HandleBlockedFileTypes(container);
                    

                    // A path that File.Exists cannot see, such as a device path, is judged by
                    // lists and ownership rather than by reading the file.
                    if (!File.Exists(container.newProcess.ProcessPath))
                    {
                        if (container.newProcess.FileType == 0 || container.newProcess.FileType == 1)
                        {
                            // Types 0 and 1 are allowed outright when the whitelist holds the
                            // process or its path lies in an allowed Windows or Program Files
                            // location.
                            if (CurrentData._whitelistStorage.DoesProcessExists(container.newProcess) || CurrentData.IsProcessInAllowedWindowsPath(container.newProcess) || CurrentData.IsProcessInAllowedProgramFilesPath(container.newProcess))
                            {
                                container.newProcess.Action = CurrentData.RM.GetString("allowedText");
                                container.allows = true;
                            }
                            else
                            {
                                // Only the last backslash-separated part of the owner is kept,
                                // e.g. "HOST\alice" becomes "alice". Processes of the current user
                                // or a service account get CanAccessFile; others only get the
                                // evaluation action text.
                                container.newProcess.User = CSM.Get().GetUserByProcessID((int)container.newProcess.ProcessID).Split('\\').Last();
                                if (container.newProcess.User.Equals(CurrentData.CurrentUser, StringComparison.OrdinalIgnoreCase) || IsSystemUserName(container.newProcess.User))
                                {
                                    container.CanAccessFile = true;
                                }
                                else
                                {
                                    container.newProcess.Action = CurrentData.RM.GetString("requiresEvaluationText");
                                }
                                container.SiriusFileType = CurrentData.IsSiriusFileType(container.newProcess.ProcessPath);
                                if (container.SiriusFileType)
                                {
                                    // The stored analysis result is looked up by hash and size,
                                    // and only for file types that IsSiriusFileType accepts.
                                    container.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, container.newProcess.ProcessHash, container.newProcess.FileSize);
                                }
                            }
                        }

                        else if (container.newProcess.FileType > 1)
                        {
                            // File types above 1 with a path that cannot be found go to the
                            // handler without further checks.
                            container.CanAccessFile = true;
                        }
                    }

                    else
                    {
                        // An existing type 2 file owned by another user is judged by comparing its
                        // command line with known ones. The outcome text and command line are
                        // recorded through UpdateCommandLine.
                        if (container.newProcess.FileType == 2)
                        {
                            container.newProcess.User = CSM.Get().GetUserByProcessID((int)container.newProcess.ProcessID).Split('\\').Last();
                            if (container.newProcess.User.Equals(CurrentData.CurrentUser, StringComparison.OrdinalIgnoreCase) || IsSystemUserName(container.newProcess.User))
                            {
                                container.CanAccessFile = true;
                            }
                            else
                            {
                                container.allows = CommandLineHandler.CompareCommandLine(container);
                                container.newProcess.User = container.newProcess.User.Split('\\').Last();

                                if (container.allows)
                                {
                                    container.newProcess.Action = @"Command-Line Compare Matched.";
                                }
                                else
                                    container.newProcess.Action = @"Command-Line Compare Required.";

                                CurrentData.UpdateCommandLine(container.newProcess.CommandLine, container.newProcess.Action, container.newProcess.ProcessPath, container.newProcess.ParentProcessPath, container.newProcess.SiriusLLMResult);
                            }
                        }

                        else
                        {
                            // For this one fixed path, a process owned by another user is allowed
                            // outright. One owned by the current user or a service account has
                            // nothing set here, so it is allowed further down because
                            // CanAccessFile stays false.
                            if (container.newProcess.ProcessPath.Equals(@"\Device\HarddiskVolume2\Windows\System32\wbem\unsecapp.exe"))
                            {
                                container.newProcess.User = CSM.Get().GetUserByProcessID((int)container.newProcess.ProcessID).Split('\\').Last();
                                if (!(container.newProcess.User.Equals(CurrentData.CurrentUser, StringComparison.OrdinalIgnoreCase) || IsSystemUserName(container.newProcess.User)))
                                {
                                    container.allows = true;
                                    container.CanAccessFile = true;
                                }

                            }
                            else
                                container.CanAccessFile = true;
                        }

                    }

                    // For a blocked file type owned by the current user or a service account, an
                    // existing file goes to the handler and a missing one is allowed.
                    if (!string.IsNullOrEmpty(container.BlockedFileType))
                    {
                        container.newProcess.User = CSM.Get().GetUserByProcessID((int)container.newProcess.ProcessID).Split('\\').Last();
                        if (container.newProcess.User.Equals(CurrentData.CurrentUser, StringComparison.OrdinalIgnoreCase) || IsSystemUserName(container.newProcess.User))
                        {
                            if (File.Exists(container.newProcess.ProcessPath))
                            {
                                container.CanAccessFile = true;
                            }
                            else
                            {
                                container.allows = true;
                            }
                        }
                    }

                    // Only here can a deny arise: with lockdown on and nothing allowed yet, the
                    // handler's answer is used when CanAccessFile is set. Every other case,
                    // including a handler exception, allows.
                    if (ctx.Info != null && !container.allows && CurrentData.KernelLockdown)
                    {
                        try
                        {
                            if (container.CanAccessFile)
                            {
                                container.allows = _processHandler.HandleProcess(container);
                            }
                            else
                            {
                                container.allows = true;
                            }
                            
                        }
                        catch (Exception)
                        {
                            container.allows = true;
                        }
                    }
                    else
                    {
                        container.allows = true;
                    }

                    // An empty or "<error>" command line gets the fixed title. For cmd.exe, the
                    // cmd prefix is stripped, e.g. "\"C:\\Windows\\system32\\cmd.exe\" /c dir"
                    // gives "dir".
                    if (ctx.Info.CommandLine.Equals(@"<error>") || ctx.Info.CommandLine.Equals(""))
                    {
                        container.title = "LandeRen - Scheduled Task";
                    }
                    else if (ctx.Info.ProcessPath.StartsWith(@"\Device\HarddiskVolume") && ctx.Info.ProcessPath.EndsWith(@"\Windows\System32\cmd.exe"))
                    {
                        container.title = ctx.Info.CommandLine.Replace("\"C:\\Windows\\system32\\cmd.exe\" /c", "").Replace("\\Windows\\System32\\cmd.exe", "").Trim();
                    }

                    // The verdict is sent before any window search, so the driver is not kept
                    // waiting while WaitForAndCloseWindow polls.
                    allow = container.allows;
                    verdictDecided = true;
                    extraTitle = container.title;

                    CompleteProcessRequest(ctx, allow, ref complete);
                    
                    if (_processHandler.UpdateRequested)
                    {
                        Environment.Exit(-1);
                    }

                    // Only a denied process with a title triggers the window search.
                    if (!allow && !string.IsNullOrEmpty(extraTitle))
                    {
                        WaitForAndCloseWindow(extraTitle);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions whose message contains that text are not printed; every other message
                // is.
                if (!ex.Message.Contains("thrown in indeterminate thread"))
                {
                    Console.WriteLine("{0}", ex.Message);
                }

                // An exception before a verdict turns into a deny; after one, the recorded verdict
                // stands.
                if (!verdictDecided)
                {
                    allow = false;
                    verdictDecided = true;
                }
            }
            finally
            {
                // we may hit exception before we complete the process, complete it here...
                if (ctx != null && !complete)
                {
                    CompleteProcessRequest(ctx, verdictDecided && allow, ref complete);
                }
            }
        }

        /// <summary>
        /// The complete flag is set only when the call is really attempted, and before it, so a
        /// CompleteProcess call that throws is not retried by the finally block. If the instance is
        /// disposed or has no client, the flag stays false.
        /// </summary>
        private void CompleteProcessRequest(ProcessCreationCtx ctx, bool allow, ref bool complete)
        {
            if (complete)
                return;

            if (ctx == null || _disposed)
                return;

            if (_driverCommSrv == null)
                return;

            complete = true;

            try
            {
                _driverCommSrv.CompleteProcess(ctx.Id, allow);
            }
            catch (Exception ex)
            {
                Console.WriteLine("CompleteProcess Failed with {0}", ex.Message);
            }
        }

        /// <summary>
        /// The name is translated to a SID and compared with the three service SIDs. Empty names,
        /// unmappable names and system errors all count as not a service account.
        /// </summary>
        private static bool IsSystemUserName(string user)
        {
            if (string.IsNullOrWhiteSpace(user))
                return false;

            try
            {
                //Translate
                var account = new NTAccount(user.Trim());
                var sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));

                return sid == localSystemSid || sid == localServiceSid || sid == networkServiceSid;
            }
            catch (IdentityNotMappedException)
            {
                return false;
            }
            catch (SystemException)
            {
                return false;
            }
        }

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        private bool DoesProcessExist(uint processId)
        {
            // Takes a snapshot of all running processes and matches on the ID cast to uint.
            return Process.GetProcesses().Any(x => (uint)x.Id == processId);
        }

        /// <summary>
        /// Each attempt tries the exact title, then the fixed prefix plus the title unless it
        /// already has that prefix, then two searches by window class and partial title. The first
        /// hit gets WM_CLOSE and ends the search. With the defaults, 500 attempts with 10 ms sleeps
        /// poll for about five seconds plus search time.
        /// </summary>
        private void WaitForAndCloseWindow(string title, int attempts = 500, int intervalMs = 10)
        {
            var result = IntPtr.Zero;

            for (var i = 0; i < attempts; i++)
            {
                if (!string.IsNullOrWhiteSpace(title))
                {
                    result = FindWindow(null, title);

                    if (result == IntPtr.Zero && !title.StartsWith("LandeRen - ", StringComparison.Ordinal))
                    {
                        result = FindWindow(null, "LandeRen - " + title);
                    }

                    if (result != IntPtr.Zero)
                    {
                        //We found our window..close it..
                        SendMessage(result, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                        return;
                    }
                }



                // The class-based searches run even when the title is blank, so a denial with any
                // title can close a matching window of those classes.
                result = FindWndHandleByPartialTitle("Microsoft Visual Studio", "\\Microsoft.NET\\Framework64");

                if (result != IntPtr.Zero)
                {
                    //We found our window..close it..
                    SendMessage(result, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                    return;
                }

                result = FindWndHandleByPartialTitle("Command Prompt", "cmd.exe");

                if (result != IntPtr.Zero)
                {
                    //We found our window..close it..
                    SendMessage(result, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                    return;
                }

                Thread.Sleep(intervalMs);
            }
        }

        /// <summary>
        /// FindWindowEx with the previous handle walks all top-level windows of the given class in
        /// turn. Titles are read into a 256-character buffer, so longer titles are cut before the
        /// case-insensitive substring test.
        /// </summary>
        private IntPtr FindWndHandleByPartialTitle(string className, string partialTitle)
        {
            var sb = new StringBuilder();
            IntPtr window = IntPtr.Zero;

            while ((window = FindWindowEx(IntPtr.Zero, window, className, null)) != IntPtr.Zero)
            {
                sb = new StringBuilder(256);
                GetWindowText(window, sb, sb.Capacity);

                if (sb.ToString().IndexOf(partialTitle, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return window;
                }
            }

            return IntPtr.Zero;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed parts are released only when disposing. Disconnect is called only on an Opened
        /// channel, while Close is called whenever a client exists.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _processHandler?.Dispose();
                

                var disconnect = _driverCommSrv != null && _driverCommSrv.State == CommunicationState.Opened;

                if (disconnect)
                {
                    _driverCommSrv.Disconnect();
                }

                _driverCommSrv?.Close();
            }

            // Cleared on both paths, so the finalizer also lets the next GetInstance create a new
            // dispatcher.
            _instance = null;

            _disposed = true;
        }

        ~SrvRequestDispatcher()
        {
            // Runs without the handler and connection teardown, only clearing the shared instance
            // and marking this object disposed.
            Dispose(false);
        }

    }
}
