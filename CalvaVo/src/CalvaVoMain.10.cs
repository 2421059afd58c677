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
            this.handlersEnabled = false;

            var message = this.GetDisabledSettingsSummary();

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

            var confirmed = await this.ShowPromptAsync(message, 0);

            if (confirmed)
            {
                if (CurrentData.CloudProtectionLevelValue() != 4) 
                    CSM.Get().WriteHKLMRegistryValue(@"SOFTWARE\Microsoft\Windows Defender\Spynet", "SpynetReporting", "2", 4);

                if (CurrentData.CloudCheckTimeoutValue() != 10)
                    CSM.Get().WriteHKLMRegistryValue(@"SOFTWARE\Microsoft\Windows Defender\MpEngine", "MpBafsExtendedTimeout", "10", 4);

                CurrentData.WriteHKURegistryValue($@"{WindowsIdentity.GetCurrent().User.ToString()}\SOFTWARE\Microsoft\Windows\CurrentVersion\Notifications\Settings\ThreatNotificationAndRemediation", "", "Enabled", 4);

                this.defenderOffCheckBox.Checked = false;
                this.SetControlsEnabled(false);
                this.protectionCheckBox.Checked = true;
                this.protectionLabel.ForeColor = this.alertColor;
                this.protectionLabel.Visible = true;
                this.lockdownCheckBox.Checked = true;
                this.lockdownLabel.ForeColor = this.alertColor;
                this.lockdownLabel.Visible = true;
                this.cloudProtectionComboBox.SelectedIndex = 3;
                this.cloudTimeoutComboBox.SelectedIndex = 1;
                this.scanEmailCheckBox.Checked = true;
                this.scanRemovableCheckBox.Checked = true;
                this.scanNetworkCheckBox.Checked = true;
                this.signatureIntervalComboBox.SelectedIndex = 2;
                this.lowThreatActionComboBox.SelectedIndex = 4;
                this.moderateThreatActionComboBox.SelectedIndex = 3;
                this.highThreatActionComboBox.SelectedIndex = 2;
                this.severeThreatActionComboBox.SelectedIndex = 1;
                this.asrRule1ComboBox.SelectedIndex = 1;
                this.asrRule2ComboBox.SelectedIndex = 1;
                this.asrRule3ComboBox.SelectedIndex = 1;
                this.asrRule4ComboBox.SelectedIndex = 1;
                this.asrRule5ComboBox.SelectedIndex = 1;
                this.asrRule6ComboBox.SelectedIndex = 1;
                this.asrRule7ComboBox.SelectedIndex = 1;
                this.asrRule8ComboBox.SelectedIndex = 1;
                this.asrRule9ComboBox.SelectedIndex = 1;
                this.asrRule10ComboBox.SelectedIndex = 1;
                this.asrRule11ComboBox.SelectedIndex = 1;
                this.asrRule12ComboBox.SelectedIndex = 1;
                this.asrRule13ComboBox.SelectedIndex = 0;
                this.asrRule14ComboBox.SelectedIndex = 3;
                this.asrRule15ComboBox.SelectedIndex = 0;
                this.asrRule16ComboBox.SelectedIndex = 0;
            }
            this.RefreshStatus();
            this.handlersEnabled = true;
        }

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
            this.wdacMode = 3;
            CurrentData.WDACPolicyUpdating = true;
            this.wdacProgress.Enabled = true;
            this.BeginInvoke(new Action(this.BeginWdacUpdate));
            this.wdacStatusLabel.ForeColor = this.updatingColor;
            await this.ApplyWdacLockdownAsync(Mode);
            this.BeginInvoke(new Action(this.EndWdacUpdate));
            this.wdacStatusLabel.ForeColor = this.defaultColor;
        }

        private async void AsrRule10Changed(object sender, EventArgs e)
        {
            if (!this.handlersEnabled) 
                return;

            int interval = 0;

            switch (this.asrRule10ComboBox.SelectedIndex)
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

            if (await this.ShowPromptAsync($"ASR Rule 10 needs to be disabled to perform the requested action.\n\n{CurrentData.ASRRule10}\n\nWould you like to disable it?\n\nSelect No to restore the Signature Update Interval to {interval}", 0))
                this.ApplyAsrSettings(true);
            else
                this.RefreshStatus();
        }

        private async void AsrRule11Changed(object sender, EventArgs e)
        {
            if (!this.handlersEnabled) 
                return;

            int interval = 0;

            switch (this.asrRule11ComboBox.SelectedIndex)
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
