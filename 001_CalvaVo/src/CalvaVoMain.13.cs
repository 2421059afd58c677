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
        private Color ahg = Color.FromArgb(0, 120, 215);
        private Color ahd => defaultColor;
        private Color ahe => alertColor;
        private Color ahh => updatingColor;

        private bool handlersEnabled;
        private bool agu { get => handlersEnabled; set => handlersEnabled = value; }
        private bool handleEvents { get => handlersEnabled; set => handlersEnabled = value; }
        private bool agq;
        private int agj = -1;
        private int wdacMode;
        private double windowOpacity => Opacity;

        private readonly ConcurrentQueue<string> fileQueue = new ConcurrentQueue<string>();
        private readonly object queueLock = new object();
        private bool isProcessingQueue;
        private CancellationTokenSource scanCancellation;
        private CancellationTokenSource CancellationTokenSource { get => scanCancellation; set => scanCancellation = value; }

        private Task<bool> ExecuteCommandAsync(string command, int timeout) => Task.Run(() => CSM.Get().RunPS(command, timeout));

        private Task<bool> awe(string command, int timeout) => ExecuteCommandAsync(command, timeout);

        private void awe(bool reload)
        {
            if (reload)
                RefreshStatus();
        }

        private Task<bool> ShowPromptAsync(string message, int type) =>
            Task.FromResult(MessageBox.Show(this, message, Text, MessageBoxButtons.YesNo, type == 0 ? MessageBoxIcon.Question : MessageBoxIcon.Warning) == DialogResult.Yes);

        private string GetDisabledSettingsSummary()
        {
            string summary = "The following settings differ from the recommended settings:\n";
            if (!CurrentData.RealtimeProtectionEnabled())
                summary += "- Real-time protection is set to 'Disabled'\n";
            if (!CurrentData.BehaviorMonitoringEnabled())
                summary += "- Behavior monitoring is set to 'Disabled'\n";
            if (!CurrentData.BlockAtFirstSightEnabled())
                summary += "- Block at first sight is set to 'Disabled'\n";
            return summary;
        }

        private string awo() => string.Empty; // the Defender command's hidden start

        private void awf(bool isVisible)
        {
            if (isVisible)
                avd.BringToFront();
            else
                avd.SendToBack();
        }

        private void axi(bool value) => SetControlledFolderAccessOptionsEnabled(value);

        private void SetControlsEnabled(bool enabled) => SetControlledFolderAccessOptionsEnabled(enabled);

        private void awz() => RefreshStatus();

        private void RefreshStatus() => LoadCurrentSettings(false);

        private void awi() => UpdateWdacStatusDisplay();

        private void axf() => loadQuarantineWindow();

        private void ayf() => LoadLanguageSelection();

        private void ayg() => UpdateProtectionStatus();

        private void ayh() => UpdateWdacDisplay();

        private void Culturing() => aye();

        private void UpdateProtectionStatus() =>
            lblActiveMode.ForeColor = chkRealtimeProtection.Checked && chkCloudDeliveredProtection.Checked && chkWindowsFirewall.Checked ? activeModeColor : inactiveModeColor;

        private void SetControlledFolderAccessOptionsEnabled(bool enabled)
        {
            lblControlledFolderAccessAuditMode.Enabled = enabled;
            lblControlledFolderAccessBlockDiskModification.Enabled = enabled;
        }

        private void SetSampleSubmissionOptionsEnabled(bool enabled)
        {
            lblSendSafeSamples.Enabled = enabled;
            lblSendAllSamples.Enabled = enabled;
            lblAlwaysPrompt.Enabled = enabled;
        }

        private void RefreshPrivacyOptions() => chkAutomaticSampleSubmission.Enabled = !chkPrivacyMode.Checked;

        private void UpdateQuickScanPolicy(bool enabled) =>
            CSM.Get().WriteHKLMRegistryValue(string.Empty, string.Empty, enabled ? 0 : 1, 4); // key and value names hidden, as in the other Defender writes

        private void SetPassiveMode(bool passive)
        {
            CSM.Get().WriteHKLMRegistryValue(string.Empty, string.Empty, passive ? 1 : 0, 4); // key and value names hidden
            lblPassiveMode.ForeColor = passive ? activeModeColor : inactiveModeColor;
        }

        private async void ApplyAsrSettings(bool apply)
        {
            if (!apply)
                return;
            int[] actions = { 0, 1, 2, 6 };
            ComboBox[] rules = { asrRule1ComboBox, asrRule2ComboBox, asrRule3ComboBox, asrRule4ComboBox, asrRule5ComboBox, asrRule6ComboBox, asrRule7ComboBox, asrRule8ComboBox,
                asrRule9ComboBox, asrRule10ComboBox, asrRule11ComboBox, asrRule12ComboBox, asrRule13ComboBox, asrRule14ComboBox, asrRule15ComboBox, asrRule16ComboBox };
            string[] ids = { CurrentData.ASRRule1, CurrentData.ASRRule2, CurrentData.ASRRule3, CurrentData.ASRRule4, CurrentData.ASRRule5, CurrentData.ASRRule6, CurrentData.ASRRule7, CurrentData.ASRRule8,
                CurrentData.ASRRule9, CurrentData.ASRRule10, CurrentData.ASRRule11, CurrentData.ASRRule12, CurrentData.ASRRule13, CurrentData.ASRRule14, CurrentData.ASRRule15, CurrentData.ASRRule16 };
            await ExecuteCommandAsync(awo() + string.Join(",", ids) +
                " " + string.Join(",", rules.Select(rule => actions[Math.Max(0, Math.Min(3, rule.SelectedIndex))])), 0);
        }

        private void UpdateWdacDisplay(bool enabled)
        {
            chkWdacUserPrompts.Enabled = enabled;
            cmbWdacPolicyUpdate.Enabled = enabled;
            btnBuildWdacPolicy.Enabled = enabled;
        }

        private void UpdateWdacDisplay() => UpdateWdacDisplay(chkKernelLockdown.Checked && !CurrentData.WDACPolicyUpdating && !CurrentData.BuildingWDACPolicy);

        private void UpdateWdacStatusDisplay()
        {
            wdacStatusLabel.Text = CurrentData.RM.GetString(CurrentData.WDACStatus == 1 ? "Block" : CurrentData.WDACStatus >= 2 ? "Audit" : "Disabled");
            wdacStatusLabel.ForeColor = CurrentData.WDACStatus == 0 ? alertColor : defaultColor;
        }

        private Task awl(int mode) => SetWdacModeAsync(mode);

        private Task awm(int mode) => ApplyWdacLockdownAsync(mode);

        private void BeginWdacUpdate()
        {
            wdacProgress.Visible = true;
            UpdateWdacDisplay(false);
        }

        private void EndWdacUpdate()
        {
            wdacProgress.Visible = false;
            wdacProgress.Enabled = false;
            UpdateWdacStatusDisplay();
            UpdateWdacDisplay();
        }

        private void ayn() => MessageBox.Show(this, CurrentData.RM.GetString("WDACPolicyUpdating"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

        private void ayo() => btnBuildWdacPolicy.Texts = CurrentData.RM.GetString("Analyzing");

        private void ShowPolicyResult(bool result) =>
            MessageBox.Show(this, CurrentData.RM.GetString(result ? "Policy_update_complete" : "Unable"), Text, MessageBoxButtons.OK, result ? MessageBoxIcon.Information : MessageBoxIcon.Warning);

        private void BackgroundWorkerAuditWhitelistHandler(int wdacStatus, int days)
        {
            List<string> paths = new List<string>();
            foreach (DataRow row in CurrentData._quarantineStorage.GetQuarantineLogTable().Rows)
                if (row["TimeStamp"] is DateTime time && time >= DateTime.Now.AddDays(days))
                    paths.Add(row["ProcessPath"].ToString());
            DoWorkEventHandler work = (s, e) => e.Result = CSM.Get().AutoBuildPolicy(paths.Distinct().ToArray(), CurrentData.PreferRule);
            RunWorkerCompletedEventHandler done = null;
            done = (s, e) =>
            {
                aup.DoWork -= work;
                aup.RunWorkerCompleted -= done;
                CSM.Get().WDACLockdown(wdacStatus);
                ShowPolicyResult(e.Error == null && (bool)e.Result);
                btnBuildWdacPolicy.Texts = CurrentData.RM.GetString("WGS_2");
                aul.ForeColor = ahd;
                avm.Visible = false;
                aux.Enabled = false;
                CurrentData.WDACPolicyUpdating = false;
                CurrentData.BuildingWDACPolicy = false;
                awz();
            };
            aup.DoWork += work;
            aup.RunWorkerCompleted += done;
            aup.RunWorkerAsync();
        }

        private sealed class br
        {
            public CalvaVoMain ccb;
            public bool result;
            public string[] scanPaths;

            internal void ccc() => ccb.ayn();

            internal void ccd() => ccb.ayo();

            internal void cce() => ccb.ayo();

            internal void ccf() => result = CSM.Get().AutoBuildPolicy(scanPaths, CurrentData.PreferRule);

            internal void ccg() => ccb.ShowPolicyResult(true);

            internal void cch() => ccb.ShowPolicyResult(false);

            internal void cci() => ccb.btnBuildWdacPolicy.Texts = CurrentData.RM.GetString("WGS_2");

            internal void ccj() => ccb.BeginWdacUpdate();

            internal void cck() => ccb.EndWdacUpdate();
        }

        private void loadQuarantineWindow()
        {
            DataTable table = CurrentData._quarantineStorage.GetQuarantineLogTable();
            if (table.Columns.Contains("ProcessPath") && table.Columns.Contains("ProcessHash"))
            {
                table.Columns["ProcessPath"].SetOrdinal(0);
                table.Columns["ProcessHash"].SetOrdinal(1);
            }
            avs.DataSource = table;
        }

        private void setQuarantineNoti()
        {
            loadQuarantineWindow();
            awf(true);
        }

        private void execute2FaHelpLink(int value)
        {
            using (LoginDialog dialog = new LoginDialog(string.Empty, string.Empty, false))
                dialog.ShowDialog(this);
        }

        private bool OpenPassword(bool value)
        {
            string password = CurrentData.PasswordValue();
            if (password.Length == 0)
                return true;
            return Interaction.InputBox(CurrentData.RM.GetString("Please_Enter_CalvaVo_Password"), CurrentData.RM.GetString("CalvaVo_Password")) == password;
        }

        private void AddResult(string path, bool isChecked)
        {
            if (!lstFolders.Nodes.ContainsKey(path))
                lstFolders.Nodes.Add(new TreeNode(path) { Name = path, Tag = path, Checked = isChecked });
        }

        private void AddResultNodes(TreeNodeCollection nodes, List<TreeNode> result)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null)
                    result.Add(node);
                AddResultNodes(node.Nodes, result);
            }
        }

        private void lstFolders_DragEnter(object sender, DragEventArgs e) =>
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;

        private void lstFolders_DragDrop(object sender, DragEventArgs e)
        {
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
                newDragDrop(path);
        }

        // A file dropped on the window is queued and run through the prompt (AttemptToRunFile) by AsCRunTestProgram.
        private void CalvaVoMain_DragDrop(object sender, DragEventArgs e)
        {
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
                fileQueue.Enqueue(path);
            lock (queueLock)
            {
                if (isProcessingQueue)
                    return;
                isProcessingQueue = true;
            }
            AsCRunTestProgram(true);
        }

        private async void tsStrip_Click(object sender, EventArgs e)
        {
            if (CancellationTokenSource != null)
                CancellationTokenSource.Cancel();
            else
                await PerformScanning();
        }

        private void UpdateScanStatus(string text) => statusLabel.Texts = text;

        private void ShowScanProgress(string text) => UpdateScanStatus(text);

        private void ResetScanButtonAppearance(int scanResult)
        {
            CancellationTokenSource = null;
            lblScanStrip.Height = 0;
            lstFolders.Visible = true;
            lblScanningComment.Visible = true;
            UpdateScanStatus(scanResult == 0 ? CurrentData.RM.GetString("Error_performing_scan") : lblDBItems.Text);
        }

        private void OnScanCompleted(int exitCode) => ResetScanButtonAppearance(exitCode);

        private int RunPSCommand(string command) => CSM.Get().RunPS(command, 0) ? 1 : 0;

        private bool RunDscGet(string command, int timeout) => CSM.Get().RunPS(command, timeout);

        private bool RunDscSet(string command, int timeout) => CSM.Get().RunPS(command, timeout);

        private void ProcessQueuedFile(string filePath, bool runFile) =>
            Invoke(new Action(() =>
            {
                if (runFile)
                    AttemptToRunFile(filePath);
                else
                    newDragDrop(filePath);
            }));

        private void RestartFirewall()
        {
            CSM.Get().EnableWindowsFirewall(false);
            CSM.Get().EnableWindowsFirewall(true);
        }
    }
}
