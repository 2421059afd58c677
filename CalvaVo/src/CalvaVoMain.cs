/*
 * Checks a file the user wants to run, resolves a .lnk shortcut to its target or command line,
 * gathers the file's hash, signature and size, and shows a modal prompt for it. A rejected
 * executable, or CalvaVo's own path, stops the method early with a message box. The shortcut step
 * sets three locals, fileType, processName and processSHA256, that the rest of the method reads.
 * Any exception is caught and shown in a message box with its stack trace.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using CyberLock.API;
using Features;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Mono.Cecil;
using System.Net.Security;
using System.Security;

namespace CalvaVo
{
    internal partial class CalvaVoMain : Form
    {
        private void AttemptToRunFile(string filePath)
        {
            int fileType;
            string processName;
            string processSHA256;
            ProcessContainer processContainer;

            try
            {
                // Only portable executables are checked here. A file is rejected if its machine
                // type is not one of the four listed values. It is also rejected if its extension
                // is not .ttl and IsValidExe fails, so .ttl files skip only the second check.
                if (CurrentData.IsPortableExecutable(filePath))
                {
                    int machineType = CurrentData.GetMachineType(filePath);

                    if ((machineType != 0x1 && machineType != 0x2 && machineType != 0x3 && machineType != 0x4) || (!Path.GetExtension(filePath).ToLower().Equals(".ttl") && !ValidateFile.IsValidExe(filePath)))
                    {
                        MessageBox.Show("This is not a valid Windows executable file.", "Integrity Check", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                if (filePath.Equals(CurrentData.CalvaVoPath, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("CalvaVo cannot run itself.", "CalvaVo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                fileType = 0;
                processName = filePath.ToLower();
                // Despite its name, processSHA256 holds no hash here: C:\Tools\App.exe becomes
                // "c:\tools\app.exe" with the surrounding quotes included.
                processSHA256 = "\"" + processName + "\"";

                if (string.Equals(Path.GetExtension(filePath), ".lnk", StringComparison.OrdinalIgnoreCase))
                {
                    LnkInfo lnkInfo = LnkParser.ParseLnkFile(filePath);

                    if (string.IsNullOrEmpty(lnkInfo.Error))
                    {
                        string targetPath = lnkInfo.TargetPath?.Trim() ?? string.Empty;
                        string fullCommandLineRaw = lnkInfo.FullCommandLineRaw?.Trim() ?? string.Empty;

                        // When the target's file name counts as a parsable command line, the entry
                        // is keyed by the full raw command line, lowercased.
                        if (CurrentData.IsParsableCommandLine(Path.GetFileName(targetPath).ToLowerInvariant()))
                        {
                            fileType = 2;
                            processName = targetPath;
                            processSHA256 = fullCommandLineRaw.ToLowerInvariant();
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(targetPath) && File.Exists(targetPath))
                            {
                                // An existing target replaces filePath and processName, so every
                                // later check runs on the target, while processSHA256 keeps the
                                // quoted .lnk path and fileType stays 0.
                                filePath = targetPath;
                                processName = targetPath;
                            }
                            else
                            {
                                fileType = 2;
                                // If the target is blank, the entry falls back to the shortcut's
                                // own path.
                                processName = !string.IsNullOrWhiteSpace(targetPath) ? targetPath : filePath;
                                processSHA256 = fullCommandLineRaw.ToLowerInvariant();
                            }
                        }
                    }
                    else
                    {
                        fileType = 2;
                        // On a parse error processName stays the lowercased .lnk path, and
                        // processSHA256 is that path without quotes.
                        processSHA256 = (filePath ?? string.Empty).ToLowerInvariant();
                    }
                }

                // File details are computed only when processName exists on disk; otherwise they
                // are empty strings and a zero size, as with command-line entries.
                bool fileExists = File.Exists(processName);
                string processNameOnly = fileExists ? Path.GetFileName(processName) : string.Empty;
                string processHash = fileExists ? Crypto.GetSHA256(processName) : string.Empty;
                string processSignatureResult = fileExists ? Utilities.GetDigitalSignature(processName, true) : string.Empty;
                long processFileSize = fileExists ? Utilities.GetFileSize(processName) : 0;

                processContainer = new ProcessContainer();

                processContainer.newProcess = new ProcessItem(DateTime.Now, CurrentData.CurrentUser, CurrentData.RM.GetString("BWCombo"), fileType, 0, processNameOnly, processName, processHash, processSignatureResult, processSHA256, processFileSize, 0, "BWCombo", "File Blocked", 0, 0, -1, -1, -1, 0, 0, null, -1, -1, -1, -1);

                // This refreshes the shared CurrentData flag before copying it into the container.
                CurrentData.InternetIsActive = Utilities.CheckForInternetConnection(0xbb8);
                processContainer.InternetIsActive = CurrentData.InternetIsActive;

                processContainer.SiriusFileType = CurrentData.IsSiriusFileType(processContainer.newProcess.ProcessPath);

                // This flag is evaluated only for non-Sirius paths; otherwise it keeps its
                // default.
                if (!processContainer.SiriusFileType)
                {
                    processContainer.AllowedBySignatureOnlyFileType = CurrentData.IsAllowedBySignatureOnlyFileType(processContainer.newProcess.ProcessPath);
                }

                processContainer.dropped = true;

                if (CurrentData.IsScriptExtension(processContainer.newProcess.ProcessPath))
                {
                    // This overrides any fileType set above, including the value 2 from shortcut
                    // handling.
                    processContainer.newProcess.FileType = 1;
                }

                if (CurrentData.IsSignableFileType(processContainer.newProcess.ProcessPath))
                {
                    Utilities.GetDigitalSignatureResults(processContainer);
                }

                // ShowDialog blocks until the prompt closes, and the using block then disposes it.
                using (SimpleMiniPrompt miniPrompt = new SimpleMiniPrompt(processContainer))
                {
                    miniPrompt.ShowDialog();
                }

            }
            catch (Exception exception)
            {
                // The exception is reported and swallowed, so callers never see it.
                MessageBox.Show("CalvaVoMain: AttemptToRunFile()" + Environment.NewLine + exception.Message + Environment.NewLine + exception.StackTrace, "CalvaVo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
