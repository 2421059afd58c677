/*
 * Reads each protection, scan, WDAC and app setting through CurrentData and copies it onto the
 * main window's checkboxes, combo boxes, labels and timers. LoadCurrentSettings is the single
 * entry point, and it runs top to bottom in a fixed order. Most stored numbers are translated to
 * combo positions through explicit switch tables, and some numbers are written straight in as
 * indexes. Several values also decide label colours, visibility or enabled state. The
 * handlersEnabled field is held false for the whole pass and set back to true only as the last
 * step.
 */
using Microsoft.Win32;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using CalvaVo;
namespace CalvaVo;
internal partial class CalvaVoMain : Form
{
	/// <summary>
	/// Rebuilds the whole settings view from current values; applyQuickScanPolicy decides whether
	/// UpdateQuickScanPolicy(false) runs near the end, still inside the window where
	/// handlersEnabled is false.
	/// </summary>
	private void LoadCurrentSettings(bool applyQuickScanPolicy)
	{
		// Cleared before any control is touched and set back only on the final line; there is no
		// try/finally, so an exception anywhere below leaves it false.
		handlersEnabled = false;
		chkRealtimeProtection.Checked = CurrentData.RealtimeProtectionEnabled();
		chkCloudDeliveredProtection.Checked = CurrentData.CloudDeliveredProtectionEnabled();
		chkWindowsFirewall.Checked = CurrentData.WindowsFirewallEnabled();
		// Placed right after the three main checkboxes get their new values, so the status refresh
		// runs against the freshly loaded states rather than stale ones.
		UpdateProtectionStatus();
		// Any positive value counts as enabled; zero or negative unchecks the box.
		if (CurrentData.StartWithWindowsValue() > 0)
		{
			chkStartWithWindows.Checked = true;
		}
		else
		{
			chkStartWithWindows.Checked = false;
		}
		// The trackbar works in whole percent, so the form's 0..1 opacity is scaled and truncated,
		// e.g. 0.5 becomes 50, and the label mirrors that number.
		trkWindowOpacity.Value = (int)(Opacity * 100d);
		lblWindowOpacityValue.Text = trkWindowOpacity.Value.ToString();
		// Below 1 means off and greys out the sub-options. 1 leaves both mode labels normal, 2
		// highlights the audit label, and 3 highlights the disk-modification label; any value
		// above 3 checks the box but keeps whatever colours the labels already had.
		int num = CurrentData.ControlledFolderAccessValue();
		if (num < 1)
		{
			chkControlledFolderAccess.Checked = false;
			SetControlledFolderAccessOptionsEnabled(false);
		}
		else
		{
			chkControlledFolderAccess.Checked = true;
			SetControlledFolderAccessOptionsEnabled(true);
			if (num == 1)
			{
				lblControlledFolderAccessAuditMode.ForeColor = normalColor;
				lblControlledFolderAccessBlockDiskModification.ForeColor = normalColor;
			}
			else if (num == 2)
			{
				lblControlledFolderAccessAuditMode.ForeColor = highlightColor;
				lblControlledFolderAccessBlockDiskModification.ForeColor = normalColor;
			}
			else if (num == 3)
			{
				lblControlledFolderAccessAuditMode.ForeColor = normalColor;
				lblControlledFolderAccessBlockDiskModification.ForeColor = highlightColor;
			}
		}
		// Positive means on. 1 shows the audit label in normal colour and 2 highlights it; other
		// positive values show the label without recolouring it, and zero or negative hides it.
		int num2 = CurrentData.NetworkProtectionValue();
		if (num2 > 0)
		{
			chkNetworkProtection.Checked = true;
			if (num2 == 1)
			{
				lblNetworkProtectionAuditMode.ForeColor = normalColor;
			}
			else if (num2 == 2)
			{
				lblNetworkProtectionAuditMode.ForeColor = highlightColor;
			}
			lblNetworkProtectionAuditMode.Visible = true;
		}
		else
		{
			chkNetworkProtection.Checked = false;
			lblNetworkProtectionAuditMode.Visible = false;
		}
		chkBehaviorMonitoring.Checked = CurrentData.BehaviorMonitoringEnabled();
		// Follows the same scheme as network protection: positive checks the box and shows the
		// audit label, which is highlighted only for 2.
		int num3 = CurrentData.PUAProtectionValue();
		if (num3 > 0)
		{
			chkPuaProtection.Checked = true;
			if (num3 == 1)
			{
				lblPuaProtectionAuditMode.ForeColor = normalColor;
			}
			else if (num3 == 2)
			{
				lblPuaProtectionAuditMode.ForeColor = highlightColor;
			}
			lblPuaProtectionAuditMode.Visible = true;
		}
		else
		{
			chkPuaProtection.Checked = false;
			lblPuaProtectionAuditMode.Visible = false;
		}
		chkBlockAtFirstSight.Checked = CurrentData.BlockAtFirstSightEnabled();
		// Stored levels are not contiguous: 0, 1 and 2 map to the same index, 4 maps to 3 and 6
		// maps to 4. Any other value, such as 3, has no case and leaves the previous selection in
		// place.
		switch (CurrentData.CloudProtectionLevelValue())
		{
		case 0:
			cmbCloudProtectionLevel.SelectedIndex = 0;
			break;
		case 1:
			cmbCloudProtectionLevel.SelectedIndex = 1;
			break;
		case 2:
			cmbCloudProtectionLevel.SelectedIndex = 2;
			break;
		case 4:
			cmbCloudProtectionLevel.SelectedIndex = 3;
			break;
		case 6:
			cmbCloudProtectionLevel.SelectedIndex = 4;
			break;
		}
		// Timeouts step by 10, so the index is the value divided by 10, e.g. 30 gives index 3.
		// Unlisted values such as 15 keep the old selection.
		switch (CurrentData.CloudCheckTimeoutValue())
		{
		case 0:
			cmbCloudCheckTimeout.SelectedIndex = 0;
			break;
		case 10:
			cmbCloudCheckTimeout.SelectedIndex = 1;
			break;
		case 20:
			cmbCloudCheckTimeout.SelectedIndex = 2;
			break;
		case 30:
			cmbCloudCheckTimeout.SelectedIndex = 3;
			break;
		case 40:
			cmbCloudCheckTimeout.SelectedIndex = 4;
			break;
		case 50:
			cmbCloudCheckTimeout.SelectedIndex = 5;
			break;
		}
		// Values 0 to 3 are used directly as indexes; anything else leaves the combo unchanged.
		switch (CurrentData.SmartScreenValue())
		{
		case 0:
			cmbSmartScreen.SelectedIndex = 0;
			break;
		case 1:
			cmbSmartScreen.SelectedIndex = 1;
			break;
		case 2:
			cmbSmartScreen.SelectedIndex = 2;
			break;
		case 3:
			cmbSmartScreen.SelectedIndex = 3;
			break;
		}
		// Only 2 unchecks sample submission and disables its options. 0 highlights the prompt
		// label, 1 the safe-samples label and 3 the all-samples label; any other value, including
		// negatives, checks the box without recolouring.
		int num4 = CurrentData.AutomaticSampleSubmissionValue();
		if (num4 != 2)
		{
			chkAutomaticSampleSubmission.Checked = true;
			switch (num4)
			{
			case 0:
				lblSendSafeSamples.ForeColor = normalColor;
				lblSendAllSamples.ForeColor = normalColor;
				lblAlwaysPrompt.ForeColor = highlightColor;
				break;
			case 1:
				lblSendSafeSamples.ForeColor = highlightColor;
				lblSendAllSamples.ForeColor = normalColor;
				lblAlwaysPrompt.ForeColor = normalColor;
				break;
			case 3:
				lblSendSafeSamples.ForeColor = normalColor;
				lblSendAllSamples.ForeColor = highlightColor;
				lblAlwaysPrompt.ForeColor = normalColor;
				break;
			}
			SetSampleSubmissionOptionsEnabled(true);
		}
		else
		{
			chkAutomaticSampleSubmission.Checked = false;
			SetSampleSubmissionOptionsEnabled(false);
		}
		chkUILockdown.Checked = CurrentData.UILockdownEnabled();
		chkPrivacyMode.Checked = CurrentData.PrivacyModeEnabled();
		// Runs after chkPrivacyMode has been set, so the privacy sub-options reflect the value
		// just loaded.
		RefreshPrivacyOptions();
		chkScanEmail.Checked = CurrentData.ScanEmailEnabled();
		chkScanDownloads.Checked = CurrentData.ScanAllDownloadedFilesAndAttachmentsEnabled();
		chkScanScripts.Checked = CurrentData.ScanScriptsEnabled();
		chkScanArchives.Checked = CurrentData.ScanArchivesEnabled();
		chkScanRemovableDrives.Checked = CurrentData.ScanRemovableDrivesEnabled();
		chkScanNetworkFiles.Checked = CurrentData.ScanNetworkFilesEnabled();
		chkScanMappedNetworkDrives.Checked = CurrentData.ScanMappedNetworkDrivesEnabled();
		chkFileHashComputation.Checked = CurrentData.FileHashComputationEnabled();
		chkLowCpuPriority.Checked = CurrentData.LowCPUPriorityEnabled();
		// Unlike the cloud switches, this one has a default. Any unlisted percentage lands on
		// index 4, the same slot as 50, e.g. 35 or 0 both show index 4.
		switch (CurrentData.AverageCPUUtilizationWhileScanningValue())
		{
		default:
			cmbAverageCpuLoad.SelectedIndex = 4;
			break;
		case 10:
			cmbAverageCpuLoad.SelectedIndex = 0;
			break;
		case 20:
			cmbAverageCpuLoad.SelectedIndex = 1;
			break;
		case 30:
			cmbAverageCpuLoad.SelectedIndex = 2;
			break;
		case 40:
			cmbAverageCpuLoad.SelectedIndex = 3;
			break;
		case 50:
			cmbAverageCpuLoad.SelectedIndex = 4;
			break;
		case 60:
			cmbAverageCpuLoad.SelectedIndex = 5;
			break;
		case 70:
			cmbAverageCpuLoad.SelectedIndex = 6;
			break;
		case 80:
			cmbAverageCpuLoad.SelectedIndex = 7;
			break;
		}
		// Unlisted intervals, including 0 or 6, fall to index 0. The listed ones map in ascending
		// order, e.g. 8 gives index 5 and 24 gives index 8.
		switch (CurrentData.SignatureUpdateIntervalValue())
		{
		default:
			cmbSignatureUpdateInterval.SelectedIndex = 0;
			break;
		case 1:
			cmbSignatureUpdateInterval.SelectedIndex = 1;
			break;
		case 2:
			cmbSignatureUpdateInterval.SelectedIndex = 2;
			break;
		case 3:
			cmbSignatureUpdateInterval.SelectedIndex = 3;
			break;
		case 4:
			cmbSignatureUpdateInterval.SelectedIndex = 4;
			break;
		case 8:
			cmbSignatureUpdateInterval.SelectedIndex = 5;
			break;
		case 12:
			cmbSignatureUpdateInterval.SelectedIndex = 6;
			break;
		case 18:
			cmbSignatureUpdateInterval.SelectedIndex = 7;
			break;
		case 24:
			cmbSignatureUpdateInterval.SelectedIndex = 8;
			break;
		}
		// When this returns true the four threat-action combos and their labels are disabled.
		// Their selections are still filled in by the switches below, so they show values without
		// accepting input.
		if (CurrentData.TamperProtectionEnabled())
		{
			// The resource key is passed as is to CurrentData.RM; the shown text depends on that
			// resource set.
			lblTamperProtectionStatus.Text = CurrentData.RM.GetString("POS3");
			cmbLowThreatAction.Enabled = false;
			cmbModerateThreatAction.Enabled = false;
			cmbHighThreatAction.Enabled = false;
			cmbSevereThreatAction.Enabled = false;
			lblLowThreatAction.Enabled = false;
			lblModerateThreatAction.Enabled = false;
			lblHighThreatAction.Enabled = false;
			lblSevereThreatAction.Enabled = false;
		}
		else
		{
			lblTamperProtectionStatus.Text = CurrentData.RM.GetString("POS5");
			cmbLowThreatAction.Enabled = true;
			cmbModerateThreatAction.Enabled = true;
			cmbHighThreatAction.Enabled = true;
			cmbSevereThreatAction.Enabled = true;
			lblLowThreatAction.Enabled = true;
			lblModerateThreatAction.Enabled = true;
			lblHighThreatAction.Enabled = true;
			lblSevereThreatAction.Enabled = true;
		}
		// Action codes map in the order 3, 2, 1, 10, 6, 9 to indexes 1 through 6, and anything
		// else goes to index 0; e.g. 10 gives index 4.
		switch (CurrentData.LowThreatDefaultActionValue())
		{
		default:
			cmbLowThreatAction.SelectedIndex = 0;
			break;
		case 3:
			cmbLowThreatAction.SelectedIndex = 1;
			break;
		case 2:
			cmbLowThreatAction.SelectedIndex = 2;
			break;
		case 1:
			cmbLowThreatAction.SelectedIndex = 3;
			break;
		case 10:
			cmbLowThreatAction.SelectedIndex = 4;
			break;
		case 6:
			cmbLowThreatAction.SelectedIndex = 5;
			break;
		case 9:
			cmbLowThreatAction.SelectedIndex = 6;
			break;
		}
		switch (CurrentData.ModerateThreatDefaultActionValue())
		{
		default:
			cmbModerateThreatAction.SelectedIndex = 0;
			break;
		case 3:
			cmbModerateThreatAction.SelectedIndex = 1;
			break;
		case 2:
			cmbModerateThreatAction.SelectedIndex = 2;
			break;
		case 1:
			cmbModerateThreatAction.SelectedIndex = 3;
			break;
		case 10:
			cmbModerateThreatAction.SelectedIndex = 4;
			break;
		case 6:
			cmbModerateThreatAction.SelectedIndex = 5;
			break;
		case 9:
			cmbModerateThreatAction.SelectedIndex = 6;
			break;
		}
		// High and severe threats have no cases for 6 or 9, so those codes fall to the default
		// index 0, unlike the low and moderate lists.
		switch (CurrentData.HighThreatDefaultActionValue())
		{
		default:
			cmbHighThreatAction.SelectedIndex = 0;
			break;
		case 3:
			cmbHighThreatAction.SelectedIndex = 1;
			break;
		case 2:
			cmbHighThreatAction.SelectedIndex = 2;
			break;
		case 1:
			cmbHighThreatAction.SelectedIndex = 3;
			break;
		case 10:
			cmbHighThreatAction.SelectedIndex = 4;
			break;
		}
		switch (CurrentData.SevereThreatDefaultActionValue())
		{
		default:
			cmbSevereThreatAction.SelectedIndex = 0;
			break;
		case 3:
			cmbSevereThreatAction.SelectedIndex = 1;
			break;
		case 2:
			cmbSevereThreatAction.SelectedIndex = 2;
			break;
		case 1:
			cmbSevereThreatAction.SelectedIndex = 3;
			break;
		case 10:
			cmbSevereThreatAction.SelectedIndex = 4;
			break;
		}
		// Rules 1, 4 and 12 accept only 0, 1 and 2. The other ASR combos also map 6 to index 3. No
		// ASR switch has a default, so an unlisted value keeps the combo's previous selection.
		switch (CurrentData.ASRValue(CurrentData.ASRRule1))
		{
		case 0:
			cmbAsrRule1.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule1.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule1.SelectedIndex = 2;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule2))
		{
		case 0:
			cmbAsrRule2.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule2.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule2.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule2.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule3))
		{
		case 0:
			cmbAsrRule3.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule3.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule3.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule3.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule4))
		{
		case 0:
			cmbAsrRule4.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule4.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule4.SelectedIndex = 2;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule5))
		{
		case 0:
			cmbAsrRule5.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule5.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule5.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule5.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule6))
		{
		case 0:
			cmbAsrRule6.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule6.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule6.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule6.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule7))
		{
		case 0:
			cmbAsrRule7.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule7.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule7.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule7.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule8))
		{
		case 0:
			cmbAsrRule8.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule8.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule8.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule8.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule9))
		{
		case 0:
			cmbAsrRule9.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule9.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule9.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule9.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule10))
		{
		case 0:
			cmbAsrRule10.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule10.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule10.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule10.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule11))
		{
		case 0:
			cmbAsrRule11.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule11.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule11.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule11.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule12))
		{
		case 0:
			cmbAsrRule12.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule12.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule12.SelectedIndex = 2;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule13))
		{
		case 0:
			cmbAsrRule13.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule13.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule13.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule13.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule14))
		{
		case 0:
			cmbAsrRule14.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule14.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule14.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule14.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule15))
		{
		case 0:
			cmbAsrRule15.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule15.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule15.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule15.SelectedIndex = 3;
			break;
		}
		switch (CurrentData.ASRValue(CurrentData.ASRRule16))
		{
		case 0:
			cmbAsrRule16.SelectedIndex = 0;
			break;
		case 1:
			cmbAsrRule16.SelectedIndex = 1;
			break;
		case 2:
			cmbAsrRule16.SelectedIndex = 2;
			break;
		case 6:
			cmbAsrRule16.SelectedIndex = 3;
			break;
		}
		// Only exactly 1 checks the guard box; 0, 2 or any other value unchecks it. The same holds
		// for the two guard checks below.
		if (CurrentData.RealtimeProtectionDefenderGuardValue() == 1)
		{
			chkRealtimeProtectionGuard.Checked = true;
		}
		else
		{
			chkRealtimeProtectionGuard.Checked = false;
		}
		if (CurrentData.CloudDeliveredProtectionDefenderGuardValue() == 1)
		{
			chkCloudDeliveredProtectionGuard.Checked = true;
		}
		else
		{
			chkCloudDeliveredProtectionGuard.Checked = false;
		}
		if (CurrentData.WindowsFirewallDefenderGuardValue() == 1)
		{
			chkWindowsFirewallGuard.Checked = true;
		}
		else
		{
			chkWindowsFirewallGuard.Checked = false;
		}
		// Listed values from 1 to 1440 map in ascending order to indexes 0 through 8, e.g. 60
		// gives index 5. An unlisted value keeps the old index, which then feeds the timer test
		// below.
		switch (CurrentData.RealtimeProtectionAutoReactivationValue())
		{
		case 1:
			cmbRealtimeProtectionReactivation.SelectedIndex = 0;
			break;
		case 5:
			cmbRealtimeProtectionReactivation.SelectedIndex = 1;
			break;
		case 10:
			cmbRealtimeProtectionReactivation.SelectedIndex = 2;
			break;
		case 20:
			cmbRealtimeProtectionReactivation.SelectedIndex = 3;
			break;
		case 30:
			cmbRealtimeProtectionReactivation.SelectedIndex = 4;
			break;
		case 60:
			cmbRealtimeProtectionReactivation.SelectedIndex = 5;
			break;
		case 240:
			cmbRealtimeProtectionReactivation.SelectedIndex = 6;
			break;
		case 480:
			cmbRealtimeProtectionReactivation.SelectedIndex = 7;
			break;
		case 1440:
			cmbRealtimeProtectionReactivation.SelectedIndex = 8;
			break;
		}
		// The timer is stopped first so that a reload never leaves an old countdown running. It is
		// started again only if the condition below holds.
		if (tmRealtimeProtectionAutoReactivation.Enabled)
		{
			tmRealtimeProtectionAutoReactivation.Stop();
		}
		// Starts only when real-time protection was just loaded as off and the reactivation choice
		// is not index 0, since index 0 is treated as no countdown. Starting it also stops
		// tmFiveMinuteTimer. The same stop, test and start sequence is repeated for cloud
		// protection and the firewall.
		if (!chkRealtimeProtection.Checked && cmbRealtimeProtectionReactivation.SelectedIndex != 0)
		{
			tmRealtimeProtectionAutoReactivation.Start();
			if (tmFiveMinuteTimer.Enabled)
			{
				tmFiveMinuteTimer.Stop();
			}
		}
		switch (CurrentData.CloudDeliveredProtectionAutoReactivationValue())
		{
		case 1:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 0;
			break;
		case 5:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 1;
			break;
		case 10:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 2;
			break;
		case 20:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 3;
			break;
		case 30:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 4;
			break;
		case 60:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 5;
			break;
		case 240:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 6;
			break;
		case 480:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 7;
			break;
		case 1440:
			cmbCloudDeliveredProtectionReactivation.SelectedIndex = 8;
			break;
		}
		if (tmCloudDeliveredProtectionAutoReactivation.Enabled)
		{
			tmCloudDeliveredProtectionAutoReactivation.Stop();
		}
		// Relies on chkCloudDeliveredProtection already holding its value from the start of this
		// method; moving that assignment after this point would test a stale state.
		if (!chkCloudDeliveredProtection.Checked && cmbCloudDeliveredProtectionReactivation.SelectedIndex != 0)
		{
			tmCloudDeliveredProtectionAutoReactivation.Start();
			if (tmFiveMinuteTimer.Enabled)
			{
				tmFiveMinuteTimer.Stop();
			}
		}
		switch (CurrentData.WindowsFirewallAutoReactivationValue())
		{
		case 1:
			cmbWindowsFirewallReactivation.SelectedIndex = 0;
			break;
		case 5:
			cmbWindowsFirewallReactivation.SelectedIndex = 1;
			break;
		case 10:
			cmbWindowsFirewallReactivation.SelectedIndex = 2;
			break;
		case 20:
			cmbWindowsFirewallReactivation.SelectedIndex = 3;
			break;
		case 30:
			cmbWindowsFirewallReactivation.SelectedIndex = 4;
			break;
		case 60:
			cmbWindowsFirewallReactivation.SelectedIndex = 5;
			break;
		case 240:
			cmbWindowsFirewallReactivation.SelectedIndex = 6;
			break;
		case 480:
			cmbWindowsFirewallReactivation.SelectedIndex = 7;
			break;
		case 1440:
			cmbWindowsFirewallReactivation.SelectedIndex = 8;
			break;
		}
		if (tmWindowsFirewallAutoReactivation.Enabled)
		{
			tmWindowsFirewallAutoReactivation.Stop();
		}
		// Relies on chkWindowsFirewall already holding its loaded value. Any of the three
		// reactivation timers starting also stops tmFiveMinuteTimer, whatever the other two did.
		if (!chkWindowsFirewall.Checked && cmbWindowsFirewallReactivation.SelectedIndex != 0)
		{
			tmWindowsFirewallAutoReactivation.Start();
			if (tmFiveMinuteTimer.Enabled)
			{
				tmFiveMinuteTimer.Stop();
			}
		}
		if (CurrentData.KernelLockdownValue() > 0)
		{
			chkKernelLockdown.Checked = true;
		}
		else
		{
			chkKernelLockdown.Checked = false;
		}
		// This first WDAC refresh is driven only by the kernel lockdown checkbox. A second,
		// argument-less refresh runs after CurrentData.GetWDACStatus() further down.
		UpdateWdacDisplay(chkKernelLockdown.Checked);
		if (CurrentData.ContextualEngineValue() > 0)
		{
			chkContextualEngine.Checked = true;
		}
		else
		{
			chkContextualEngine.Checked = false;
		}
		if (CurrentData.ScanAndAllowValue() > 0)
		{
			chkScanAndAllow.Checked = true;
		}
		else
		{
			chkScanAndAllow.Checked = false;
		}
		if (CurrentData.AllowByDigitalSignatureValue() > 0)
		{
			chkAllowByDigitalSignature.Checked = true;
		}
		else
		{
			chkAllowByDigitalSignature.Checked = false;
		}
		if (CurrentData.DynamicSecurityPosturesValue() > 0)
		{
			chkDynamicSecurityPostures.Checked = true;
		}
		else
		{
			chkDynamicSecurityPostures.Checked = false;
		}
		// The stored value is used directly as the index with no translation, so stored numbers
		// must equal list positions. The same holds for cmbPreferRule below.
		cmbEmailClientLinks.SelectedIndex = CurrentData.EmailClientLinksValue();
		if (CurrentData.EnableWDACUserPromptsValue() > 0)
		{
			chkWdacUserPrompts.Checked = true;
		}
		else
		{
			chkWdacUserPrompts.Checked = false;
		}
		cmbPreferRule.SelectedIndex = CurrentData.PreferRuleValue();
		// Always reset to index 2 on every load, whatever was chosen before; no stored value is
		// read for it.
		cmbWdacPolicyUpdate.SelectedIndex = 2;
		// Called before the argument-less UpdateWdacDisplay and UpdateWdacStatusDisplay, so
		// anything it refreshes in CurrentData is in place before those displays run.
		CurrentData.GetWDACStatus();
		UpdateWdacDisplay();
		// Button and combo texts are reset only when no policy build or policy update is in
		// progress. This leaves any text set during a running operation untouched.
		if (!CurrentData.BuildingWDACPolicy)
		{
			btnBuildWdacPolicy.Texts = CurrentData.RM.GetString("WGS_2");
		}
		if (!CurrentData.WDACPolicyUpdating)
		{
			cmbWdacPolicyUpdate.Texts = CurrentData.RM.GetString("SNC_3");
		}
		UpdateWdacStatusDisplay();
		// Quick-scan policy is applied here only on request. Because handlersEnabled is still
		// false, it runs before normal handling is restored.
		if (applyQuickScanPolicy)
		{
			UpdateQuickScanPolicy(false);
		}
		// Set back last, so nothing that checks this flag sees it true while controls are still
		// being filled.
		handlersEnabled = true;
	}
}
