using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    // Every test that shows a form runs its body (and its constructor's and Dispose's) on this one long-lived STA thread.
    // Mono's WindowsFormsSynchronizationContext sends every continuation after an await to the thread that first made
    // it: here that is this thread, which pumps its messages between bodies, so a window's async handlers resume.
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> bodies = new BlockingCollection<Action>();
        // What ended the thread (the display could not be opened, a handler threw between bodies): the test host lets a
        // background thread die silently, and every body after it would wait for ever.
        private static ExceptionDispatchInfo stopped;

        static Ui()
        {
            var thread = new Thread(() =>
            {
                try
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    while (true)
                    {
                        if (bodies.TryTake(out Action body, 20))
                            body();
                        Application.DoEvents();
                    }
                }
                catch (Exception e)
                {
                    stopped = ExceptionDispatchInfo.Capture(e);
                }
            }) { IsBackground = true, Name = "Tests UI" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        internal static void Run(Action body)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                bodies.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                while (!done.Wait(100))
                    stopped?.Throw();
            }
            error?.Throw();
        }

        internal static T Run<T>(Func<T> body)
        {
            T result = default;
            Run(() => { result = body(); });
            return result;
        }
    }
}
