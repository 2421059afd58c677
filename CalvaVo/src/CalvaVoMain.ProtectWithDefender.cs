/*
 * Applies a fixed set of Defender target settings from one button click. The handler adds a
 * command fragment for each setting whose current value differs from its target, writes two values
 * straight to the registry, appends every ASRRule value, and runs the whole command in one call.
 * Only if that call reports success are the form's controls moved to the target state.
 * RefreshStatus then runs in either case. handlersEnabled stays false for the whole run and is set
 * back to true only at the very end.
 */
using System;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;

namespace CalvaVo
{
    internal partial class CalvaVoMain : Form
    {
        private async void tbnProtectWithDefenderClick(object sender, EventArgs e)
        {
            handlersEnabled = false;
            // Every check below starts from this prefix and only appends to it, so a setting that
            // is already at its target adds nothing to the command.
            string command = GetDefenderCommandPrefix();

            #region Configure Settings

            // The targets are fixed numbers. For example, ControlledFolderAccessValue() returning
            // 0 adds a fragment, while returning 1 skips it.
            if (CurrentData.ControlledFolderAccessValue() != 1)
            {
                command += "";
            }
            if (CurrentData.NetworkProtectionValue() != 1)
            {
                command += "";
            }
            if (CurrentData.PUAProtectionValue() != 1)
            {
                command += "";
            }
            // These two settings are not added to the command. They are written right away through
            // CSM.Get(), before the command runs, so they are written even when the command later
            // fails.
            if (CurrentData.CloudProtectionLevelValue() != 6)
            {
                CSM.Get().WriteHKLMRegistryValue("", "", "", 4);
            }
            if (CurrentData.CloudCheckTimeoutValue() != 50)
            {
                CSM.Get().WriteHKLMRegistryValue("", "", "", 4);
            }
            if (!CurrentData.ScanEmailEnabled())
            {
                command += "";
            }
            if (!CurrentData.ScanRemovableDrivesEnabled())
            {
                command += "";
            }
            if (!CurrentData.ScanMappedNetworkDrivesEnabled())
            {
                command += "";
            }
            if (CurrentData.SignatureUpdateIntervalValue() != 2)
            {
                command += "";
            }
            if (CurrentData.LowThreatDefaultActionValue() != 2)
            {
                command += "";
            }
            if (CurrentData.ModerateThreatDefaultActionValue() != 2)
            {
                command += "";
            }
            if (CurrentData.HighThreatDefaultActionValue() != 3)
            {
                command += "";
            }
            if (CurrentData.SevereThreatDefaultActionValue() != 3)
            {
                command += "";
            }
            // Unlike the checks above, all sixteen ASRRule values are always appended, whatever
            // their current state.
            command = command + "" + CurrentData.ASRRule1 + "" + CurrentData.ASRRule2 + "" + CurrentData.ASRRule3 + "" + CurrentData.ASRRule4 + "" + CurrentData.ASRRule5 +
                "" + CurrentData.ASRRule6 + "" + CurrentData.ASRRule7 + "" + CurrentData.ASRRule8 + "" + CurrentData.ASRRule9 + "" + CurrentData.ASRRule10 +
                "" + CurrentData.ASRRule11 + "" + CurrentData.ASRRule12 + "" + CurrentData.ASRRule13 + "" + CurrentData.ASRRule14 + "" + CurrentData.ASRRule15 +
                "" + CurrentData.ASRRule16 + "";

            // The whole command runs once here. Its boolean result is the only thing that decides
            // whether the controls below are updated.
            bool win7Toggle = await ExecuteCommandAsync(command, 0);
            // This per-user value is keyed by the current user's security identifier. It is
            // written after the command runs, whether the command succeeded or not.
            CurrentData.WriteHKURegistryValue(WindowsIdentity.GetCurrent().User + "", "", "", 4);

            #endregion Configure Settings

            // When the command fails, no control is changed here, and only RefreshStatus updates
            // the form.
            if (win7Toggle)
            {
                chkControlledFolderAccess.Checked = true;

                lblControlledFolderAccessAuditMode.ForeColor = alertColor;
                lblControlledFolderAccessBlockDiskModification.ForeColor = alertColor;

                SetControlledFolderAccessOptionsEnabled(true);
                chkNetworkProtection.Checked = true;
                lblNetworkProtectionAuditMode.ForeColor = alertColor;
                lblNetworkProtectionAuditMode.Visible = true;
                chkPuaProtection.Checked = true;
                lblPuaProtectionAuditMode.ForeColor = alertColor;
                lblPuaProtectionAuditMode.Visible = true;

                // These are combo box positions, not the stored values checked above. For example,
                // cloud level target 6 becomes index 4, and high-threat target 3 becomes index 1,
                // so each index depends on the order of that combo box's items.
                cmbCloudProtectionLevel.SelectedIndex = 4;
                cmbCloudCheckTimeout.SelectedIndex = 5;
                chkScanEmail.Checked = true;
                chkScanRemovableDrives.Checked = true;
                chkScanMappedNetworkDrives.Checked = true;
                cmbSignatureUpdateInterval.SelectedIndex = 2;
                cmbLowThreatAction.SelectedIndex = 2;
                cmbModerateThreatAction.SelectedIndex = 2;
                cmbHighThreatAction.SelectedIndex = 1;
                cmbSevereThreatAction.SelectedIndex = 1;

                #region Advanced Tweaks

                // Every rule combo box is set to the same index 1, matching how the rules were all
                // sent together in the command.
                cmbAsrRule1.SelectedIndex = 1;
                cmbAsrRule2.SelectedIndex = 1;
                cmbAsrRule3.SelectedIndex = 1;
                cmbAsrRule4.SelectedIndex = 1;
                cmbAsrRule5.SelectedIndex = 1;
                cmbAsrRule6.SelectedIndex = 1;
                cmbAsrRule7.SelectedIndex = 1;
                cmbAsrRule8.SelectedIndex = 1;
                cmbAsrRule9.SelectedIndex = 1;
                cmbAsrRule10.SelectedIndex = 1;
                cmbAsrRule11.SelectedIndex = 1;
                cmbAsrRule12.SelectedIndex = 1;
                cmbAsrRule13.SelectedIndex = 1;
                cmbAsrRule14.SelectedIndex = 1;
                cmbAsrRule16.SelectedIndex = 1;
                cmbAsrRule15.SelectedIndex = 1;

                #endregion Advanced Tweaks
            }

            // This runs on both success and failure, while handlersEnabled is still false.
            RefreshStatus();
            handlersEnabled = true;
        }
    }
}
