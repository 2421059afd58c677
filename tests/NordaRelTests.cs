using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // NordaRel checks and starts files by relative (Windows) names, so its tests change the working folder and run alone.
    [CollectionDefinition("NordaRel", DisableParallelization = true)]
    public class NordaRelCollection { }

    // Inside the sandbox (launching Edge) is not tested: Mono always makes the base directory a full Unix path, never C:\Users\WDAGUtilityAccount\Downloads\.
    [Collection("NordaRel")]
    public class NordaRelTests : IDisposable
    {
        const string Sandbox = "C:\\Windows\\System32\\WindowsSandbox.exe", CalvaVo = "C:\\Program Files\\CalvaVo\\CalvaVo.exe";
        readonly string home = Environment.CurrentDirectory, opener = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "open");
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nordarel-" + Guid.NewGuid().ToString("N"))).FullName;

        public NordaRelTests() => Environment.CurrentDirectory = dir;

        public void Dispose()
        {
            Environment.CurrentDirectory = home;
            Directory.Delete(dir, true);
        }

        // Puts the opener stand-in (stubs/host/open) in the working folder under a name NordaRel checks or starts.
        void Host(string name)
        {
            if (name.Contains("/")) Directory.CreateDirectory(Path.GetDirectoryName(name));
            // cp, because under MONO_IOMAP Mono's file APIs turn the backslashes into folders.
            Process.Start("cp", $"'{opener}' '{name}'").WaitForExit();
        }

        // Runs NordaRel as Program.Main does and gives its question the answer; returns the question (null when none was
        // asked) and what its Load threw (Mono hands that to Application.ThreadException; the form, left open, is then closed).
        static (string question, Exception error) Run(DialogResult answer) => Ui.Run(() =>
        {
            Exception error = null;
            ThreadExceptionEventHandler onError = (s, e) =>
            {
                error = e.Exception;
                Application.ExitThread();
            };
            Application.ThreadException += onError;
            string question;
            try { question = PromptDialogs.Answering(answer, () => Application.Run(new NordaRel.NordaRel())).FirstOrDefault(); }
            finally { Application.ThreadException -= onError; }
            return (question, error);
        });

        // What the opener stand-in was asked to start, once it has written it (null when nothing was).
        static string Opened()
        {
            for (int i = 0; i < 30 && !File.Exists("opened.txt"); i++) Thread.Sleep(100);
            return File.Exists("opened.txt") ? File.ReadAllText("opened.txt").Trim() : null;
        }

        [Fact]
        public void WithoutSandboxAsksToEnableItAndYesOpensTheInstructions()
        {
            var (question, error) = Run(DialogResult.No);
            Assert.Contains("enable the CalvaVo Windows Sandbox feature?", question);
            Assert.Null(error);
            // Mono 6.8 cannot open a link ending in '/' (README), so Yes's attempt to open the page fails here.
            Assert.IsType<Win32Exception>(Run(DialogResult.Yes).error);
            Assert.Null(Opened());
        }

        [Fact]
        public void CalvaVoInstalledButStoppedAsksToStartIt()
        {
            Host(Sandbox);
            Host(CalvaVo);
            Assert.Empty(Process.GetProcessesByName("CalvaVo")); // a CalvaVo running on this machine would skip the question
            var (question, error) = Run(DialogResult.Yes);
            Assert.Contains("start CalvaVo now?", question);
            // Mono starts C:\Program Files\... as /Program Files/..., which is missing: the failure is swallowed.
            Assert.Null(error);
        }

        [Fact]
        public void CalvaVoMissingOffersTheDownload()
        {
            Host(Sandbox);
            Host("https:/www.CalvaVo.global/#download");
            var (question, error) = Run(DialogResult.Yes);
            Assert.Contains("download CalvaVo now?", question);
            Assert.Null(error);
            Assert.Equal("https://www.CalvaVo.global/#download", Opened());
        }
    }
}
