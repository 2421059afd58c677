/*
 * Helper members of the main form that refresh status controls, send Defender, WDAC and firewall
 * settings through the service client, show the quarantine table, and handle dropped files and the
 * scan button. Dropped files go into fileQueue, and queueLock with isProcessingQueue lets only one
 * drop start AsCRunTestProgram. scanCancellation being non-null marks a running scan: a click
 * cancels it, and ResetScanButtonAppearance clears it. The audit-whitelist build attaches its
 * BackgroundWorker handlers for one run and detaches them when that run completes.
 * ScanLocationBuildState carries the scan paths and the build result, and forwards display steps
 * to the form.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace CalvaVo
{
    internal partial class CalvaVoMain : Form
    {
        private delegate void AddResultDelegate(string path, bool isChecked);

        private Color defaultColor = Color.FromArgb(64, 64, 64);
        private Color alertColor = Color.FromArgb(0, 120, 215);
        private Color updatingColor = Color.DarkOrange;
        private Color normalColor = Color.Gray;
        private Color highlightColor = Color.FromArgb(0, 120, 215);
        private Color activeModeColor = Color.FromArgb(0, 120, 215);
        private Color inactiveModeColor = Color.Gray;
        private Color selectedMenuColor = Color.FromArgb(0, 120, 215);

        private bool handlersEnabled;

        private bool agq;
        private int wdacRestoreState = -1;
        private int wdacMode;

        /// <summary>
        /// The queue is concurrent so drops can add paths while queued files are taken out
        /// elsewhere; isProcessingQueue is read and set only under queueLock.
        /// </summary>
        private readonly ConcurrentQueue<string> fileQueue = new ConcurrentQueue<string>();
        private readonly object queueLock = new object();
        private bool isProcessingQueue;
        /// <summary>
        /// Doubles as the "scan running" flag for tsStrip_Click: it is non-null while a scan runs
        /// and is set back to null in ResetScanButtonAppearance.
        /// </summary>
        private CancellationTokenSource scanCancellation;

        /// <summary>
        /// The service call runs on a thread-pool thread, and CSM.Get hands that thread its own
        /// client, so this never shares the UI thread's client.
        /// </summary>
        private Task<bool> ExecuteCommandAsync(string command, int timeout)
        {
            return Task.Run(() => CSM.Get().RunPS(command, timeout));
        }

        /// <summary>
        /// The message box blocks the UI thread and the returned task has already completed. Type 0
        /// shows the question icon and any other type shows the warning icon.
        /// </summary>
        private Task<bool> ShowPromptAsync(string message, int type)
        {
            return Task.FromResult(MessageBox.Show(this, message, this.Text, MessageBoxButtons.YesNo, type == 0 ? MessageBoxIcon.Question : MessageBoxIcon.Warning) == DialogResult.Yes);
        }

        private string GetDisabledSettingsSummary()
        {
            // The header line is always present, so the result is never empty even when all three
            // checks are enabled; callers must test the settings themselves to know whether
            // anything differs.
            string summary = "The following settings differ from the recommended settings:\n";
            if (!CurrentData.RealtimeProtectionEnabled())
            {
                summary += "- Real-time protection is set to 'Disabled'\n";
            }
            if (!CurrentData.BehaviorMonitoringEnabled())
            {
                summary += "- Behavior monitoring is set to 'Disabled'\n";
            }
            if (!CurrentData.BlockAtFirstSightEnabled())
            {
                summary += "- Block at first sight is set to 'Disabled'\n";
            }
            return summary;
        }

        // the Defender command's hidden start
        private string GetDefenderCommandPrefix()
        {
            return string.Empty;
        }

        private void SetNotificationPanelVisible(bool isVisible)
        {
            if (isVisible)
            {
                this.pnlNotify.BringToFront();
            }
            else
            {
                this.pnlNotify.SendToBack();
            }
        }

        private void RefreshStatus()
        {
            this.LoadCurrentSettings(false);
        }

        private void UpdateProtectionStatus()
        {
            // The mode label uses the active colour only when real-time protection, cloud
            // protection and the firewall are all checked.
            this.lblActiveMode.ForeColor = this.chkRealtimeProtection.Checked && this.chkCloudDeliveredProtection.Checked && this.chkWindowsFirewall.Checked ? this.activeModeColor : this.inactiveModeColor;
        }

        private void SetControlledFolderAccessOptionsEnabled(bool enabled)
        {
            this.lblControlledFolderAccessAuditMode.Enabled = enabled;
            this.lblControlledFolderAccessBlockDiskModification.Enabled = enabled;
        }

        private void SetSampleSubmissionOptionsEnabled(bool enabled)
        {
            this.lblSendSafeSamples.Enabled = enabled;
            this.lblSendAllSamples.Enabled = enabled;
            this.lblAlwaysPrompt.Enabled = enabled;
        }

        private void RefreshPrivacyOptions()
        {
            // Privacy mode only disables the sample-submission checkbox; its checked state is left
            // as it is.
            this.chkAutomaticSampleSubmission.Enabled = !this.chkPrivacyMode.Checked;
        }

        /// <summary>
        /// Writes the inverse of enabled as a value of kind 4, which is RegistryValueKind.DWord:
        /// enabled writes 0 and disabled writes 1. SetPassiveMode below uses the same kind, with
        /// passive written as 1.
        /// </summary>
        private void UpdateQuickScanPolicy(bool enabled)
        {
            // key and value names hidden, as in the other Defender writes
            CSM.Get().WriteHKLMRegistryValue(string.Empty, string.Empty, enabled ? 0 : 1, 4);
        }

        private void SetPassiveMode(bool passive)
        {
            // key and value names hidden
            CSM.Get().WriteHKLMRegistryValue(string.Empty, string.Empty, passive ? 1 : 0, 4);
            this.lblPassiveMode.ForeColor = passive ? this.activeModeColor : this.inactiveModeColor;
        }

        private async void ApplyAsrSettings(bool apply)
        {
            // When apply is false, nothing is sent.
            if (!apply)
            {
                return;
            }
            // Maps each combo index to an action value by position: index 0 to 3 gives 0, 1, 2 and
            // 6. Because of the clamp below, no selection (-1) gives 0 and an index above 3 gives
            // 6.
            int[] actions = { 0, 1, 2, 6 };
            ComboBox[] rules = { this.cmbAsrRule1, this.cmbAsrRule2, this.cmbAsrRule3, this.cmbAsrRule4, this.cmbAsrRule5, this.cmbAsrRule6, this.cmbAsrRule7, this.cmbAsrRule8,
                this.cmbAsrRule9, this.cmbAsrRule10, this.cmbAsrRule11, this.cmbAsrRule12, this.cmbAsrRule13, this.cmbAsrRule14, this.cmbAsrRule15, this.cmbAsrRule16 };
            string[] ids = { CurrentData.ASRRule1, CurrentData.ASRRule2, CurrentData.ASRRule3, CurrentData.ASRRule4, CurrentData.ASRRule5, CurrentData.ASRRule6, CurrentData.ASRRule7, CurrentData.ASRRule8,
                CurrentData.ASRRule9, CurrentData.ASRRule10, CurrentData.ASRRule11, CurrentData.ASRRule12, CurrentData.ASRRule13, CurrentData.ASRRule14, CurrentData.ASRRule15, CurrentData.ASRRule16 };
            // The command is the 16 rule ids joined by commas, a space, then the 16 action values
            // joined by commas, paired by position. Callers cannot await this async void method,
            // so its completion is not observed.
            await this.ExecuteCommandAsync(this.GetDefenderCommandPrefix() + string.Join(",", ids) +
                " " + string.Join(",", rules.Select(rule => actions[Math.Max(0, Math.Min(3, rule.SelectedIndex))])), 0);
        }

        private void UpdateWdacDisplay(bool enabled)
        {
            this.chkWdacUserPrompts.Enabled = enabled;
            this.cmbWdacPolicyUpdate.Enabled = enabled;
            this.btnBuildWdacPolicy.Enabled = enabled;
        }

        private void UpdateWdacDisplay()
        {
            // The WDAC controls are usable only while kernel lockdown is checked and no policy
            // update or policy build is in progress.
            this.UpdateWdacDisplay(this.chkKernelLockdown.Checked && !CurrentData.WDACPolicyUpdating && !CurrentData.BuildingWDACPolicy);
        }

        private void UpdateWdacStatusDisplay()
        {
            // Status 1 shows Block, 2 or above shows Audit, and anything else shows Disabled. Only
            // status 0 gets alertColor, so -1 shows Disabled in the default colour.
            this.wdacStatusLabel.Text = CurrentData.RM.GetString(CurrentData.WDACStatus == 1 ? "Block" : CurrentData.WDACStatus >= 2 ? "Audit" : "Disabled");
            this.wdacStatusLabel.ForeColor = CurrentData.WDACStatus == 0 ? this.alertColor : this.defaultColor;
        }

        private void BeginWdacUpdate()
        {
            this.wdacProgress.Visible = true;
            this.UpdateWdacDisplay(false);
        }

        private void EndWdacUpdate()
        {
            // The progress indicator is hidden and disabled before the status and the control
            // availability are evaluated again.
            this.wdacProgress.Visible = false;
            this.wdacProgress.Enabled = false;
            this.UpdateWdacStatusDisplay();
            this.UpdateWdacDisplay();
        }

        private void ShowPolicyUpdatingMessage()
        {
            MessageBox.Show(this, CurrentData.RM.GetString("WDACPolicyUpdating"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ShowAnalyzingOnBuildButton()
        {
            this.btnBuildWdacPolicy.Texts = CurrentData.RM.GetString("Analyzing");
        }

        private void ShowPolicyResult(bool result)
        {
            MessageBox.Show(this, CurrentData.RM.GetString(result ? "Policy_update_complete" : "Unable"), this.Text, MessageBoxButtons.OK, result ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        // Builds the policy from the processes the whitelist recorded within the chosen period (days is negative).
        private void BackgroundWorkerAuditWhitelistHandler(int wdacStatus, int days)
        {
            // A negative days value goes back in time: -7 keeps the paths recorded since a week
            // ago.
            string[] paths = CurrentData._whitelistStorage.GetProcessPathsSince(DateTime.Now.AddDays(days));
            DoWorkEventHandler work = (s, e) => e.Result = CSM.Get().AutoBuildPolicy(paths, CurrentData.PreferRule);
            // done is declared as null first so the lambda can name itself and unsubscribe.
            // Detaching both handlers on completion keeps repeated builds from stacking handlers
            // and running AutoBuildPolicy more than once.
            RunWorkerCompletedEventHandler done = null;
            done = (s, e) =>
            {
                this.bgwAuditWhitelist.DoWork -= work;
                this.bgwAuditWhitelist.RunWorkerCompleted -= done;
                // The wdacStatus given by the caller is applied again after the build, whether it
                // succeeded or failed.
                CSM.Get().WDACLockdown(wdacStatus);
                // e.Error is tested first because BackgroundWorker throws on reading Result when
                // DoWork threw.
                this.ShowPolicyResult(e.Error == null && (bool)e.Result);
                this.btnBuildWdacPolicy.Texts = CurrentData.RM.GetString("WGS_2");
                this.cmbAuditPeriod.ForeColor = this.defaultColor;
                this.btnClose.Visible = false;
                this.lblPolicyBuilding.Enabled = false;
                CurrentData.WDACPolicyUpdating = false;
                CurrentData.BuildingWDACPolicy = false;
                this.RefreshStatus();
            };
            this.bgwAuditWhitelist.DoWork += work;
            this.bgwAuditWhitelist.RunWorkerCompleted += done;
            // BackgroundWorker rejects RunWorkerAsync while busy, so this must not be called while
            // a build is still running.
            this.bgwAuditWhitelist.RunWorkerAsync();
        }

        /// <summary>
        /// Holds the owner form, the scan paths and the build result for one build. BuildPolicy
        /// calls the service through the calling thread's client and stores the result; the other
        /// methods touch controls, so they belong on the UI thread. ShowAnalyzing and
        /// ShowAnalyzingForChosenPath do the same thing.
        /// </summary>
        private sealed class ScanLocationBuildState
        {
            public CalvaVoMain owner;
            public bool result;
            public string[] scanPaths;

            internal void ShowPolicyUpdating()
            {
                this.owner.ShowPolicyUpdatingMessage();
            }

            internal void ShowAnalyzing()
            {
                this.owner.ShowAnalyzingOnBuildButton();
            }

            internal void ShowAnalyzingForChosenPath()
            {
                this.owner.ShowAnalyzingOnBuildButton();
            }

            internal void BuildPolicy()
            {
                this.result = CSM.Get().AutoBuildPolicy(this.scanPaths, CurrentData.PreferRule);
            }

            internal void ShowPolicySucceeded()
            {
                this.owner.ShowPolicyResult(true);
            }

            internal void ShowPolicyFailed()
            {
                this.owner.ShowPolicyResult(false);
            }

            internal void RestoreBuildButtonText()
            {
                this.owner.btnBuildWdacPolicy.Texts = CurrentData.RM.GetString("WGS_2");
            }

            internal void StartWdacUpdate()
            {
                this.owner.BeginWdacUpdate();
            }

            internal void FinishWdacUpdate()
            {
                this.owner.EndWdacUpdate();
            }
        }

        private void loadQuarantineWindow()
        {
            DataTable table = CurrentData._quarantineStorage.GetQuarantineLogTable();
            if (table.Columns.Contains("ProcessPath") && table.Columns.Contains("ProcessHash"))
            {
                table.Columns["ProcessPath"].SetOrdinal(0);
                table.Columns["ProcessHash"].SetOrdinal(1);
            }
            this.dgvQuarantine.DataSource = table;
        }

        private void setQuarantineNoti()
        {
            this.loadQuarantineWindow();
            this.SetNotificationPanelVisible(true);
        }

        private void execute2FaHelpLink(int value)
        {
            // ShowDialog blocks until the dialog closes, and the using block disposes it
            // afterwards.
            using (LoginDialog dialog = new LoginDialog(string.Empty, string.Empty, false))
            {
                dialog.ShowDialog(this);
            }
        }

        private bool OpenPassword(bool value)
        {
            string password = CurrentData.PasswordValue();
            // An empty stored password grants access without asking.
            if (password.Length == 0)
            {
                return true;
            }
            // The typed text must match exactly, case included. A cancelled InputBox returns an
            // empty string, which can't match the non-empty password here, so cancelling denies
            // access.
            return Interaction.InputBox(CurrentData.RM.GetString("Please_Enter_CalvaVo_Password"), CurrentData.RM.GetString("CalvaVo_Password")) == password;
        }

        private void AddResult(string path, bool isChecked)
        {
            // Nodes are keyed by their path, so dropping the same path again adds nothing.
            // ContainsKey searches only the top-level nodes.
            if (!this.lstFolders.Nodes.ContainsKey(path))
            {
                this.lstFolders.Nodes.Add(new TreeNode(path) { Name = path, Tag = path, Checked = isChecked });
            }
        }

        /// <summary>
        /// Depth-first walk that keeps every node with a Tag, parents before their children;
        /// AddResult sets Tag to the path, so those are the added entries.
        /// </summary>
        private void AddResultNodes(TreeNodeCollection nodes, List<TreeNode> result)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null)
                {
                    result.Add(node);
                }
                this.AddResultNodes(node.Nodes, result);
            }
        }

        private void lstFolders_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted; any other data shows the no-drop cursor.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void lstFolders_DragDrop(object sender, DragEventArgs e)
        {
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                this.newDragDrop(path);
            }
        }

        // A file dropped on the window is queued and run through the prompt (AttemptToRunFile) by AsCRunTestProgram.
        private void CalvaVoMain_DragDrop(object sender, DragEventArgs e)
        {
            // Every path is queued first. Only a drop that finds no processing under way marks
            // processing and starts AsCRunTestProgram; a drop during processing just enqueues.
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                this.fileQueue.Enqueue(path);
            }
            lock (this.queueLock)
            {
                if (this.isProcessingQueue)
                {
                    return;
                }
                this.isProcessingQueue = true;
            }
            this.AsCRunTestProgram(true);
        }

        private async void tsStrip_Click(object sender, EventArgs e)
        {
            // One click handler is both stop and start: it cancels the running scan, or starts a
            // new one when none is running.
            if (this.scanCancellation != null)
            {
                this.scanCancellation.Cancel();
            }
            else
            {
                await this.PerformScanning();
            }
        }

        private void UpdateScanStatus(string text)
        {
            this.statusLabel.Texts = text;
        }

        private void ShowScanProgress(string text)
        {
            this.UpdateScanStatus(text);
        }

        private void ResetScanButtonAppearance(int scanResult)
        {
            // Clearing the token marks that no scan is running, so the next click starts a new
            // one.
            this.scanCancellation = null;
            this.lblScanStrip.Height = 0;
            this.lstFolders.Visible = true;
            this.lblScanningComment.Visible = true;
            // Only result 0 shows the scan error. Any other value, such as 1 for a scan that ran
            // or -1 from AV.Start for one cancelled before it ran, shows the database item text.
            this.UpdateScanStatus(scanResult == 0 ? CurrentData.RM.GetString("Error_performing_scan") : this.lblDBItems.Text);
        }

        private void OnScanCompleted(int exitCode)
        {
            this.ResetScanButtonAppearance(exitCode);
        }

        private int RunPSCommand(string command)
        {
            // Maps the service result to 1 or 0, the same convention OnScanCompleted treats 0 as
            // failure in.
            return CSM.Get().RunPS(command, 0) ? 1 : 0;
        }

        private bool RunDscGet(string command, int timeout)
        {
            return CSM.Get().RunPS(command, timeout);
        }

        private bool RunDscSet(string command, int timeout)
        {
            return CSM.Get().RunPS(command, timeout);
        }

        private void ProcessQueuedFile(string filePath, bool runFile)
        {
            // Invoke runs the work on the UI thread and blocks the calling thread until it
            // finishes, since both branches change controls. runFile true sends the file to the
            // run prompt; false adds it to the folder list.
            this.Invoke(new Action(() =>
            {
                if (runFile)
                {
                    this.AttemptToRunFile(filePath);
                }
                else
                {
                    this.newDragDrop(filePath);
                }
            }));
        }

        private void RestartFirewall()
        {
            // The firewall is disabled first and then enabled, both through this thread's service
            // client.
            CSM.Get().EnableWindowsFirewall(false);
            CSM.Get().EnableWindowsFirewall(true);
        }
    }
}
