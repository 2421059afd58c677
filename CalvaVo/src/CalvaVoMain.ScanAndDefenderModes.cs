/*
 * Handles three user actions on the main form: whitelisting a dropped file or folder after a
 * password check and a confirmation, running a PowerShell Start-MpScan quick scan over each folder
 * listed in the tree, and switching the active, passive and quiet mode checkboxes. Each action
 * awaits ExecuteCommandAsync or AV.Start before it updates the form. A whitelisted file becomes a
 * ProcessItem built from its hash, signature and size and is stored through CurrentData. The scan
 * keeps its CancellationTokenSource in scanCancellation, so a cancel between folders ends the loop
 * before ResetScanButtonAppearance reports the outcome.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading.Tasks;
using System.ServiceProcess;
using System.Security.Principal;
using System.Collections.Generic;

using Microsoft.Win32;

using LandeRen.API;
using Newtonsoft.Json;

namespace CalvaVo
{
    partial class CalvaVoMain : Form
    {
        #region Drag and Drop

        /// <summary>
        /// Being async void, exceptions from the awaited commands do not reach the caller; nothing
        /// runs unless OpenPassword(false) returns true.
        /// </summary>
        public async void newDragDrop(string FilePath)
        {
            if (OpenPassword(false))
            {
                string pathArgument = "" + FilePath + "";
                // Only a Yes answer continues; the dropped path is shown below the message after a
                // blank line.
                if (MessageBox.Show(CurrentData.RM.GetString("msgAddToWhitelist") + Environment.NewLine + Environment.NewLine + FilePath, CurrentData.RM.GetString("titWhitelist"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    await ExecuteCommandAsync("" + pathArgument, 0);
                    await ExecuteCommandAsync("" + pathArgument, 0);
                    // A file gets a full whitelist record, while a directory only gets a result
                    // row; a path that is neither after the commands run gets no record and no
                    // row.
                    if (File.Exists(FilePath))
                    {
                        using (ProcessContainer prcs = new ProcessContainer())
                        {
                            // The record is filled from the file itself: SHA-256 from
                            // Crypto.GetSHA256, signature and size from Utilities, and the web-app
                            // and vulnerable-app flags from CurrentData, with fixed values for the
                            // remaining arguments.
                            prcs.newProcess = new ProcessItem(DateTime.Now, CurrentData.CurrentUser, CurrentData.RM.GetString("includeFilePath"), 0, 0, Path.GetFileName(FilePath), FilePath, Crypto.GetSHA256(FilePath), Utilities.GetDigitalSignature(FilePath, true), null, Utilities.GetFileSize(FilePath), 0, null, null, 2, 0, -1, -1, -1, 0, 0, null, CurrentData.IsWebApp(FilePath), -1, CurrentData.IsVulnerableApp(FilePath), -1);
                            Utilities.GetDigitalSignatureResults(prcs);
                            prcs.SiriusFileType = CurrentData.IsSiriusFileType(prcs.newProcess.ProcessPath);
                            // Only files that IsSiriusFileType accepts get an LLM result, looked
                            // up in the analysis table by hash and file size.
                            if (prcs.SiriusFileType)
                            {
                                prcs.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, prcs.newProcess.ProcessHash, prcs.newProcess.FileSize);
                            }
                            CurrentData.AddItemToWhiteList(prcs.newProcess);
                            // After the awaits this method may resume off the UI thread, so the
                            // result row is queued with BeginInvoke when the form needs
                            // marshalling.
                            if (InvokeRequired)
                                BeginInvoke(new AddResultDelegate(AddResult), new object[] { FilePath, false });
                            else
                                AddResult(FilePath, false);
                        }
                    }
                    else if (Directory.Exists(FilePath))
                    {
                        // The separator is appended before the row is added, so C:\Data is listed
                        // as C:\Data\.
                        if (InvokeRequired)
                            BeginInvoke(new AddResultDelegate(AddResult), new object[] { FilePath + System.IO.Path.DirectorySeparatorChar, false });
                        else
                            AddResult(FilePath + System.IO.Path.DirectorySeparatorChar, false);
                    }
                }
            }
        }
        #endregion

        #region Scan Operations.

        // New ScanFunctions.
        private async Task PerformScanning()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            // Flattens the result nodes of the folder tree into one list; with no nodes, only an
            // information box is shown.
            AddResultNodes(lstFolders.Nodes, nodes);

            if (nodes.Count >= 1)
            {
                // showing the progress strip control.
                lblScanningComment.Visible = false;
                lstFolders.Visible = false;
                lblScanStrip.Height = tsStrip.Height;
                IntPtr hrgn = NativeMethods.CreateRoundRectRgn(0, 0, lblScanStrip.Width, lblScanStrip.Height, 15, 15);
                lblScanStrip.Region = Region.FromHrgn(hrgn);
                // The Region is built from the native rounded-rectangle handle with 15-pixel
                // corners, and that handle is released straight afterwards.
                lblScanStrip.Region.ReleaseHrgn(hrgn);

                // A new token source for each scan run; it is checked before every folder and
                // passed to both StartNew and AV.Start.
                scanCancellation = new CancellationTokenSource();
                string dataBaseName = CurrentData.RM.GetString("titData");
                string oDBItems = "";
                UpdateScanStatus(dataBaseName);
                // Ends as -1 after a cancel, 0 after an exception, or otherwise the value AV.Start
                // returned for the last folder scanned.
                int scanResult = -1;

                try
                {
                    foreach (TreeNode nd in nodes)
                    {
                        oDBItems = CurrentData.RM.GetString("titLastScan") + " : " + nd.Tag?.ToString();
                        lblDBItems.Text = oDBItems;
                        // The node's Tag is the scan path, escaped for a double-quoted PowerShell
                        // string, so C:\a$b is written as C:\a`$b inside the quotes.
                        string scanCommand = "Start-MpScan -ScanPath \"" + EscapePowerShellString(nd.Tag?.ToString()) + "\" -ScanType \"QuickScan\"";
                        string PSCommand = "" + scanCommand;
                        if (!scanCancellation.Token.IsCancellationRequested)
                        {
                            // Each scan runs as a long-running task, keeping the UI responsive,
                            // and the folders are scanned one after another because each task is
                            // awaited.
                            scanResult = await Task.Factory.StartNew(() => AV.Start(scanCancellation.Token, PSCommand), scanCancellation.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                        }
                        else
                        {
                            scanResult = -1;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    scanResult = 0;
                    // The exception is written to the event log and also shown to the user, then
                    // the loop is abandoned.
                    CSM.Get().WriteEventLogEntry("CalvaVo", "Exception at Thread: Folder Scan:" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 1, 100);
                    MessageBox.Show("" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, "");
                }
                ResetScanButtonAppearance(scanResult);
            }
            else
                MessageBox.Show(CurrentData.RM.GetString(""), CurrentData.RM.GetString(""), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The backtick is doubled first so that backticks added for $ and quotes are not escaped
        /// again: a`" becomes a```". Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapePowerShellString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return value.Replace("`", "``").Replace("$", "`$").Replace("\"", "`\"");
        }

        #endregion

        public async void cbxActive_CheckedChanged(object sender, EventArgs e)
        {
            // The handler reads the new state from the sender and writes it back to the checkbox
            // before running the command for that state.
            bool enabled = ((CheckBox)sender).Checked;

            if (enabled)
            {
                cbxActive.Checked = true;
                await ExecuteCommandAsync("", 0);
            }
            else
            {
                cbxActive.Checked = false;
                await ExecuteCommandAsync("", 0);
            }
        }

        public async void cbxPassive_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = ((CheckBox)sender).Checked;

            // Unlike the other two mode handlers, this one also calls SetPassiveMode, and turning
            // it on highlights the passive label while dimming the active and quiet labels.
            if (enabled)
            {
                cbxPassive.Checked = true;
                await ExecuteCommandAsync("", 0);
                lblPassiveMode.ForeColor = activeModeColor;
                lblActiveMode.ForeColor = inactiveModeColor;
                lblQuietMode.ForeColor = inactiveModeColor;
                SetPassiveMode(true);
            }
            else
            {
                cbxPassive.Checked = false;
                await ExecuteCommandAsync("", 0);
                SetPassiveMode(false);
            }
        }

        public async void cbxQuiet_CheckedChanged(object sender, EventArgs e)
        {
            // Follows the same pattern as the active handler, with no label colours or
            // passive-mode change.
            bool enabled = ((CheckBox)sender).Checked;

            if (enabled)
            {
                cbxQuiet.Checked = true;
                await ExecuteCommandAsync("", 0);
            }
            else
            {
                cbxQuiet.Checked = false;
                await ExecuteCommandAsync("", 0);
            }
        }

    }
}
