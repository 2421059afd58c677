/*
 * Exercises the SimpleMiniPrompt and MicroPrompt forms by invoking their private handlers through
 * PromptDialogs and answering any message boxes they open. Each test then checks CurrentData's
 * stores, the files written, or the action recorded on the process item. Every test instance
 * points CurrentData's storages and quarantine folder at a fresh temporary folder, so stores start
 * empty. The verdict test skips the forms: it sends a program through the service fixture's driver
 * and the request dispatcher instead.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalvaVo;
using Xunit;
using static Tests.PromptDialogs;

namespace Tests
{
    // The prompts' jobs through their own handlers, on shown forms, with stores of their own and the service stand-in.
    [Collection("Service")]
    public class PromptTests : IDisposable
    {
        private readonly ServiceFixture service;
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder and empty stores.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calvavoprompt" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string file;

        public PromptTests(ServiceFixture service)
        {
            this.service = service;
            // CurrentData's storages are static and shared by every test, so each constructor
            // replaces all three before a prompt or the dispatcher writes to them.
            CurrentData._whitelistStorage = new WhitelistStorage(Path.Combine(folder, "Whitelist.db"));
            CurrentData._commandlineStorage = new CommandLineStorage(Path.Combine(folder, "CommandLine.db"));
            CurrentData._quarantineStorage = new QuarantineStorage(Path.Combine(folder, "Quarantine.db"));
            CurrentData.QuarantinePath = Path.Combine(folder, "Quarantine") + Path.DirectorySeparatorChar;
            file = Path.Combine(folder, "tool.exe");
            // The text is 13 bytes, the same size that Container and the dispatcher context report
            // for the file.
            File.WriteAllText(file, "not a program");
        }

        public void Dispose()
        {
            // Runs pending finalizers before the recursive delete, so objects the test dropped
            // have released whatever their finalizers free inside folder.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(folder, true);
        }

        private static string RM(string key) => CurrentData.RM.GetString(key);

        /// <summary>
        /// Builds a container for rule R1 whose command line defaults to the quoted path, so
        /// Container(path: @"c:\tools\tool.exe") yields "\"c:\tools\tool.exe\"". Calling it again
        /// with the same arguments gives a matching item for whitelist lookups.
        /// </summary>
        private ProcessContainer Container(int fileType = 0, string commandLine = null, string path = null) => new ProcessContainer
        {
            RuleID = "R1",
            newProcess = new ProcessItem(DateTime.Now, CurrentData.CurrentUser, "", fileType, 4242, "tool.exe", path ?? file, "AB12", "", commandLine ?? "\"" + (path ?? file) + "\"",
                13, 1, "explorer.exe", @"c:\windows\explorer.exe", 0, 0, -1, -1, -1, 0, 0, "", -1, -1, -1, -1)
        };

        private static SimpleMiniPrompt Shown(ProcessContainer vc)
        {
            var prompt = new SimpleMiniPrompt(vc);
            // Mono raises Load inside the Show that makes the handle, before the form records its thread: an analysis
            // answered during Load then finds InvokeRequired false on its pool thread and fills the form from there.
            _ = prompt.Handle;
            // Shows the form after the handle exists, then pumps messages with DoEvents so Load
            // and queued messages finish before the test calls a handler; callers dispose the
            // prompt.
            prompt.Show();
            Application.DoEvents();
            return prompt;
        }

        [Fact]
        public void AllowRemembersTheFileOrTheCommandLine() => Ui.Run(() =>
        {
            const string path = @"c:\tools\tool.exe"; // the whitelist keeps Windows paths
            using (SimpleMiniPrompt prompt = Shown(Container(path: path)))
            {
                // not analysed: the prompt asks first
                Assert.Single(Answering(DialogResult.Yes, () => Call(prompt, "lbAllow_Click", null, EventArgs.Empty)));
                // Answering the single confirmation box with Yes closes the prompt with OK and
                // sets AllowsValue.
                Assert.Equal(DialogResult.OK, prompt.DialogResult);
                Assert.True(prompt.AllowsValue);
            }
            Assert.True(CurrentData._whitelistStorage.DoesProcessExists(Container(path: path).newProcess));

            const string commandLine = "cmd.exe /c tool.exe --all";
            // With file type 2 and a command line, Allow is expected to store the command line;
            // the fresh store then holds exactly that one entry.
            using (SimpleMiniPrompt prompt = Shown(Container(2, commandLine)))
                Answering(DialogResult.Yes, () => Call(prompt, "lbAllow_Click", null, EventArgs.Empty));
            Assert.Equal(new[] { commandLine }, CurrentData.GetAllowCommandLinesOnly());
        });

        [Fact]
        public void BlockAndTheFadedOutCountdownBlock() => Ui.Run(() =>
        {
            ProcessContainer blocked = Container(), faded = Container();
            using (SimpleMiniPrompt prompt = Shown(blocked))
            {
                // Block closes the prompt with Cancel and records the Blocked text as the action,
                // without whitelisting the process.
                Call(prompt, "lbBlock_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.Cancel, prompt.DialogResult);
            }
            using (SimpleMiniPrompt prompt = Shown(faded))
            {
                // When the prompt has faded out completely, the countdown tick blocks it and
                // records AutoBlocked rather than Blocked.
                prompt.Opacity = 0d;
                Call(prompt, "SimpleMiniPromCount_Tick", null, EventArgs.Empty);
                Assert.Equal(DialogResult.Cancel, prompt.DialogResult);
            }
            Assert.Equal(RM("Blocked"), blocked.newProcess.Action);
            Assert.Equal(RM("AutoBlocked"), faded.newProcess.Action);
            Assert.False(CurrentData._whitelistStorage.DoesProcessExists(blocked.newProcess));
        });

        [Fact]
        public void QuarantineLogsTheFileAndTheServiceMovesIt() => Ui.Run(() =>
        {
            using (SimpleMiniPrompt prompt = Shown(Container()))
                Call(prompt, "lbQuarantine_Click", null, EventArgs.Empty);

            DataRow row = CurrentData._quarantineStorage.GetQuarantineLogTable().Rows.Cast<DataRow>().Single();
            Assert.Equal(file, (string)row["ProcessPath"]);
            // The service moves the file, so Until pumps messages for up to ten seconds until
            // tool.exe is gone from folder and sits in QuarantinePath as tool.exe.quarantine.
            Assert.True(Until(() => File.Exists(Path.Combine(CurrentData.QuarantinePath, "tool.exe.quarantine")) && !File.Exists(file)));
        });

        [Fact]
        public void SandboxWritesTheConfigurationAndCopiesTheFile() => Ui.Run(() =>
        {
            // Points USERPROFILE at the temp folder so the sandbox files land in
            // folder\Documents\Sandbox, and marks the feature installed so the handler goes ahead.
            Environment.SetEnvironmentVariable("USERPROFILE", folder);
            CurrentData.WindowsSandboxIsInstalled = true;
            ProcessContainer vc = Container();
            using (SimpleMiniPrompt prompt = Shown(vc))
                Call(prompt, "pbSandbox_Click", null, EventArgs.Empty);

            string sandbox = Path.Combine(folder, "Documents", "Sandbox");
            string wsb = File.ReadAllText(Directory.GetFiles(sandbox, "*.wsb").Single());
            Assert.Contains(@"\Sandbox\tool.exe</Command>", wsb);
            Assert.Contains("<Networking>Disable</Networking>", wsb);
            Assert.True(File.Exists(Path.Combine(sandbox, "tool.exe")));
            Assert.Equal(RM("Sandboxed"), vc.newProcess.Action);

            // a link opened in the sandboxed browser needs the network
            WindowsSandbox.RunInWindowsSandbox(Container(), "https://example.com/");
            // Passing a URL makes the configuration start msedge.exe with it and enables
            // networking, unlike the file run above; Single also requires that only one .wsb file
            // remains.
            wsb = File.ReadAllText(Directory.GetFiles(sandbox, "*.wsb").Single());
            Assert.Contains("msedge.exe https://example.com/</Command>", wsb);
            Assert.Contains("<Networking>Enable</Networking>", wsb);
        });

        [Fact]
        public void DetailsToggle() => Ui.Run(() =>
        {
            using (SimpleMiniPrompt prompt = Shown(Container()))
            {
                // A second click returns to the collapsed height, so the handler toggles; while
                // expanded, the link text reads Less.
                Call(prompt, "lbMoreInfo_Click", null, EventArgs.Empty);
                Assert.Equal(370, prompt.Height);
                Assert.Equal(RM("Less"), prompt.lbMoreInfo.Text);
                Call(prompt, "lbMoreInfo_Click", null, EventArgs.Empty);
                Assert.Equal(105, prompt.Height);
            }
        });

        [Fact]
        public void AnalysisComesBackUnavailable() => Ui.Run(() =>
        {
            ProcessContainer vc = Container();
            // The internet and file-type flags let the prompt start an analysis; Until waits for
            // the verdict label to read AnalysisUnavailable.
            vc.InternetIsActive = true;
            vc.SiriusFileType = true;
            using (SimpleMiniPrompt prompt = Shown(vc))
                Assert.True(Until(() => prompt.lbVerdict.Text == RM("AnalysisUnavailable")));
            Assert.Equal(-2500, vc.newProcess.SiriusLLMResult);
        });

        // The driver stand-in reports a program; the verdict comes back through the dispatcher and the handler.
        private bool? Reported(string path) => service.Host.Driver.Report(path, "", TimeSpan.FromSeconds(30));

        [Fact]
        public void VerdictFollowsLockdownWhitelistAndExclusions()
        {
            // A shell script marked executable gives the driver something it can run under Unix.
            string script = Path.Combine(folder, "tool.sh");
            File.WriteAllText(script, "#!/bin/sh\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            // Creates the dispatcher before the first report, since the verdict comes back through
            // it.
            SrvRequestDispatcher.GetInstance();
            try
            {
                CurrentData.KernelLockdown = false;
                Assert.True(Reported(script));
                // the handler learns what it allowed (the whitelist keeps Windows paths)
                SrvRequestDispatcher.GetInstance().HandleProcess(new CalvaVo.DriverCommService.ProcessCreationCtx { Id = 99, Info = new CalvaVo.DriverCommService.ProcessCreationInfo
                    { ProcessName = "tool.exe", ProcessPath = @"c:\tools\tool.exe", ProcessHash = "AB12", ProcessPublisher = "", CommandLine = @"c:\tools\tool.exe", FileSize = 13, ParentProcessName = "explorer.exe", ParentProcessPath = @"c:\windows\explorer.exe" } });
                // After HandleProcess runs, the whitelist holds the process, which a container
                // with the same Windows path finds again.
                Assert.True(CurrentData._whitelistStorage.DoesProcessExists(Container(path: @"c:\tools\tool.exe").newProcess));

                CurrentData.KernelLockdown = true;
                // With lockdown on, a program that is not listed is blocked, and the service's
                // event log names its path.
                Assert.False(Reported(script));
                Assert.Contains("Process: " + script, service.Read("eventlog.txt"));

                // A Defender path exclusion on folder lets the script through under lockdown;
                // deleting it right away leaves the next step depending on the whitelist alone.
                service.Host.Service.Registry.Write(@"SOFTWARE\Microsoft\Windows Defender\Exclusions\Paths", folder, 0, 4);
                Assert.True(Reported(script));
                service.Host.Service.Registry.Delete(@"SOFTWARE\Microsoft\Windows Defender\Exclusions\Paths", folder);

                // A whitelist entry with the script's path and the hash CSM computes for it allows
                // the script under lockdown.
                CurrentData._whitelistStorage.AddProcess(new ProcessItem(DateTime.Now, "", "Allowed", 0, 1, "tool.sh", script, CSM.Get().GetGUIProcessHash(script), "", "\"" + script + "\"", 10, 1, "mono", Process.GetCurrentProcess().MainModule.FileName, 0, 0, -1, -1, -1, 0, 0, "", -1, -1, -1, -1));
                Assert.True(Reported(script));
            }
            finally
            {
                // KernelLockdown is static, so it is reset even when an assertion fails; otherwise
                // later tests would run locked down.
                CurrentData.KernelLockdown = false;
            }
        }

        [Fact]
        public void MicroPromptReturnsTheChoice() => Ui.Run(() =>
        {
            // Each row names a handler and the allow and sandbox flags it should leave;
            // PnBlock_Click is expected to set the sandbox flag, and every handler hides the form.
            foreach (var (handler, allow, sandbox) in new[] { ("PnAllow_Click", true, false), ("PnBlock_Click", false, true), ("BtnClose_Click", false, false) })
                using (var micro = new MicroPrompt(new ProcessContainer()))
                {
                    micro.Show();
                    Call(micro, handler, null, EventArgs.Empty);
                    Assert.Equal(allow, micro.allowsValue);
                    Assert.Equal(sandbox, micro.runinsandboxValue);
                    Assert.False(micro.Visible);
                }
        });

        [Fact]
        public void MicroPromptStaysWhereItIsMovedWhenRepainted() => Ui.Run(() =>
        {
            using (var micro = new MicroPrompt(new ProcessContainer()))
            {
                micro.Show();
                Application.DoEvents();
                // The icon is captured after the first paint so Assert.Same can show that
                // repainting keeps the same Image object.
                object icon = ((PictureBox)Field(micro, "pbAppIcon")).Image;
                micro.Left += 100;
                int left = micro.Left;
                micro.Refresh();
                Application.DoEvents();
                Assert.Equal(left, micro.Left);
                Assert.Same(icon, ((PictureBox)Field(micro, "pbAppIcon")).Image);
            }
        });
    }
}
