// Stand-in for CalvaVo's kernel driver (duplex contract IDriverCommunicationService): a process that a person
// or a test names is reported to the connected client through OnProcessCreation; the verdict the client sends
// back through CompleteProcess is printed, and the program is started only when it is allowed.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using CalvaVo.DriverCommService;

namespace ServiceStandIn
{
    /// <summary>
    /// One instance keeps the last connected client's callback and the held map, keyed by Report's
    /// increasing id, which CompleteProcess settles and IsPending searches by held process id.
    /// Report must follow Connect: it gives null when no client is connected, when the callback
    /// throws (which also drops the client) or when no verdict arrives in time, and in each case
    /// removes its entry, so a verdict sent later is ignored.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DriverService : IDriverCommunicationService
    {
        // Ids given to processes held for a verdict (not started yet), above any real process id.
        private const uint FirstHeldProcessId = 0x10000000;
        private readonly ConcurrentDictionary<ulong, (ProcessCreationCtx Ctx, TaskCompletionSource<bool> Verdict)> held =
            new ConcurrentDictionary<ulong, (ProcessCreationCtx, TaskCompletionSource<bool>)>();
        private IDriverCommunicationServiceCallback client;
        private long lastId;
        public TextWriter Out { get; set; } = Console.Out;

        public bool Connect(int threads)
        {
            client = OperationContext.Current.GetCallbackChannel<IDriverCommunicationServiceCallback>();
            Out.WriteLine("driver: client connected ({0} threads)", threads);
            return true;
        }

        public void CompleteProcess(ulong ctxId, bool allow)
        {
            if (held.TryGetValue(ctxId, out var process))
                process.Verdict.TrySetResult(allow);
        }

        public void Disconnect()
        {
            client = null;
            Out.WriteLine("driver: client disconnected");
        }

        public Task<bool> ConnectAsync(int threads) => Task.FromResult(Connect(threads));
        public Task CompleteProcessAsync(ulong ctxId, bool allow) => Task.Run(() => CompleteProcess(ctxId, allow));
        public Task DisconnectAsync() => Task.Run(() => Disconnect());

        public bool IsPending(uint processId) => held.Values.Any(p => p.Ctx.Info.ProcessID == processId);

        // Reports the program at path (started with arguments) to the client; returns its verdict, null when none came.
        public bool? Report(string path, string arguments, TimeSpan timeout)
        {
            string full = Path.GetFullPath(path);
            string parent = Process.GetCurrentProcess().MainModule.FileName;
            ulong id = (ulong)Interlocked.Increment(ref lastId);
            var ctx = new ProcessCreationCtx
            {
                Id = id,
                Info = new ProcessCreationInfo
                {
                    FileType = 0, ProcessID = FirstHeldProcessId + (uint)id, ProcessName = Path.GetFileName(full), ProcessPath = full,
                    ProcessHash = CalvaVoService.Sha256(full), ProcessPublisher = CalvaVoService.Signer(full),
                    CommandLine = "\"" + full + "\"" + (string.IsNullOrEmpty(arguments) ? "" : " " + arguments), FileSize = new FileInfo(full).Length,
                    ParentProcessID = (uint)Process.GetCurrentProcess().Id, ParentProcessName = Path.GetFileName(parent), ParentProcessPath = parent
                }
            };
            Out.WriteLine("driver: reporting {0}: {1} (sha256 {2}, {3} bytes, parent {4})", id, ctx.Info.CommandLine, ctx.Info.ProcessHash, ctx.Info.FileSize, parent);
            var verdict = new TaskCompletionSource<bool>();
            held[id] = (ctx, verdict);
            try
            {
                var callback = client;
                if (callback == null)
                {
                    Out.WriteLine("driver: no client connected; {0} not started", full);
                    return null;
                }
                try
                {
                    callback.OnProcessCreation(ctx);
                }
                catch (Exception ex)
                {
                    client = null;
                    Out.WriteLine("driver: client unreachable ({0}); {1} not started", ex.Message, full);
                    return null;
                }
                if (!verdict.Task.Wait(timeout))
                {
                    Out.WriteLine("driver: no verdict for {0} within {1}; not started", id, timeout);
                    return null;
                }
            }
            finally
            {
                held.TryRemove(id, out _);
            }
            if (!verdict.Task.Result)
            {
                Out.WriteLine("verdict {0}: blocked {1}", id, full);
                return false;
            }
            var started = Process.Start(new ProcessStartInfo(full, arguments ?? "") { UseShellExecute = false });
            Out.WriteLine("verdict {0}: allowed {1}, started (pid {2})", id, full, started.Id);
            return true;
        }
    }
}
