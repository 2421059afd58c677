using System;
using System.Security.Principal;
using System.Windows.Forms;
using CyberLock.API;
using Features;

namespace CalvaVo
{
	internal partial class CalvaVoMain : Form
	{
		/// <summary>
		/// Change handlers stay disabled while settings are read and controls are filled in code.
		/// This stops the programmatic changes from being handled as user edits.
		/// </summary>
		private async void CalvaVoMain_Load(object sender, EventArgs e)
		{
			handlersEnabled = false;
			// The command starts from a prefix. A fragment is appended for each setting whose
			// current value differs from the one compared against here.
			string validateDefenderRegCoreSettings = GetDefenderCommandPrefix();
			if (CurrentData.ControlledFolderAccessValue() != 0)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 0);
			}
			if (CurrentData.NetworkProtectionValue() != 1)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 6);
			}
			if (CurrentData.PUAProtectionValue() != 1)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 2);
			}
			// Cloud protection level and cloud check timeout are written straight to the registry
			// instead of being appended to the command.
			if (CurrentData.CloudProtectionLevelValue() != 4)
			{
				CSM.Get().WriteHKLMRegistryValue(fq.cqa("", 8), fq.cqa("", 8), fq.cqa("", 2), 4);
			}
			if (CurrentData.CloudCheckTimeoutValue() != 10)
			{
				CSM.Get().WriteHKLMRegistryValue(fq.cqa("", 7), fq.cqa("", 3), fq.cqa("", 0), 4);
			}
			if (!CurrentData.ScanEmailEnabled())
			{
				validateDefenderRegCoreSettings += fq.cqa("", 1);
			}
			if (!CurrentData.ScanRemovableDrivesEnabled())
			{
				validateDefenderRegCoreSettings += fq.cqa("", 1);
			}
			if (!CurrentData.ScanMappedNetworkDrivesEnabled())
			{
				validateDefenderRegCoreSettings += fq.cqa("", 5);
			}
			if (CurrentData.SignatureUpdateIntervalValue() != 2)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 7);
			}
			if (CurrentData.LowThreatDefaultActionValue() != 10)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 4);
			}
			if (CurrentData.ModerateThreatDefaultActionValue() != 1)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 5);
			}
			if (CurrentData.HighThreatDefaultActionValue() != 2)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 4);
			}
			if (CurrentData.SevereThreatDefaultActionValue() != 3)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 6);
			}
			// The rule fragments are appended on every load, whatever the current state, so the
			// command never consists of the prefix alone.
			validateDefenderRegCoreSettings = validateDefenderRegCoreSettings + fq.cqa("", 0) + CurrentData.ASRRule1 + fq.cqa("", 1) + CurrentData.ASRRule2 + fq.cqa("", 2) + CurrentData.ASRRule3 + fq.cqa("", 7) + CurrentData.ASRRule4 + fq.cqa("", 8) + CurrentData.ASRRule5 + fq.cqa("", 3) + CurrentData.ASRRule6 + fq.cqa("", 0) + CurrentData.ASRRule7 + fq.cqa("", 4) + CurrentData.ASRRule8 + fq.cqa("", 0) + CurrentData.ASRRule9 + fq.cqa("", 6) + CurrentData.ASRRule10 + fq.cqa("", 3) + CurrentData.ASRRule11 + fq.cqa("", 8) + CurrentData.ASRRule12 + fq.cqa("", 3) + CurrentData.ASRRule13 + fq.cqa("", 2) + CurrentData.ASRRule14 + fq.cqa("", 4) + CurrentData.ASRRule15 + fq.cqa("", 8) + CurrentData.ASRRule16 + fq.cqa("", 8);
			// The await frees the UI thread while the command runs. handlersEnabled is still false
			// during that time.
			bool validated = await ExecuteCommandAsync(validateDefenderRegCoreSettings, 0);
			// This write happens whether or not the command reported success.
			CurrentData.WriteHKURegistryValue(WindowsIdentity.GetCurrent().User.ToString() + fq.cqa("", 1), "", fq.cqa("", 1), 4);
			// Only a successful run resets the controls. Each value set here is a position in its
			// combo list, not the setting value checked above; for example, cloud level is
			// compared with 4 but gets index 3.
			if (validated)
			{
				chkControlledFolderAccess.Checked = false;
				SetControlledFolderAccessOptionsEnabled(false);
				chkNetworkProtection.Checked = true;
				lblNetworkProtectionAuditMode.ForeColor = alertColor;
				lblNetworkProtectionAuditMode.Visible = true;
				chkPuaProtection.Checked = true;
				lblPuaProtectionAuditMode.ForeColor = alertColor;
				lblPuaProtectionAuditMode.Visible = true;
				cmbCloudProtectionLevel.SelectedIndex = 3;
				cmbCloudCheckTimeout.SelectedIndex = 1;
				chkScanEmail.Checked = true;
				chkScanRemovableDrives.Checked = true;
				chkScanMappedNetworkDrives.Checked = true;
				cmbSignatureUpdateInterval.SelectedIndex = 2;
				cmbLowThreatAction.SelectedIndex = 4;
				cmbModerateThreatAction.SelectedIndex = 3;
				cmbHighThreatAction.SelectedIndex = 2;
				cmbSevereThreatAction.SelectedIndex = 1;
				cmbAsrRule1.SelectedIndex = 1;
				cmbAsrRule2.SelectedIndex = 3;
				cmbAsrRule3.SelectedIndex = 3;
				cmbAsrRule4.SelectedIndex = 1;
				cmbAsrRule5.SelectedIndex = 3;
				cmbAsrRule6.SelectedIndex = 3;
				cmbAsrRule7.SelectedIndex = 3;
				cmbAsrRule8.SelectedIndex = 3;
				cmbAsrRule9.SelectedIndex = 3;
				cmbAsrRule10.SelectedIndex = 3;
				cmbAsrRule11.SelectedIndex = 3;
				cmbAsrRule12.SelectedIndex = 1;
				cmbAsrRule13.SelectedIndex = 3;
				cmbAsrRule14.SelectedIndex = 3;
				// Rule 16 is set before rule 15. With handlers disabled, the order of these
				// assignments triggers nothing.
				cmbAsrRule16.SelectedIndex = 3;
				cmbAsrRule15.SelectedIndex = 3;
			}
			// RefreshStatus runs while handlers are still disabled, so any control it changes is
			// not handled as a user edit.
			RefreshStatus();
			handlersEnabled = true;
		}
	}
}
