/*
 * Three selection handlers on the main form react to combo-box changes: two start a WDAC policy
 * build for a chosen audit period or scan location, and one sends a CPU load level as a command.
 * The two build handlers share a busy guard through CurrentData.WDACPolicyUpdating and
 * BuildingWDACPolicy. While either flag is set, a new build request only shows a message. When
 * WDACStatus is 2, the user must confirm, and the mode is switched to 1 before building. The scan
 * handler keeps its paths and result in a ScanLocationBuildState, runs the build on a worker
 * thread, then reapplies lockdown, restores the mode if needed and deletes temporary policy files.
 */
using LandeRen.API;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace CalvaVo
{
	internal partial class CalvaVoMain : Form
	{
		private async void AuditPeriodSelectionChanged(object sender, EventArgs e)
		{
			// handlersEnabled false makes every handler here return without doing anything.
			if (!handlersEnabled)
			{
				return;
			}
			if (CurrentData.WDACPolicyUpdating || CurrentData.BuildingWDACPolicy)
			{
				BeginInvoke(new Action(ShowPolicyUpdatingMessage));
				return;
			}
			// Answering No returns before any busy flag is set, so nothing is left locked.
			if (CurrentData.WDACStatus == 2)
			{
				if (MessageBox.Show(string.Concat(new string[]
				{
					CurrentData.RM.GetString(fq.cqa("", 8)),
					Environment.NewLine,
					Environment.NewLine,
					CurrentData.RM.GetString(fq.cqa("", 6)),
					Environment.NewLine,
					Environment.NewLine,
					CurrentData.RM.GetString(fq.cqa("", 0)),
					Environment.NewLine,
					Environment.NewLine,
					CurrentData.RM.GetString(fq.cqa("", 5))
				}), CurrentData.RM.GetString(fq.cqa("", 6)), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
				{
					return;
				}
				await SetWdacModeAsync(1);
			}
			// These flags are set before the worker starts, so both build handlers stay blocked
			// until the flags are cleared.
			CurrentData.WDACPolicyUpdating = true;
			CurrentData.BuildingWDACPolicy = true;
			lblPolicyBuilding.Enabled = true;
			BeginInvoke(new Action(ShowAnalyzingOnBuildButton));
			cmbAuditPeriod.ForeColor = updatingColor;
			btnClose.Top = cmbAuditPeriod.Top + 3;
			btnClose.Visible = true;
			// Each index maps to a negative day offset for the audit window. For example, index 2
			// passes -14.
			switch (cmbAuditPeriod.SelectedIndex)
			{
			case 0:
				BackgroundWorkerAuditWhitelistHandler(CurrentData.GetWDACStatus(), -1);
				break;
			case 1:
				BackgroundWorkerAuditWhitelistHandler(CurrentData.GetWDACStatus(), -7);
				break;
			case 2:
				BackgroundWorkerAuditWhitelistHandler(CurrentData.GetWDACStatus(), -14);
				break;
			case 3:
				BackgroundWorkerAuditWhitelistHandler(CurrentData.GetWDACStatus(), -30);
				break;
			}
		}

		private async void ScanLocationSelectionChanged(object sender, EventArgs e)
		{
			// Created before the early returns so the guard message can be posted through it. It
			// carries data across the awaits into Task.Run and the posted UI callbacks.
			ScanLocationBuildState state = new ScanLocationBuildState();
			state.owner = this;
			if (!handlersEnabled)
			{
				return;
			}
			if (CurrentData.WDACPolicyUpdating || CurrentData.BuildingWDACPolicy)
			{
				BeginInvoke(new Action(state.ShowPolicyUpdating));
				return;
			}
			if (CurrentData.WDACStatus == 2)
			{
				if (MessageBox.Show(string.Concat(new string[]
				{
					CurrentData.RM.GetString(fq.cqa("", 7)),
					Environment.NewLine,
					Environment.NewLine,
					CurrentData.RM.GetString(fq.cqa("", 0)),
					Environment.NewLine,
					Environment.NewLine,
					CurrentData.RM.GetString(fq.cqa("", 3)),
					Environment.NewLine,
					Environment.NewLine,
					CurrentData.RM.GetString(fq.cqa("", 7))
				}), CurrentData.RM.GetString(fq.cqa("", 2)), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
				{
					return;
				}
				// Any value other than -1 marks a pending mode restore, which the end of this
				// method performs.
				wdacRestoreState = 3;
			}
			CurrentData.WDACPolicyUpdating = true;
			CurrentData.BuildingWDACPolicy = true;
			state.result = false;
			state.scanPaths = null;
			// Index 0 defers the analyzing display until the file dialog returns OK.
			if (cmbScanLocation.SelectedIndex > 0)
			{
				if (wdacRestoreState != -1)
				{
					await SetWdacModeAsync(1);
				}
				BeginInvoke(new Action(state.ShowAnalyzing));
				cmbScanLocation.ForeColor = updatingColor;
				btnClose.Top = cmbScanLocation.Top + 3;
				btnClose.Visible = true;
				lblPolicyBuilding.Enabled = true;
			}
			switch (cmbScanLocation.SelectedIndex)
			{
			case 0:
			{
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.Title = fq.cqa("", 2);
				dialog.Filter = fq.cqa("", 1);
				dialog.CheckFileExists = false;
				dialog.CheckPathExists = true;
				dialog.FileName = fq.cqa("", 7);
				dialog.InitialDirectory = Environment.GetEnvironmentVariable(fq.cqa("", 5));
				// If the dialog is cancelled, scanPaths stays null: no build runs, but the cleanup
				// below still resets flags and reapplies lockdown.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					if (wdacRestoreState != -1)
					{
						await SetWdacModeAsync(1);
					}
					BeginInvoke(new Action(state.ShowAnalyzingForChosenPath));
					cmbScanLocation.ForeColor = updatingColor;
					btnClose.Top = cmbScanLocation.Top + 3;
					btnClose.Visible = true;
					lblPolicyBuilding.Enabled = true;
					state.scanPaths = new string[]
					{
						dialog.FileName
					};
				}
				// The dialog is disposed whether or not a file was chosen.
				dialog.Dispose();
				break;
			}
			case 1:
				state.scanPaths = new string[]
				{
					fq.cqa("", 6)
				};
				break;
			case 2:
				state.scanPaths = new string[]
				{
					Environment.GetEnvironmentVariable(fq.cqa("", 0)) + fq.cqa("", 3)
				};
				break;
			case 3:
				state.scanPaths = new string[]
				{
					Environment.GetEnvironmentVariable(fq.cqa("", 4)) + fq.cqa("", 1),
					Environment.GetEnvironmentVariable(fq.cqa("", 1)) + fq.cqa("", 5)
				};
				break;
			case 4:
				state.scanPaths = new string[]
				{
					Environment.GetEnvironmentVariable(fq.cqa("", 7)) + fq.cqa("", 1)
				};
				break;
			case 5:
				state.scanPaths = new string[]
				{
					Environment.GetEnvironmentVariable(fq.cqa("", 7)) + fq.cqa("", 6)
				};
				break;
			}
			if (state.scanPaths != null)
			{
				// An exception from BuildPolicy is swallowed, so state.result stays false and the
				// failure message is shown.
				try
				{
					await Task.Run(new Action(state.BuildPolicy));
				}
				catch
				{
				}
			}
			// Lockdown is reapplied with the current status on every path, even when nothing was
			// built.
			CSM.Get().WDACLockdown(CurrentData.WDACStatus);
			if (state.result)
			{
				BeginInvoke(new Action(state.ShowPolicySucceeded));
			}
			else
			{
				BeginInvoke(new Action(state.ShowPolicyFailed));
			}
			cmbScanLocation.ForeColor = defaultColor;
			BeginInvoke(new Action(state.RestoreBuildButtonText));
			btnClose.Visible = false;
			// The marker is cleared before the async lockdown call, so the restore runs once per
			// build.
			if (wdacRestoreState != -1)
			{
				wdacRestoreState = -1;
				BeginInvoke(new Action(state.StartWdacUpdate));
				cmbWdacLockdown.ForeColor = updatingColor;
				await ApplyWdacLockdownAsync(2);
				BeginInvoke(new Action(state.FinishWdacUpdate));
				cmbWdacLockdown.ForeColor = defaultColor;
			}
			// The busy flags are cleared only after any mode restore, so the handlers stay blocked
			// throughout.
			lblPolicyBuilding.Enabled = false;
			CurrentData.WDACPolicyUpdating = false;
			CurrentData.BuildingWDACPolicy = false;
			RefreshStatus();
			// The temporary and merged policy files are removed whatever the build result was.
			if (File.Exists(CurrentData.TempPolicyPath))
			{
				File.Delete(CurrentData.TempPolicyPath);
			}
			if (File.Exists(CurrentData.MergedPolicyPath))
			{
				File.Delete(CurrentData.MergedPolicyPath);
			}
		}

		private async void LevelSelectionChanged(object sender, EventArgs e)
		{
			if (!handlersEnabled)
			{
				return;
			}
			// 50 is the fallback for an index outside 0–7. Otherwise the level is (index + 1) ×
			// 10, so index 3 gives 40.
			int level = 50;
			switch (cmbAverageCpuLoad.SelectedIndex)
			{
			case 0:
				level = 10;
				break;
			case 1:
				level = 20;
				break;
			case 2:
				level = 30;
				break;
			case 3:
				level = 40;
				break;
			case 4:
				level = 50;
				break;
			case 5:
				level = 60;
				break;
			case 6:
				level = 70;
				break;
			case 7:
				level = 80;
				break;
			}
			// The level is appended as text to a fixed command prefix. The notification panel is
			// shown only after the command's await completes.
			await ExecuteCommandAsync(fq.cqa("", 4) + level.ToString(), 0);
			SetNotificationPanelVisible(true);
		}
	}
}
