/*
 * Lists which protection settings differ from a recommended set and, once the user confirms,
 * applies that set, and it also runs WDAC lockdown changes and handles two ASR rule selections.
 * While the recommended set is applied, the shared handlersEnabled flag is cleared so that filling
 * the controls does not run the change handlers, which check that flag. Cloud protection values
 * are written to HKLM through the CSM singleton, and the notification setting is written under HKU
 * in the current user's hive. A WDAC change marks the update as in progress, runs the lockdown on
 * a pool thread, then queues the end of the update on the UI thread.
 */
using Features;
using System;
using System.Data;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CalvaVo
{
    partial class CalvaVoMain : Form
    {
        private async void RecommendedSettings_Click(object sender, EventArgs e)
        {
            // Must be cleared before the controls are changed below and set again at the end on
            // both branches, or the ASR handlers would prompt during a bulk update.
            this.handlersEnabled = false;

            // Each check below adds one dash-prefixed line ending in a newline when the current
            // value differs from the target. For example, a NetworkProtectionValue of 0 appends
            // the Network Protection line.
            var message = this.GetDisabledSettingsSummary();

            // This setting is flagged when it is nonzero, the reverse of the others, which matches
            // the checkbox being cleared when the user confirms.
            if (CurrentData.ControlledFolderAccessValue() != 0) 
                message += "- Controlled Folder Access is set to 'Enabled'\n";

            if (CurrentData.NetworkProtectionValue() != 1)
                message += "- Network Protection is set to 'Disabled'\n";

            if (CurrentData.PUAProtectionValue() != 1) 
                message += "- PUA Protection is set to 'Disabled'\n";

            if (!CurrentData.ScanEmailEnabled()) 
                message += "- Email scanning is set to 'Disabled'\n";

            if (!CurrentData.ScanRemovableDrivesEnabled()) 
                message += "- Removable drive scanning is set to 'Disabled'\n";

            if (!CurrentData.ScanMappedNetworkDrivesEnabled())
                message += "- Mapped network drive scanning is set to 'Disabled'\n";

            if (CurrentData.SignatureUpdateIntervalValue() != 2)
                message += "- Signature update interval is set to 'Disabled'\n";

            if (CurrentData.LowThreatDefaultActionValue() != 10)
                message += "- Low threat default action is not 'Quarantine'\n";

            if (CurrentData.ModerateThreatDefaultActionValue() != 1)
                message += "- Moderate threat default action is not 'Clean'\n";

            if (CurrentData.HighThreatDefaultActionValue() != 2) 
                message += "- High threat default action is not 'Quarantine'\n";

            if (CurrentData.SevereThreatDefaultActionValue() != 3) 
                message += "- Severe threat default action is not 'Remove'\n";

            // The rule list is always appended, one numbered line per rule. The extra space after
            // the single-digit numbers lines them up with 10 through 16.
            message += "\nDisabled ASR rules:" +
            "\n1)  " + CurrentData.ASRRule1 +
            "\n2)  " + CurrentData.ASRRule2 +
            "\n3)  " + CurrentData.ASRRule3 +
            "\n4)  " + CurrentData.ASRRule4 +
            "\n5)  " + CurrentData.ASRRule5 +
            "\n6)  " + CurrentData.ASRRule6 +
            "\n7)  " + CurrentData.ASRRule7 +
            "\n8)  " + CurrentData.ASRRule8 +
            "\n9)  " + CurrentData.ASRRule9 + 
            "\n10) " + CurrentData.ASRRule10 +
            "\n11) " + CurrentData.ASRRule11 +
            "\n12) " + CurrentData.ASRRule12 +
            "\n13) " + CurrentData.ASRRule13 + 
            "\n14) " + CurrentData.ASRRule14 +
            "\n15) " + CurrentData.ASRRule15 +
            "\n16) " + CurrentData.ASRRule16;

            // The await keeps the form responsive while the prompt is open, and only a true result
            // applies changes.
            var confirmed = await this.ShowPromptAsync(message, 0);

            if (confirmed)
            {
                // Cloud level and timeout are written to the registry directly, and only when the
                // current value differs from the target.
                if (CurrentData.CloudProtectionLevelValue() != 4) 
                    CSM.Get().WriteHKLMRegistryValue(@"SOFTWARE\Microsoft\Windows Defender\Spynet", "SpynetReporting", "2", 4);

                if (CurrentData.CloudCheckTimeoutValue() != 10)
                    CSM.Get().WriteHKLMRegistryValue(@"SOFTWARE\Microsoft\Windows Defender\MpEngine", "MpBafsExtendedTimeout", "10", 4);

                // The current user's SID prefixes the path, so the value lands in the running
                // account's hive. This write happens on every confirm.
                CurrentData.WriteHKURegistryValue($@"{WindowsIdentity.GetCurrent().User.ToString()}\SOFTWARE\Microsoft\Windows\CurrentVersion\Notifications\Settings\ThreatNotificationAndRemediation", "", "Enabled", 4);

                // The indexes below are positions in each control's list, not the registry values
                // tested above. For example, the severe action checks for 3 but selects index 1.
                this.chkControlledFolderAccess.Checked = false;
                this.SetControlledFolderAccessOptionsEnabled(false);
                this.chkNetworkProtection.Checked = true;
                // With the audit-mode labels shown in the alert colour, the user can see where
                // these protections stand after the change.
                this.lblNetworkProtectionAuditMode.ForeColor = this.alertColor;
                this.lblNetworkProtectionAuditMode.Visible = true;
                this.chkPuaProtection.Checked = true;
                this.lblPuaProtectionAuditMode.ForeColor = this.alertColor;
                this.lblPuaProtectionAuditMode.Visible = true;
                this.cmbCloudProtectionLevel.SelectedIndex = 3;
                this.cmbCloudCheckTimeout.SelectedIndex = 1;
                this.chkScanEmail.Checked = true;
                this.chkScanRemovableDrives.Checked = true;
                this.chkScanMappedNetworkDrives.Checked = true;
                this.cmbSignatureUpdateInterval.SelectedIndex = 2;
                this.cmbLowThreatAction.SelectedIndex = 4;
                this.cmbModerateThreatAction.SelectedIndex = 3;
                this.cmbHighThreatAction.SelectedIndex = 2;
                this.cmbSevereThreatAction.SelectedIndex = 1;
                this.cmbAsrRule1.SelectedIndex = 1;
                this.cmbAsrRule2.SelectedIndex = 1;
                this.cmbAsrRule3.SelectedIndex = 1;
                this.cmbAsrRule4.SelectedIndex = 1;
                this.cmbAsrRule5.SelectedIndex = 1;
                this.cmbAsrRule6.SelectedIndex = 1;
                this.cmbAsrRule7.SelectedIndex = 1;
                this.cmbAsrRule8.SelectedIndex = 1;
                this.cmbAsrRule9.SelectedIndex = 1;
                this.cmbAsrRule10.SelectedIndex = 1;
                this.cmbAsrRule11.SelectedIndex = 1;
                this.cmbAsrRule12.SelectedIndex = 1;
                // Rules 13, 15 and 16 get index 0 and rule 14 gets index 3, while the rest get
                // index 1.
                this.cmbAsrRule13.SelectedIndex = 0;
                this.cmbAsrRule14.SelectedIndex = 3;
                this.cmbAsrRule15.SelectedIndex = 0;
                this.cmbAsrRule16.SelectedIndex = 0;
            }
            // Runs on both branches and before the handlers are enabled again, so any control
            // changes it makes do not trigger a prompt.
            this.RefreshStatus();
            this.handlersEnabled = true;
        }

        /// <summary>
        /// Runs on the thread pool so the form stays responsive. The status read comes after the
        /// lockdown call so that it sees the new policy.
        /// </summary>
        private async Task ApplyWdacLockdownAsync(int Mode)
        {
            await Task.Run(() =>
            {
                CSM.Get().WDACLockdown(Mode);
                CurrentData.GetWDACStatus();
            });
        }

        private async Task SetWdacModeAsync(int Mode)
        {
            // Sets the shared in-progress flag and the progress control before the background work
            // starts. BeginInvoke queues BeginWdacUpdate on the UI thread instead of running it
            // inline.
            this.wdacMode = 3;
            CurrentData.WDACPolicyUpdating = true;
            this.wdacProgress.Enabled = true;
            this.BeginInvoke(new Action(this.BeginWdacUpdate));
            this.wdacStatusLabel.ForeColor = this.updatingColor;
            await this.ApplyWdacLockdownAsync(Mode);
            // The await resumes on the form's context, so the end step is queued and the colour
            // reset happens after the lockdown has finished.
            this.BeginInvoke(new Action(this.EndWdacUpdate));
            this.wdacStatusLabel.ForeColor = this.defaultColor;
        }

        private async void AsrRule10Changed(object sender, EventArgs e)
        {
            // Ignores changes made while handlersEnabled is false, such as those made during the
            // recommended-settings click.
            if (!this.handlersEnabled) 
                return;

            int interval = 0;

            // Maps the selected index to the number shown in the prompt: 0→0, 1→1, 2→2, 3→6, and
            // anything else, including -1 for no selection, gives 0.
            switch (this.cmbAsrRule10.SelectedIndex)
            {
                case 0:
                    interval = 0;
                    break;
                case 1:
                    interval = 1;
                    break;
                case 2:
                    interval = 2;
                    break;
                case 3:
                    interval = 6;
                    break;
                default:
                    interval = 0;
                    break;
            }

            // Yes calls ApplyAsrSettings(true), and No calls RefreshStatus instead.
            if (await this.ShowPromptAsync($"ASR Rule 10 needs to be disabled to perform the requested action.\n\n{CurrentData.ASRRule10}\n\nWould you like to disable it?\n\nSelect No to restore the Signature Update Interval to {interval}", 0))
                this.ApplyAsrSettings(true);
            else
                this.RefreshStatus();
        }

        /// <summary>
        /// Follows the same steps as the rule 10 handler, but reads cmbAsrRule11 and shows the text
        /// for rule 11.
        /// </summary>
        private async void AsrRule11Changed(object sender, EventArgs e)
        {
            if (!this.handlersEnabled) 
                return;

            int interval = 0;

            switch (this.cmbAsrRule11.SelectedIndex)
            {
                case 0:
                    interval = 0;
                    break;
                case 1:
                    interval = 1;
                    break;
                case 2:
                    interval = 2;
                    break;
                case 3:
                    interval = 6;
                    break;
                default:
                    interval = 0;
                    break;
            }

            if (await this.ShowPromptAsync($"ASR Rule 11 needs to be disabled to perform the requested action.\n\n{CurrentData.ASRRule11}\n\nWould you like to disable it?\n\nSelect No to restore the Signature Update Interval to {interval}", 0))
                this.ApplyAsrSettings(true);
            else
                this.RefreshStatus();
        }
    }
}
