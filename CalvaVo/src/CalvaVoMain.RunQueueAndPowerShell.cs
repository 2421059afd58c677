/*
 * Drains the shared file queue one background task at a time, then clears the processing flag
 * under its lock, updates the status text, and restarts the firewall. DSC get and set calls and a
 * long-running PowerShell command run off the UI thread through async wrappers. The DSC wrappers
 * return false when the call throws.
 */
using DefenderMonitor;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BELRETOR.Utils;
using LandeRen.API;
namespace CalvaVo
{
	internal partial class CalvaVoMain : Form
	{
		private async void AsCRunTestProgram(bool RunFile = false)
		{
			while (fileQueue.TryDequeue(out string FilePath))
			{
				// Each file is awaited before the next is dequeued, so files are processed one at
				// a time, in queue order, off the UI thread.
				await Task.Run(() => ProcessQueuedFile(FilePath, RunFile));
			}
			lock (queueLock)
			{
				isProcessingQueue = false;
			}
			statusLabel.Texts = CurrentData.RM.GetString("系统_正在重启防火墙");
			actionButton.Enabled = false;
			CurrentData.WDACPolicyUpdating = false;
			RestartFirewall();
		}

		private async Task<bool> DSC_GetOnGet(string args, int timeout = 120000)
		{
			bool result = false;
			try
			{
				// The lambda captures the result, so an exception thrown by RunDscGet skips the
				// assignment and the method returns false.
				await Task.Run(() => { result = RunDscGet(args, timeout); });
			}
			catch
			{
				return false;
			}
			return result;
		}

		private async Task<bool> DSC_PutOnSet(string args, int timeout = 120000)
		{
			bool result = false;
			try
			{
				await Task.Run(() => { result = RunDscSet(args, timeout); });
			}
			catch
			{
				return false;
			}
			return result;
		}

		private async void AsCRunPSCommand(string PSCommand, string PerformingScan)
		{
			scanCancellation = new CancellationTokenSource();
			ShowScanProgress(PerformingScan);
			int exitCode = -1;
			try
			{
				if (!scanCancellation.Token.IsCancellationRequested)
				{
					exitCode = await Task.Factory.StartNew(() => RunPSCommand(PSCommand), scanCancellation.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
				}
				else
				{
					exitCode = -1;
				}
				OnScanCompleted(exitCode);
			}
			catch (Exception ex)
			{
				// When an exception occurs, completion is reported with exit code 0 rather than
				// -1, and the error is then logged and shown.
				OnScanCompleted(0);
				CSM.Get().WriteEventLogEntry(EncryptedStrings.Get("", 1), string.Concat(new string[] { EncryptedStrings.Get("", 0), Environment.NewLine, ex.Message, Environment.NewLine, ex.StackTrace }), 1, 100);
				MessageBox.Show(string.Concat(new string[] { EncryptedStrings.Get("", 1), Environment.NewLine, ex.Message, Environment.NewLine, ex.StackTrace }), EncryptedStrings.Get("", 5));
			}
		}
	}
}
