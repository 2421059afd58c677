/*
 * Decides whether a newly started process, described by a ProcessContainer, may run, and returns
 * that verdict from HandleProcess. The method works through an ordered series of gates. First come
 * Windows Sandbox redirection and email-link handling, then fixed allow rules and a learning mode
 * that records everything while kernel lockdown is off. Snapshot and WDAC lookups, path exclusions
 * and installer handling follow, then a rule switch on FileType, and finally signature,
 * attack-chain and user-prompt fallbacks. Most gates write their outcome into VC.allows, VC.RuleID
 * and VC.ScanAndAllow, and the finally block reads VC.allows to record allowed parent/child pairs
 * in CurrentData.AttackChainNodes or to log a denial. Prompts run on the main form's thread
 * through Invoke, and SetWinCMDElements rewrites the container when a command line's first
 * argument ends with one of several suffixes.
 */
using AnalysisService;
using CyberLock.API.Diagnostics;
using CyberLock.API.Security.AccessControl;
using SyntacticAnalysis;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalvaVo
{
    /// <summary>
    /// Holds the form used for prompts and a flag raised when an installer run is allowed; all
    /// decision logic lives in HandleProcess, which needs nothing beyond construction before it is
    /// called.
    /// </summary>
    class NewProcessHandler : IDisposable
    {
        // Flag: Has Dispose already been called?
        bool disposed = false;
        /// <summary>
        /// Set to true only in the installer branch of HandleProcess and never cleared in this
        /// class, so once raised it stays raised for the life of the instance.
        /// </summary>
        bool _updateRequested;
        /// <summary>
        /// Read-only view of _updateRequested, so callers can see after HandleProcess returns that
        /// an allowed installer asked for an update.
        /// </summary>
        internal bool UpdateRequested
        {
            get { return _updateRequested; }
        }

        /// <summary>
        /// Looks up an open form by name when the handler is constructed and casts it to
        /// CalvaVoMain. If no form with that name is open, the indexer yields null, and every later
        /// Invoke on _Main throws; the catch in HandleProcess turns that into a denial.
        /// </summary>
        internal CalvaVoMain _Main = (CalvaVoMain)Application.OpenForms[StringCipher.Decrypt("PVZRTWtS", "pUcIs")];

        internal NewProcessHandler(int threadCount)
        {
        }

        /// <summary>
        /// The link demand requires the immediate caller to hold unrestricted environment
        /// permission under code access security. HandleProcess returns true to let the process run
        /// and false to deny it, and it leaves its reasons on VC (RuleID, Action, title, flags) for
        /// the caller.
        /// </summary>
        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        internal bool HandleProcess(ProcessContainer VC)
        {
            // A null container is treated as allowed and returns before the using block, so
            // nothing is disposed, recorded or logged.
            if (VC == null) return true;
            // The same early allow applies when the container carries no process description.
            if (VC.newProcess == null) return true;

            // Disposes the container whenever the method leaves this block, including every return
            // inside the try further down.
            using (VC)
            {
                // This flag is passed by ref into the email-link prompt from inside a lambda.
                // Control.Invoke blocks until the delegate has run on the UI thread, so any value
                // the prompt writes is in place before the sandbox decision below reads it.
                bool EmailClientSandboxChecked = false;
                String EmailClientSandboxUrl = String.Empty;

                // The title defaults to the process path. Later branches may replace it with the
                // extracted URL, an empty string or the command-line arguments, and the caller
                // sees whichever value is last.
                VC.title = VC.newProcess.ProcessPath;

                // Any exception thrown in this try sets VC.allows to false, so failures deny. The
                // finally block runs even for the early returns inside, so early allows still add
                // attack-chain nodes and early denials are still written to the event log.
                try
                {
                    // Disposes the process description when the inner block ends. The finally
                    // block and the code after it still read VC.newProcess fields.
                    using (VC.newProcess)
                    {
                        // Windows Sandbox Handling
                        if (CurrentData.WindowsSandboxIsInstalled)
                        {
                            // Redirection into Windows Sandbox: architecture value 1 and value 2
                            // each compare the process hash with a different constant, and any
                            // other architecture value skips this test. On a match the container
                            // is launched in the sandbox with an empty URL, and the host launch is
                            // denied by returning false.
                            if ((CurrentData.SystemArchitecture == 1 && VC.newProcess.ProcessHash.Equals(StringCipher.Decrypt("WWBQVmRLV2NDYoh7SrQ=", "RbxEN"))) ||
                                    (CurrentData.SystemArchitecture == 2 && VC.newProcess.ProcessHash.Equals(StringCipher.Decrypt("Oh4pAFcYLHcVI8RsabCL3NXWpORT", "FwNmC"))))
                            {
                                WindowsSandbox.RunInWindowsSandbox(VC, String.Empty);
                                return false;
                            }

                            // Email Client Link Check
                            if (CurrentData.EmailClientLinks > 0 && CurrentData.IsParentEmailClientAndChildWebBrowser(VC))
                            {
                                // The URL is pulled from the command-line arguments of the browser
                                // started by the email client, and it may come back empty.
                                EmailClientSandboxUrl = WindowsSandbox.ExtractUrl(VC.newProcess.CommandLine.Arguments);

                                // A URL that counts as a recent duplicate is denied without a
                                // prompt or a sandbox launch, and the title is cleared so the
                                // caller shows no URL.
                                if (WindowsSandbox.IsRecentDuplicate(EmailClientSandboxUrl))
                                {
                                    VC.title = String.Empty;
                                    return false;
                                }

                                // EmailClientLinks 1 asks the user and 2 sandboxes without asking.
                                // Any other positive value does neither, so
                                // EmailClientSandboxChecked stays false and the link is denied
                                // without a sandbox launch.
                                if (CurrentData.EmailClientLinks == 1)
                                {
                                    // Invoke runs the prompt synchronously on the form's thread,
                                    // because the form cannot be touched from this handler's
                                    // thread.
                                    _Main.Invoke(new Action(() =>
                                    {
                                        _Main.OpenMicroPrompt(VC, ref EmailClientSandboxChecked);
                                    }));
                                }
                                else if (CurrentData.EmailClientLinks == 2)
                                {
                                    EmailClientSandboxChecked = true;
                                }

                                // If the container is already marked allowed when this point is
                                // reached, for example after the prompt that received VC, the
                                // browser starts on the host and the sandbox is skipped.
                                if (VC.allows)
                                {
                                    return true;
                                }

                                // The sandbox launch needs both the checked flag and a non-empty
                                // URL. With the flag set but no URL, nothing is launched and the
                                // host launch is still denied.
                                if (EmailClientSandboxChecked && !String.IsNullOrEmpty(EmailClientSandboxUrl))
                                {
                                    WindowsSandbox.RunInWindowsSandbox(VC, EmailClientSandboxUrl);
                                }
                                // For two specific parent process names the title carries the URL,
                                // and for all other email clients it is cleared. Both paths deny
                                // the host launch at the end of this block.
                                if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("PLnCp/S+Eecqkti/4cKAmF3IznaqqVFjKMYctA==", "RqpvW")) ||
                                    VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("BLqTDUI79Hd49hm2RXcQj+iEVhK8OMhqiJXWVg==", "kqaEs")))
                                {
                                    VC.title = EmailClientSandboxUrl;
                                }
                                else
                                {
                                    VC.title = String.Empty;
                                }
                                return false;
                            }
                        }

                        // The command line is lowercased through its string form and cast back to
                        // WinCmd, so every later StartsWith, Equals and Contains against it sees
                        // lowercase text. An uppercase constant can therefore never match it.
                        VC.newProcess.CommandLine = (WinCmd)VC.newProcess.CommandLine.ToString().ToLower();

                        // All three parts must match: the exact process path, the command-line
                        // prefix and the exact parent path. The process is then allowed at once,
                        // before lockdown mode or any snapshot is consulted.
                        if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 1)) &&
                            VC.newProcess.CommandLine.ToString().StartsWith(StringCipher.Decrypt("", 2)) &&
                            VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 6)))
                        {
                            VC.allows = true;
                            return true;
                        }

                        // Trusted Command Line Check
                        if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("HFyHBhzqYL4WOAkonrN+sKGwklhX3Y/Xt2e/Gw==", "fzbGG")) &&
                            VC.newProcess.CommandLine.ToString().StartsWith(StringCipher.Decrypt("cQTOzvPW7wqBEWHu9c3jU+WSweRH9gQLfDY=", "YItBy")) &&
                            CurrentData.IsParentProcessInCurrentWhiteList(VC.newProcess.ProcessPath, VC.newProcess.FileSize) > 0)
                        {
                            // Reached when the process path and command-line prefix match fixed
                            // values and IsParentProcessInCurrentWhiteList returns a positive
                            // count. Note that it is called here with the process's own path and
                            // file size, not the parent's.
                            VC.allows = true;
                            return true;
                        }

                        // The whole command line must equal a constant prefix, then the process
                        // path, then a constant suffix. Any extra argument or spacing breaks the
                        // match.
                        if (VC.newProcess.CommandLine.ToString().Equals(StringCipher.Decrypt("2DnzOy3GApExZ33iI4UPoOFKzYRwrthf1A==", "qomqJ") + VC.newProcess.ProcessPath + StringCipher.Decrypt("dDbyqB4/aquOkxv7rf1moQ==", "MyZNx")))
                        {
                            VC.allows = true;
                            return true;
                        }

                        // With kernel lockdown off, every process that reaches this point is
                        // allowed and recorded, so the whitelist learns what runs on the machine.
                        if (!CurrentData.KernelLockdown)
                        {
                            VC.allows = true;
                            // Action is set before recording, so the stored whitelist entry
                            // carries this label.
                            VC.newProcess.Action = StringCipher.Decrypt("voh2IrvpKelawjpWB+AM", "lUzKq");

                            // FileType 2 entries are stored as command lines with their score, and
                            // every other FileType is added to the process whitelist.
                            if (VC.newProcess.FileType == 2)
                            {
                                CurrentData.UpdateCommandLine((string)VC.newProcess.CommandLine, StringCipher.Decrypt("FJ5Zu1EIRVEDKlmp0Q==", "fWacu"), VC.newProcess.ProcessPath, VC.newProcess.ParentProcessPath, VC.newProcess.SiriusLLMResult);
                            }
                            else
                            {
                                CurrentData.AddItemToWhiteList(VC.newProcess);
                            }
                            // VC.allows was set to true just above, so this always returns true.
                            return VC.allows;
                        }
                        else
                        {
                            // Blocked File Type Handling
                            if (!VC.newProcess.ProcessPath.Equals(VC.newProcess.CommandLine.ToString().Replace(StringCipher.Decrypt("zssIzu3OsC87aUj4ZJ2rGlGGLsTN+Elm", "guUmY"), "").Trim()))
                            {
                                // Entered only when the command line, after a constant token is
                                // removed and the result trimmed, differs from the process path,
                                // that is, when the process was started with more than its own
                                // path. The blocked-type result stays on VC, and the attack-chain
                                // gate near the end runs only when it equals String.Empty.
                                VC.BlockedFileType = CurrentData.IsBlockedFileType(VC);

                                // For one blocked type and two specific host paths, the launch is
                                // judged as a command line (FileType 2) against the executable
                                // path the container carries, instead of against the host.
                                if (VC.BlockedFileType == StringCipher.Decrypt("", 4) && (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 5)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 4))))
                                {
                                    VC.newProcess.FileType = 2;
                                    VC.newProcess.ProcessPath = VC.ExecutablePath;
                                }

                                // The identity swap below happens only for plain files (FileType
                                // 0) of a blocked type whose executable path is neither a system
                                // nor a Program Files process and does not end with a constant
                                // suffix.
                                if (!String.IsNullOrEmpty(VC.BlockedFileType) && VC.newProcess.FileType == 0 && !CurrentData.IsSystemProcess(VC.ExecutablePath) && !CurrentData.IsProgramFilesProcess(VC.ExecutablePath) && !VC.ExecutablePath.EndsWith(StringCipher.Decrypt("8xC5qnR69FS3DIq/iQ==", "DlrhS")))
                                {
                                    // The host becomes the parent and the opened file becomes the
                                    // process. For host H opening file F, the parent fields end up
                                    // as H and the process fields as F, with hash, publisher and
                                    // size recomputed from F. Snapshot, whitelist and rule checks
                                    // then judge F.
                                    VC.newProcess.ParentProcessPath = VC.newProcess.ProcessPath;
                                    VC.newProcess.ParentProcessName = Path.GetFileName(VC.newProcess.ParentProcessPath);

                                    VC.newProcess.ProcessPath = VC.ExecutablePath;
                                    VC.newProcess.ProcessName = Path.GetFileName(VC.newProcess.ProcessPath);
                                    VC.newProcess.ProcessHash = Crypto.GetSHA256(VC.newProcess.ProcessPath);
                                    VC.newProcess.ProcessPublisher = Utilities.GetDigitalSignature(VC.newProcess.ProcessPath, true);
                                    VC.newProcess.FileSize = Utilities.GetFileSize(VC.newProcess.ProcessPath);
                                }
                            }
                        }

                        // The snapshot lookup runs only for FileType values below 2, so command
                        // lines can only reach the known state through the WDAC test next.
                        if (VC.newProcess.FileType < 2)
                        {
                            VC.IsProcessInCurrentSnapShot = CurrentData._whitelistStorage.DoesProcessExists(VC.newProcess);
                        }

                        // A process that WDAC storage reports as allowed counts the same as one
                        // found in the snapshot.
                        if (!VC.IsProcessInCurrentSnapShot && CurrentData._whitelistStorage.IsWDACAllowedProcess(VC.newProcess))
                        {
                            VC.IsProcessInCurrentSnapShot = true;
                        }

                        // Known processes are allowed at once. The finally block still adds them
                        // to the attack chain.
                        if (VC.IsProcessInCurrentSnapShot)
                        {
                            VC.allows = true;
                            return true;
                        }

                        // The Sirius file-type flag decides later whether a cached score is
                        // fetched. The signature-only flag is computed only for files that are not
                        // of that type.
                        VC.SiriusFileType = CurrentData.IsSiriusFileType(VC.newProcess.ProcessPath);
                        if (!VC.SiriusFileType)
                        {
                            VC.AllowedBySignatureOnlyFileType = CurrentData.IsAllowedBySignatureOnlyFileType(VC.newProcess.ProcessPath);
                        }

                        // Each configured exclusion is lowercased, then tested as a prefix of the
                        // process path. A match allows the process, labels it, adds it to the
                        // whitelist and returns before the network probe below.
                        if (CSM.Get().GetPathExclusions().ToList().Any(pe => VC.newProcess.ProcessPath.StartsWith(pe.ToLower())))
                        {
                            VC.allows = true;
                            VC.newProcess.Action = StringCipher.Decrypt("BxBNs8Uk78cE3kAFIZECxw==", "qdcwr");
                            CurrentData.AddItemToWhiteList(VC.newProcess);
                            return VC.allows;
                        }

                        // The internet probe runs with the argument 3000. The result is stored
                        // both in the shared CurrentData and on this container, where the online
                        // signature lookup and later rules read it.
                        CurrentData.InternetIsActive = Utilities.CheckForInternetConnection(3000);
                        VC.InternetIsActive = CurrentData.InternetIsActive;
                        // Whether the web app is running feeds every dynamic-posture denial in the
                        // switch.
                        VC.WebAppIsRunning = Utilities.WebAppIsRunning();


                        // Fills the signature fields (DigitalSignatureVerified, SignerName,
                        // SignerThumbprint and so on) that many rules below read. Command lines
                        // and unsignable types skip this and go into the rules with whatever
                        // values those fields already hold.
                        if (VC.newProcess.FileType != 2 && CurrentData.IsSignableFileType(VC.newProcess.ProcessPath))
                        {
                            Utilities.GetDigitalSignatureResults(VC);
                        }

                        // Only the value -1 triggers the online signer lookup, and only while
                        // online. Offline the value stays -1, so rules that require 1 do not
                        // match.
                        if (VC.InternetIsActive && VC.DigitalSignatureVoodooVerified == -1)
                        {
                            VC.DigitalSignatureVoodooVerified = SQL.IsDigitalSignatureVoodooVerified(VC.SignerName);
                        }

                        // Installer handling runs for any process that is not at one constant path
                        // and that the installer check accepts. Every path through it returns, so
                        // installers never reach the rule switch.
                        if (!VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("dt9RBMd/8NBeeWLpio/J9mFY7BUVyKh/i7z+oxIQOxPV+uk+G/8NYn5ZqXXBoAOrbEcVYNVz4LOV4In5lxOYPQ==", "gDVtM")) && Utilities.IsValidQuadaTecInstaller(VC))
                        {
                            // For installers whose name has this prefix, a WDAC status of 2 first
                            // switches WDAC lockdown to 1 and writes an HKLM registry value of 1;
                            // the installer is then allowed.
                            if (VC.newProcess.ProcessName.StartsWith(StringCipher.Decrypt("6R/dd9kfcJEwoCMEbOfnx927KDn7aK4PPBRSmw==", "XmzwV")))
                            {
                                if (CurrentData.GetWDACStatus() == 2)
                                {
                                    CSM.Get().WDACLockdown(1);
                                    CSM.Get().WriteHKLMRegistryValue(StringCipher.Decrypt("9OD9BTkCnrb4sZC1ej7L3bsk/tI+Wo8TGxz4QTpktYBeAM0j", "rMPtE"), StringCipher.Decrypt("A/MQdT0ORzQ4SdWGptrskDDkYOViU1GfNMNSJvu0sZk=", "qJTAP"), StringCipher.Decrypt("3h5K79h+8fkYvvtl9ReJ4LYY3I87cVYLiBuJb1KUBgZzKqszU9MX3DcmmkhK50OT", "VfBIv"), 1);
                                }
                            }
                            else if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("C8fnZH1jyDeYDpJANY5/u9LwMiEYu7riFYL7zw==", "ozBZb")))
                            {
                                // Installers under this path prefix switch WDAC lockdown to 0 and
                                // are then allowed.
                                CSM.Get().WDACLockdown(0);
                            }
                            else
                            {
                                // Any other installer that passed the check is denied here and
                                // does not raise the update flag.
                                VC.allows = false;
                                return false;
                            }
                            // Both allowed installer paths raise _updateRequested, which callers
                            // read through UpdateRequested.
                            VC.allows = true;
                            _updateRequested = true;
                            return VC.allows;
                        }

                        // A process that is itself a parsable command-line host, or was started by
                        // one, is re-classed as FileType 2. Its command line is then judged in
                        // case 2 rather than its file.
                        if (!VC.allows)
                        {
                            if (CurrentData.IsParsableCommandLine(VC.newProcess.ProcessName) || CurrentData.IsParsableCommandLine(VC.newProcess.ParentProcessName))
                            {
                                VC.newProcess.FileType = 2;
                            }
                        }

                        // Each case leaves its verdict in VC.allows and names the rule that
                        // decided in VC.RuleID. A FileType outside 0 to 3 skips every case and
                        // goes straight to the signature, attack-chain and prompt fallbacks.
                        switch (VC.newProcess.FileType)
                        {
                            // Case 0 is an ordered else-if chain on locations and parents. Only
                            // the first branch whose condition holds sets the RuleID and applies
                            // its rules, so moving a branch earlier hides the ones after it.
                            case 0:
                                // Trusted Process Chain Rules
                                if ((VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("iSLEKnXfJG9yuNnM", "yacDp")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("EoITueTJUNcZ/gYf5wDr", "GlNKf"))) && 
                                    (Utilities.GetDigitalSignature(VC.newProcess.ParentProcessPath, true).ToUpper().StartsWith(CurrentData.NewSigThumbprint) || 
                                    Utilities.GetDigitalSignature(VC.newProcess.ParentProcessPath, true).ToUpper().StartsWith(CurrentData.OldSigThumbprint)))
                                {
                                    // The parent path is one of two fixed paths, and its
                                    // signature, uppercased, starts with either the new or the old
                                    // thumbprint. Keeping both thumbprints lets parents signed
                                    // with either certificate pass.
                                    VC.RuleID = StringCipher.Decrypt("koY0vU8PD+WN1D6GwxsI", "FTFue");
                                    VC.allows = true;
                                }
                                else if (CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && VC.newProcess.CommandLine.Process.ToString().Equals(VC.newProcess.ProcessPath))
                                {
                                    // The process was launched from Explorer with a command line
                                    // whose executable part is exactly the process path.
                                    VC.RuleID = StringCipher.Decrypt("5RULUM9bReAOHVGOty2Oh2T32I72Yam1IU+Z", "Pnwzt");

                                    // For one process name, SetWinCMDElements may rewrite the
                                    // path, hash, publisher and command line to the launched
                                    // target, so the location checks below judge the target.
                                    if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 3)))
                                    {
                                        SetWinCMDElements(VC);
                                    }

                                    // Program Files and system locations are allowed outright;
                                    // anything else is marked for the score-based scan-and-allow
                                    // step after the chain.
                                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || CurrentData.IsSystemProcess(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    else
                                    {
                                        VC.ScanAndAllow = true;
                                    }

                                    // A suspicious command line overrides an allow given just
                                    // above. It also sets possibleExploit, which shuts off the
                                    // signature and attack-chain fallbacks and the command-line
                                    // relaxations of case 2.
                                    if (CurrentData.IsSuspiciousCommandLine(VC.newProcess.CommandLine.ToString()))
                                    {
                                        VC.allows = false;
                                        VC.SuspiciousCommandLine = true;
                                        VC.possibleExploit = true;
                                    }
                                }
                                else if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("0cF0ZOCfgLH4NXw4Fwf3w3pPLo1HHUs3FIvy+g==", "vgMdt")))
                                {
                                    // This branch applies to processes under one fixed path
                                    // prefix.
                                    VC.RuleID = StringCipher.Decrypt("7WYWjTtsTEzoKoiu8h07/8xXeCCFMRdyj+fh", "rSGAX");

                                    // A process relaunching a program with the same file name as
                                    // its parent is allowed.
                                    if (VC.newProcess.ProcessName.Equals(VC.newProcess.ParentProcessName))
                                    {
                                        VC.allows = true;
                                    }

                                    // Explorer or a few fixed parent paths allow; any other parent
                                    // marks the process for scan-and-allow.
                                    if (CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 8)) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 6)) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 5)))
                                    {
                                        VC.allows = true;
                                    }
                                    else
                                    {
                                        VC.ScanAndAllow = true;
                                    }

                                    // This and the following tests each only set VC.allows to true
                                    // and never back to false, so their order does not matter.
                                    if (String.IsNullOrEmpty(VC.newProcess.ParentProcessPath) && VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 4)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 0)) && VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 5)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 1)) && VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 1)) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 1)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 1)) && VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 8)) && VC.newProcess.ParentProcessPath.EndsWith(StringCipher.Decrypt("", 4)) && String.Equals(Path.GetDirectoryName(VC.newProcess.ProcessPath), Path.GetDirectoryName(VC.newProcess.ParentProcessPath), StringComparison.OrdinalIgnoreCase))
                                    {
                                        VC.allows = true;
                                    }

                                    // Once any rule above has allowed the process, the scan flag
                                    // is cleared so the scan-and-allow step and the
                                    // dynamic-posture denial after the chain skip it.
                                    if (VC.allows)
                                    {
                                        VC.ScanAndAllow = false;
                                    }

                                    // The title shown to the caller becomes the command-line
                                    // arguments with surrounding double quotes trimmed.
                                    if (CurrentData.ShouldUseArgumentAsTitle(VC.newProcess))
                                    {
                                        VC.title = VC.newProcess.CommandLine.Arguments.Trim('"');
                                    }
                                }
                                else if (CurrentData.IsParsableCommandLine(VC.newProcess.ProcessName) && CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && String.IsNullOrEmpty(VC.newProcess.CommandLine.Arguments.ToString()))
                                {
                                    // A parsable command-line host started from Explorer with no
                                    // arguments.
                                    VC.RuleID = StringCipher.Decrypt("OC+EbIrIECYW65yL0GQkODVlgnW8PHr3/iHK", "uincM");

                                    // Only two fixed paths are allowed here. Others are neither
                                    // allowed nor marked for scanning, so they fall through to the
                                    // fallbacks and usually to the prompt.
                                    if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 4)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 6)))
                                    {
                                        VC.allows = true;
                                    }
                                }
                                else if (CurrentData.IsSystemProcess(VC.newProcess.ParentProcessPath))
                                {
                                    // The parent is a system process.
                                    VC.RuleID = StringCipher.Decrypt("lz/fe0s5fNDXMNusTFW2n+rE9uXeL4Xbp9EE", "udgJp");

                                    // Children in Program Files, system locations or Explorer are
                                    // allowed; others are marked for scan-and-allow.
                                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) || CurrentData.IsWindowsExplorer(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    else
                                    {
                                        VC.ScanAndAllow = true;
                                    }

                                    // Each of the following rules allows a specific combination of
                                    // parent path, child path or name, and signer-name substring.
                                    // None of them sets false, so any single match is enough.
                                    if (VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("KTH1b56VAcHQ9fqd5CvGMZxgGQqB33H5EzrC8A==", "ETUZp")) && VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("PbSFKPmawRk0ERVMtt4AJiOudA==", "OUDyf")) && VC.SignerName.Contains(StringCipher.Decrypt("mahLuY2AZKfRlYA=", "rtaix")))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("6wo8OgH+b1nDPgcWJv4=", "WoxcP")) && VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("iPKyqjPPYPwFzktsISBP", "MnHKg")) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("Z1F/B0AwOqoTRQFGE2A=", "dsClc")))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("47HA7/G21gZ9N8k=", "lwEtn")) && VC.SignerName.Contains(StringCipher.Decrypt("Jxn7ycISbw/UUc7awuVjPBk=", "LV0Kv")) && VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("P+Fv+lBGo9FhRS2hFVAJaSr6", "NmFby")) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("CzNehMOVehVi8TChaSEIYzE=", "yNQGe")))
                                    {
                                        VC.allows = true;
                                    }
                                    // The child must sit under the per-user local application data
                                    // folder plus a constant subpath, and have one of two names.
                                    if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("m6yxkyGygN+GoR0=", "aBWfU")) && VC.SignerName.Contains(StringCipher.Decrypt("nJSudSdisxby/38=", "vCGOL")) && VC.newProcess.ProcessPath.StartsWith(CurrentData.userLocalApplicationData + StringCipher.Decrypt("Y3PhMcp3b2x4GOOsWWN3emJw4x4=", "zHDiKHE")))
                                    {
                                        if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("RWqrNAFaWE9LarAxCl15SERX", "OgzCE")) || VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("CHouF5NRDzIx9GBOmkc", "mHmGt")))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("TDTtlH7H73w5QVMCsmTM", "kqMrs")) && VC.SignerName.Contains(StringCipher.Decrypt("tJMc9Nf7SWryDvzI", "qdZlY")))
                                    {
                                        if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("PNN9SxCggFQ3WGkvkuDvL0rOZUUaosIXWYPzVw==", "sbCwk")) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("aB4urhhEQYFQugEYtXxR", "IrsKw")) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("LG00zFAQSaZitjO6C321Mw==", "SARFp")) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 8)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    // Any of four parent paths may start one specific name, but
                                    // only when it lives under the user's local application data.
                                    if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("yQfq4rhwZc6SXg==", "SjXvO")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("T2j7I5ZGnlXYYQ==", "vbCfu")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("KShJqYca6jD5IQ==", "WoRyY")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("irPQFE8hyk2atw==", "iXwMe")))
                                    {
                                        if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("GYlBJ3gdu9bx3Q==", "CnRmZ")) && VC.newProcess.ProcessPath.StartsWith(CurrentData.userLocalApplicationData))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    // One process name with a signer substring is allowed only
                                    // from five listed parent paths.
                                    if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("kkVUHFqzb4x+NQ==", "ChAkm")) && VC.SignerName.Contains(StringCipher.Decrypt("HNUxPExxxenqaQ==", "jlkRf")))
                                    {
                                        if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("uTIwb3FNazikfA==", "PyBvC")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("ZnGwcB0txWRyRQ==", "kFncS")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("OOong/yvnQj1gA==", "aEkYz")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("DAFSsSI7XPzfTg==", "sSSBO")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("NPIE3mMCeZ0ulw==", "XejpQ")))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("FDwlVjIcQpuYvg==", "AuMPs")) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("3YnKVxbrE9e0", "QIqVv")))
                                    {
                                        if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("r3RB9n5sSp9Rv0QtlGwyiCo=", "Hzwyg")) || VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("fwm/n1cVucdDLi/FEgW33RipXQ==", "DEigN")))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    // The child's command line must also contain the child's own
                                    // path.
                                    if (VC.newProcess.ProcessPath.Equals(CurrentData.userLocalApplicationData + StringCipher.Decrypt("QS+UZ9bNWdKGQHw99JrczxIJqXok5GEP14EOeQ==", "Sepve")) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("SnETG8qzNVNtGQU1gL9YzA==", "Ejoza")) && VC.SignerName.Contains(StringCipher.Decrypt("WJoMyPlBbIzg/w==", "DfYis")) && VC.newProcess.CommandLine.ToString().Contains(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("bF4gWOtvZFw+Uatb/2E1Vg==", "DEvQj")) && Path.GetFileName(VC.newProcess.ProcessPath).Equals(StringCipher.Decrypt("hMQuzKX0aRuAzCrEqdhpjyU=", "mqKFc")) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("DrJAB8BVlb9WyyULhh+b", "afhqv")))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("C3yjA5K4KSIIl7bb", "tkWhc")) && VC.newProcess.ProcessPath.EndsWith(StringCipher.Decrypt("+dSLHTARsSHFgGrWpg==", "yJirD")) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("PAEXib37ebBMx0PEZXqu", "VsmaY")) && VC.newProcess.CommandLine.ToString().EndsWith(StringCipher.Decrypt("hH3NNugNaWb1jVs=", "mUEfO")))
                                    {
                                        VC.allows = true;
                                    }
                                    // Processes whose names end with this suffix are allowed only
                                    // when started by one of two parent paths.
                                    if (VC.newProcess.ProcessName.EndsWith(StringCipher.Decrypt("KuRXOyBrz6Mp7Fk=", "KHiEU")))
                                    {
                                        if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("wWp4iaE0tg80Ll/skubEYTJ2g4jywpATnxR7nQ==", "mFudu")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("uZuAnRfGRqKrh7Bw4yKu", "bYppU")))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    // Paths in the excluded vulnerable-apps list are allowed
                                    // regardless of how they were started.
                                    if (CurrentData.WindowsExludedVulnerableAppsList.Contains(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    // Clears the scan flag after any allow, the same as in the
                                    // earlier branch.
                                    if (VC.allows)
                                    {
                                        VC.ScanAndAllow = false;
                                    }
                                }
                                else if (VC.newProcess.ParentProcessPath.StartsWith(CurrentData.WinDrive))
                                {
                                    // The parent lies on the Windows drive.
                                    VC.RuleID = StringCipher.Decrypt("+DSD+/jw9j7Wof3c5O8Iz5j8+O7KnQyX7zTQHg==", "ymNHC");

                                    // A child also on the Windows drive is allowed unless the
                                    // parent is a web app or a vulnerable app; otherwise the child
                                    // is marked for scanning.
                                    if (VC.newProcess.ProcessPath.StartsWith(CurrentData.WinDrive) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    else
                                    {
                                        VC.ScanAndAllow = true;
                                    }

                                    // These rules combine path prefixes, signer-name substrings
                                    // and exact DigitalSignatureVerified strings. One of them also
                                    // requires the online signer check to have returned 1.
                                    if (VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 1)) && CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) && VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("", 2)) && VC.DigitalSignatureVoodooVerified == 1)
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 1)) && VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 3)) && VC.SignerName.Contains(StringCipher.Decrypt("", 0)) && VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("", 7)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath))
                                    {
                                        if (VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 7)) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 1)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 8)) && VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 8)) && VC.SignerName.Contains(StringCipher.Decrypt("", 0)) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("", 2)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 2)) && VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 2)) && VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 8)) && VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 8)) && VC.SignerName.Contains(StringCipher.Decrypt("", 8)) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("", 2)))
                                    {
                                        VC.allows = true;
                                    }
                                }
                                else if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath))
                                {
                                    // The parent lives in Program Files.
                                    VC.RuleID = StringCipher.Decrypt("6BhggmyWyQOksuaHqd3bfRvsG5reVTbzuKJaLpRmfA==", "Xxrxe");

                                    // A Program Files child of a Program Files parent is allowed.
                                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }

                                    // A parent that is not a web app or vulnerable app allows
                                    // anything. A web or vulnerable parent starting a different
                                    // executable marks it for scanning, and one relaunching itself
                                    // sets neither flag.
                                    if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    else if (!VC.newProcess.ProcessPath.Equals(VC.newProcess.ParentProcessPath))
                                    {
                                        VC.ScanAndAllow = true;
                                    }

                                    // The excluded vulnerable-apps list allows the child even when
                                    // the parent is a web or vulnerable app.
                                    if (CurrentData.WindowsExludedVulnerableAppsList.Contains(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }

                                    // Splits the parent path on backslashes and joins the first
                                    // three segments with a constant; for c:\a\b\c.exe the
                                    // segments are c:, a and b. A shorter path uses all of its
                                    // segments. The child is allowed when its path starts with
                                    // this root, so siblings under the parent's folder tree pass.
                                    string parentRoot = VC.newProcess.ParentProcessPath.Split('\\').Take(3).Aggregate((first, second) => first + StringCipher.Decrypt("", 0) + second).Substring(0);

                                    if (VC.newProcess.ProcessPath.StartsWith(parentRoot))
                                    {
                                        VC.allows = true;
                                    }
                                    // The following tests allow fixed child and parent pairs or
                                    // command-line contents. Like the others in this branch, each
                                    // can only set true.
                                    if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 0)) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 6)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 4)) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 8)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 8)) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 0)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 3)) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 0)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 4)) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 7)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 6)) && VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 4)) && VC.newProcess.CommandLine.ToString().StartsWith(StringCipher.Decrypt("", 1)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 3)) && VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 2)) && VC.SignerName.Contains(StringCipher.Decrypt("", 2)) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("", 0)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 0)) && VC.newProcess.ProcessPath.Contains(StringCipher.Decrypt("", 5)) && VC.SignerName.Contains(StringCipher.Decrypt("", 5)) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("", 7)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 8)) && VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 2)) && VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 3)) && VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 2)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.CommandLine.ToString().Contains(StringCipher.Decrypt("", 4)) && VC.newProcess.CommandLine.ToString().Contains(StringCipher.Decrypt("", 5)))
                                    {
                                        VC.allows = true;
                                    }

                                    // When nothing allowed the child and the child is itself a web
                                    // app or vulnerable app, it is flagged as a possible exploit.
                                    // That blocks the signature and attack-chain fallbacks after
                                    // the switch.
                                    if (!VC.allows)
                                    {
                                        if (CurrentData.IsWebApp(VC.newProcess.ProcessPath) == 1 || CurrentData.IsVulnerableApp(VC.newProcess.ProcessPath) == 1)
                                        {
                                            VC.possibleExploit = true;
                                        }
                                    }

                                    // Allowed processes do not go through the scan step.
                                    if (VC.allows)
                                    {
                                        VC.ScanAndAllow = false;
                                    }
                                }
                                else if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath))
                                {
                                    // The child is in Program Files, but its parent matched none
                                    // of the earlier branches.
                                    VC.RuleID = StringCipher.Decrypt("QJ8x/PhNzEjgGr+H/jM=", "nUawB");

                                    // Since this branch is entered only for Program Files
                                    // children, the first operand already holds and the child is
                                    // allowed.
                                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || (CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) && CurrentData.IsWebApp(VC.newProcess.ParentProcessPath) == 0))
                                    {
                                        VC.allows = true;
                                    }
                                }
                                else if (CurrentData.IsProcessInAllowedWindowsPath(VC.newProcess))
                                {
                                    // The process sits in a permitted Windows path.
                                    VC.RuleID = StringCipher.Decrypt("6ag9a/WJoN2p68JVlvaf", "pECOw");

                                    // It is allowed unless its parent is a web app, a vulnerable
                                    // app or a parsable command-line host.
                                    if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath) && !CurrentData.IsParsableCommandLine(VC.newProcess.ParentProcessName))
                                    {
                                        VC.allows = true;
                                    }
                                }
                                else if (CurrentData.IsProcessInSafeUserSpace(VC.newProcess.ProcessPath))
                                {
                                    // The process sits in the user-space locations this test
                                    // accepts.
                                    VC.RuleID = StringCipher.Decrypt("Yo3rfU7epUK3gulXX+Y=", "pyCIF");

                                    // Such processes are never allowed outright here, at most
                                    // marked for scanning, and only when the parent is in Program
                                    // Files or is not a web or vulnerable app.
                                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath) || !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                                    {
                                        VC.ScanAndAllow = true;
                                    }
                                }
                                else if (String.IsNullOrWhiteSpace(VC.newProcess.ParentProcessPath) && VC.SignerName.Contains(StringCipher.Decrypt("dLXKH3ndUavcRpsE+Hg=", "UNmuF")) && VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("YTZK2830vFfTuyivMhVDeElyZh+eE55bM1ec2Q==", "HAkcr")))
                                {
                                    // The parent path is empty, the signer name contains a
                                    // constant and the verification string equals a constant. The
                                    // rules below then key on the parent process name alone.
                                    VC.RuleID = StringCipher.Decrypt("lxRdiJ7GgoukjvzgJFE=", "QbklL");

                                    // Each parent-name test allows only the listed child paths or
                                    // prefixes.
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 2)))
                                    {
                                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) || VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 0)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 5)))
                                    {
                                        if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 6)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 3)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 2)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 3)))
                                    {
                                        if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 6)) || VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 6)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 2)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 3)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 1)) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 4)) && VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 8)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 7)) && VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 8)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 8)) && VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 7)))
                                    {
                                        VC.allows = true;
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 8)))
                                    {
                                        if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 2)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 6)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 7)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 1)))
                                    {
                                        if (VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 3)) || VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 0)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    // The executable part of the command line must contain a
                                    // constant and the path must equal a constant.
                                    if (VC.newProcess.CommandLine.Process.ToString().Contains(StringCipher.Decrypt("", 5)) && VC.newProcess.ProcessPath.Equals(StringCipher.Decrypt("", 4)))
                                    {
                                        VC.allows = true;
                                    }
                                }
                                else if (String.IsNullOrWhiteSpace(VC.newProcess.ParentProcessPath))
                                {
                                    // The parent path is empty and the signer test above did not
                                    // match.
                                    VC.RuleID = StringCipher.Decrypt("T7urFBdgl7mnPY7bQZzj", "olKhM");

                                    // A specific parent name marks the process for scanning; the
                                    // rules below can still allow it outright.
                                    if (VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 0)))
                                    {
                                        VC.ScanAndAllow = true;
                                    }
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 7)) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 0)) && VC.SignerName.Contains(StringCipher.Decrypt("", 6)))
                                    {
                                        if (VC.newProcess.CommandLine.ToString().Contains(StringCipher.Decrypt("", 4)) || VC.newProcess.CommandLine.ToString().Contains(StringCipher.Decrypt("", 5)) || VC.newProcess.CommandLine.ToString().Contains(StringCipher.Decrypt("", 8)))
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    // Also requires the command line to contain the process's own
                                    // path.
                                    if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 2)) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 6)) && VC.SignerName.Contains(StringCipher.Decrypt("", 5)) && VC.newProcess.CommandLine.ToString().Contains(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    // Allows when the command line, with a constant removed, is
                                    // exactly the process path.
                                    if (VC.newProcess.ProcessPath.Equals(VC.newProcess.CommandLine.ToString().Replace(StringCipher.Decrypt("", 5), "")))
                                    {
                                        VC.allows = true;
                                    }
                                    // The process hash must equal the SHA-256 value
                                    // Crypto.GetSHA256 returns for another constant, on top of the
                                    // location, name and signer tests.
                                    if (VC.newProcess.ProcessPath.StartsWith(CurrentData.userProfileAppData) && VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 7)) && VC.SignerName.Contains(StringCipher.Decrypt("", 2)) && VC.newProcess.ProcessHash.Equals(Crypto.GetSHA256(StringCipher.Decrypt("", 7))))
                                    {
                                        VC.allows = true;
                                    }
                                }
                                else if (VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("mk07sM8+fuiGXQw=", "Iju4b")))
                                {
                                    // A parent under this fixed path prefix allows system children
                                    // or a relaunch of itself; other children are marked for
                                    // scanning.
                                    VC.RuleID = StringCipher.Decrypt("aleHz/iSAx5xp8DS", "QOkde");

                                    if (CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) || VC.newProcess.ProcessPath.Equals(VC.newProcess.ParentProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    else
                                    {
                                        VC.ScanAndAllow = true;
                                    }
                                }
                                else if (VC.newProcess.ParentProcessPath.StartsWith(CurrentData.userLocalApplicationData))
                                {
                                    // A parent under the user's local application data allows only
                                    // a relaunch of itself and marks other children for scanning.
                                    VC.RuleID = StringCipher.Decrypt("Yr86VaB94KxJk4wl8aU=", "jKzNz");

                                    if (VC.newProcess.ParentProcessPath.Equals(VC.newProcess.ProcessPath))
                                    {
                                        VC.allows = true;
                                    }
                                    else
                                    {
                                        VC.ScanAndAllow = true;
                                    }

                                    // A parent under one subfolder of local application data whose
                                    // signature string ends with a constant allows any child.
                                    if (VC.newProcess.ParentProcessPath.StartsWith(Path.Combine(CurrentData.userLocalApplicationData, StringCipher.Decrypt("dI2lYq6Af1WgmcSyUvuNwWyInWSBjVVHq5+H6Syaxw==", "QYIVCE"))) && Utilities.GetDigitalSignature(VC.newProcess.ParentProcessPath, true).EndsWith(StringCipher.Decrypt("6RuToS6YLZumaquZnVyXym6ufS/HWbT5qj/aOtSpSg==", "zJlrD")))
                                    {
                                        VC.allows = true;
                                    }
                                }
                                else if (VC.newProcess.ProcessPath.EndsWith(StringCipher.Decrypt("3TLus9eUO/UCP+Y5oQ==", "gaMlm")))
                                {
                                    // Files with this path suffix are allowed whatever their
                                    // parent.
                                    VC.RuleID = StringCipher.Decrypt("32oq1Q1+BTSOPZcUyw==", "fuIwD");
                                    VC.allows = true;
                                }

                                // The scan-and-allow step judges processes that the chain marked
                                // for scanning but did not allow. With the global setting on, it
                                // decides from the score and signature state; with it off, it
                                // allows.
                                if (!VC.allows && VC.ScanAndAllow)
                                {
                                    if (CurrentData.ScanAndAllow)
                                    {
                                        // A score of 0 means no score yet, so a cached result is
                                        // fetched by hash and file size, but only for Sirius file
                                        // types.
                                        if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                                        {
                                            VC.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, VC.newProcess.ProcessHash, VC.newProcess.FileSize);
                                        }

                                        // A signed process, one with a non-empty publisher, needs
                                        // only the moderate threshold. If that threshold were 60,
                                        // a score of 65 allows and 55 leaves it denied.
                                        if (!String.IsNullOrEmpty(VC.newProcess.ProcessPublisher))
                                        {
                                            // The first signed path also requires the online
                                            // signer check to have returned 1. The second path
                                            // uses a different verification string and needs no
                                            // online check.
                                            if (VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("JlXmdG7sDEszMKSqHII=", "IDUew")) && VC.DigitalSignatureVoodooVerified == 1)
                                            {
                                                if (VC.newProcess.SiriusLLMResult >= CurrentData.ModeratePostureThreshold)
                                                {
                                                    VC.RuleID = StringCipher.Decrypt("woPgvXzU3sXpvqUuzN8=", "mwCSD");
                                                    VC.allows = true;
                                                }
                                            }
                                            else if (VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("FORBPpjB1kulQ8V9i5RgSM4R8lkhs92pXHMxVN8=", "BcJhO")) && VC.newProcess.SiriusLLMResult >= CurrentData.ModeratePostureThreshold)
                                            {
                                                VC.RuleID = StringCipher.Decrypt("m0Neud9zcCOOWz73TmQ=", "mOhRp");
                                                VC.allows = true;
                                            }
                                        }
                                        else
                                        {
                                            // An unsigned process must reach the aggressive
                                            // threshold instead. If that threshold were 80, a
                                            // score of 75 denies even though it would pass a
                                            // moderate threshold of 60.
                                            if (VC.newProcess.SiriusLLMResult >= CurrentData.AggressivePostureThreshold)
                                            {
                                                VC.RuleID = StringCipher.Decrypt("Uwa0zhGq2zQRZKo36QIMXyMGrs8fi+4OcSuwa//+onE=", "nkIDH");
                                                VC.allows = true;
                                            }
                                            else
                                            {
                                                VC.allows = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With the global scan-and-allow setting off, marked
                                        // processes are allowed under their own RuleID.
                                        VC.RuleID = StringCipher.Decrypt("rav2qB/K2Pu99fyuHMI5NJo6uQ==", "FVmzS");
                                        VC.allows = true;
                                    }
                                }

                                // While dynamic postures are on and the web app is running, a
                                // process still marked for scanning is denied. This runs after the
                                // step above, so it overrides an allow just given; the score is
                                // fetched first so it is still recorded.
                                if (VC.ScanAndAllow && CurrentData.DynamicSecurityPostures && VC.WebAppIsRunning && !VC.IsProcessInCurrentSnapShot)
                                {
                                    if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                                    {
                                        VC.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, VC.newProcess.ProcessHash, VC.newProcess.FileSize);
                                    }

                                    VC.RuleID = StringCipher.Decrypt("OuMBgexVgSAVZ6CnrsY=", "VKlvq");
                                    VC.allows = false;
                                }
                                break;

                            // Case 1 judges FileType 1 launches by parent location, score,
                            // signature state and posture.
                            case 1:
                                VC.RuleID = StringCipher.Decrypt("", 8);

                                // A parent in Program Files that is not a web or vulnerable app
                                // allows at once. The break skips the signature and posture
                                // denials below.
                                if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                                {
                                    VC.allows = true;
                                    break;
                                }

                                // A process under a fixed prefix with no parent path is likewise
                                // allowed before any denial check.
                                if (VC.newProcess.ProcessPath.StartsWith(StringCipher.Decrypt("", 2)) && String.IsNullOrEmpty(VC.newProcess.ParentProcessPath))
                                {
                                    VC.allows = true;
                                    break;
                                }

                                // With the global setting off, the process is allowed, but the
                                // signature and posture checks below can still deny it. With it
                                // on, only a cached score can allow it.
                                if (!CurrentData.ScanAndAllow)
                                {
                                    VC.RuleID = StringCipher.Decrypt("", 5);
                                    VC.allows = true;
                                }
                                else
                                {
                                    VC.RuleID = StringCipher.Decrypt("", 7);
                                    if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                                    {
                                        VC.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, VC.newProcess.ProcessHash, VC.newProcess.FileSize);
                                    }
                                }

                                // A score at or above the moderate threshold allows the process in
                                // either mode.
                                if (VC.newProcess.SiriusLLMResult >= CurrentData.ModeratePostureThreshold)
                                {
                                    VC.allows = true;
                                }

                                // A signable process with a publisher whose verification string
                                // differs from the expected constant is denied, overriding any
                                // allow above.
                                if (CurrentData.IsSignableFileType(VC.newProcess.ProcessPath) && !String.IsNullOrEmpty(VC.newProcess.ProcessPublisher) && !VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("", 7)))
                                {
                                    VC.RuleID = StringCipher.Decrypt("", 0);
                                    VC.allows = false;
                                }

                                // Dynamic postures deny here when the web app is running,
                                // overriding every earlier result in this case.
                                if (CurrentData.DynamicSecurityPostures && VC.WebAppIsRunning && !VC.IsProcessInCurrentSnapShot)
                                {
                                    VC.RuleID = StringCipher.Decrypt("", 6);
                                    VC.allows = false;
                                }
                                break;

                            case 2:
                                // Case 2 judges command lines.
                                VC.RuleID = StringCipher.Decrypt("", 7);

                                // For one process name the command line is first rewritten to its
                                // target by SetWinCMDElements.
                                if (VC.newProcess.ProcessName.Equals(StringCipher.Decrypt("", 1)))
                                {
                                    SetWinCMDElements(VC);
                                }

                                // A command-line host in Program Files that is not a web or
                                // vulnerable app is allowed.
                                if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ProcessPath) && CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath))
                                {
                                    VC.allows = true;
                                }

                                // When neither host nor parent is a system, web or vulnerable app,
                                // the parent is not Explorer and not on the Windows drive, the
                                // command line is allowed if the parent is in Program Files or
                                // whitelisted.
                                if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ProcessPath) && !CurrentData.IsParentAWindowsSystemOrWebAppOrVulnerableApp(VC.newProcess) && !CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && !VC.newProcess.ParentProcessPath.StartsWith(CurrentData.WinDrive))
                                {
                                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath) || CurrentData.IsParentProcessInCurrentWhiteList(VC.newProcess.ParentProcessPath, Utilities.GetFileSize(VC.newProcess.ParentProcessPath)) > 0)
                                    {
                                        VC.allows = true;
                                    }
                                }

                                // A command line with no parent path is allowed.
                                if (String.IsNullOrEmpty(VC.newProcess.ParentProcessPath))
                                {
                                    VC.allows = true;
                                }

                                if (String.IsNullOrEmpty(VC.newProcess.ProcessPath) && String.IsNullOrEmpty(VC.newProcess.ParentProcessPath))
                                {
                                    VC.allows = true;
                                }

                                // CommandLineHandler.CompareCommandLine is consulted only when
                                // nothing allowed so far, and its result replaces VC.allows.
                                if (!VC.allows)
                                {
                                    VC.allows = CommandLineHandler.CompareCommandLine(VC);
                                }

                                // The relaxations below are skipped for anything flagged as a
                                // possible exploit.
                                if (!VC.allows && !VC.possibleExploit)
                                {
                                    // A parent that is whitelisted, not under a constant prefix,
                                    // not in AppData or ProgramData, not a web or vulnerable app
                                    // and not one named parent allows the command line, and the
                                    // allowance is logged.
                                    if (VC.newProcess.ParentProcessPath.Length > 0 && !VC.newProcess.ParentProcessPath.StartsWith(StringCipher.Decrypt("", 5)) && !CurrentData.IsProcessInAppDataOrProgramData(VC.newProcess.ParentProcessPath) && CurrentData.IsParentProcessInCurrentWhiteList(VC.newProcess.ParentProcessPath, Utilities.GetFileSize(VC.newProcess.ParentProcessPath)) > 0 && !VC.newProcess.ParentProcessName.Equals(StringCipher.Decrypt("", 6)) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                                    {
                                        VC.allows = true;
                                        // The event entry records the child and parent paths,
                                        // using the arguments 4 and 10 shared by the other
                                        // allowance entries in this case.
                                        CSM.Get().WriteEventLogEntry(StringCipher.Decrypt("", 8), StringCipher.Decrypt("", 8) + VC.newProcess.ProcessPath + StringCipher.Decrypt("", 5) + VC.newProcess.ParentProcessPath, 4, 10);
                                    }

                                    // Only for two parent paths and arguments that start with a
                                    // fixed prefix.
                                    if ((VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("adnW/yfDpL7vkDzNxfyV", "oraSp")) || VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("", 3))) && VC.newProcess.CommandLine.Arguments.StartsWith(StringCipher.Decrypt("KzgEyJUj8aCNKAfEgTf0rYcgA8SVPuimgzLkpYss", "UnVpm")))
                                    {
                                        // The arguments must be exactly 60 characters long and end
                                        // with a fixed suffix.
                                        if (VC.newProcess.CommandLine.Arguments.Length == 60 && VC.newProcess.CommandLine.Arguments.EndsWith(StringCipher.Decrypt("xZsqkI82ed8a/OqJvQ==", "jvRiG")))
                                        {
                                            VC.allows = true;
                                            CSM.Get().WriteEventLogEntry(StringCipher.Decrypt("gx8KLvRjapTP9jkNg1E14+mL5gFf2RjXqPc/z7PJYA==", "YMtpm"), StringCipher.Decrypt("IFcR7EfBQSSgNYZ9Cx8xbmDwIqr4B8D3id1wfg==", "oMgpi") + VC.newProcess.ProcessPath, 4, 10);
                                        }

                                        // Alternatively, the whole lowercased command line,
                                        // executable included, must be exactly 75 or 77 characters
                                        // long.
                                        if (VC.newProcess.CommandLine.ToString().Length == 75 || VC.newProcess.CommandLine.ToString().Length == 77)
                                        {
                                            VC.allows = true;
                                            CSM.Get().WriteEventLogEntry(StringCipher.Decrypt("OOt9SsR3mmo9rArNsB8LFyLZEOnzOe4C14rMoGCg3Q==", "Cgixq"), StringCipher.Decrypt("ibOPj0+H6PR6NSyVSIR0ZgM/i/k4HoZ3aa1JAqFgltSLmw==", "bqelL") + VC.newProcess.ProcessPath, 4, 10);
                                        }
                                    }

                                    // Dynamic postures deny a command line still marked for
                                    // scanning while the web app is running, after fetching any
                                    // cached score.
                                    if (VC.ScanAndAllow && CurrentData.DynamicSecurityPostures && VC.WebAppIsRunning)
                                    {
                                        if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                                        {
                                            VC.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, VC.newProcess.ProcessHash, VC.newProcess.FileSize);
                                        }

                                        VC.RuleID = StringCipher.Decrypt("8/YhDIzq8307zDY9OGI=", "XyMfj");
                                        VC.allows = false;
                                    }
                                }

                                // A command line that no rule allowed gets a score, from the cache
                                // first and from live analysis only when nothing is cached.
                                if (!VC.allows)
                                {
                                    // A cached result of 0 means nothing is cached for this
                                    // command line.
                                    var cachedCommandLineResult = CurrentData.GetBestSiriusCommandLineLLMResult(CurrentData.SiriusCommandLinesTableName, (string)VC.newProcess.CommandLine);

                                    if (cachedCommandLineResult == 0)
                                    {
                                        // Sirius
                                        var siriusResult = AnalysisService.AnalyzeWithModelSelectionAsync(
                                            2,
                                            VC.newProcess.ProcessPath,
                                            VC.newProcess.ProcessHash,
                                            VC.newProcess.CommandLine.ToString(),
                                            VC.newProcess.ProcessPublisher,
                                            VC.newProcess.FileSize,
                                            VC.newProcess.ParentProcessPath,
                                            CurrentData.LLMResultThreshold, null, true).GetAwaiter().GetResult().Item1;

                                        // The analysis above runs synchronously through
                                        // GetAwaiter().GetResult(), blocking this thread until it
                                        // answers. Its score is stored on the process whether or
                                        // not it allows, so the final recording and logging see
                                        // it.
                                        VC.newProcess.SiriusLLMResult = siriusResult.FinalScore;

                                        // A final score of -2500 denies at once. The break leaves
                                        // the switch before token accounting and the threshold
                                        // test.
                                        if (siriusResult.FinalScore == -2500)
                                        {
                                            VC.allows = false;
                                            break;
                                        }

                                        // Any failure while deducting tokens is swallowed, so
                                        // billing never changes the verdict.
                                        try
                                        {
                                            // Integer division binds before the addition, so only
                                            // the response tokens are divided. For example, 400
                                            // request tokens and 100 response tokens give 400 + 25
                                            // = 425.
                                            int cost = siriusResult.RequestTokens + siriusResult.ResponseTokens / 4;

                                            // Tokens are deducted only for a positive cost and a
                                            // successful analysis. The returned balance is cached
                                            // in CurrentTokens only when the deduction succeeds.
                                            if (cost > 0 && siriusResult.AnalysisSuccessful)
                                            {
                                                if (SQL.DeductTokens(CurrentData.MachineId, cost, out int newBalance, out string apiError))
                                                {
                                                    CurrentData.CurrentTokens = newBalance;
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        // A live score at or above the moderate threshold allows
                                        // the command line.
                                        if (siriusResult.FinalScore >= CurrentData.ModeratePostureThreshold)
                                        {
                                            VC.allows = true;
                                        }
                                    }
                                    else if (cachedCommandLineResult >= CurrentData.ModeratePostureThreshold)
                                    {
                                        // A cached score at or above the threshold is reused and
                                        // allows. A non-zero cached score below it leaves the
                                        // command line denied without a new analysis.
                                        VC.newProcess.SiriusLLMResult = cachedCommandLineResult;
                                        VC.allows = true;
                                    }
                                }
                                break;

                            case 3:
                                // Case 3 judges FileType 3 launches by the global setting, score
                                // and posture.
                                VC.RuleID = StringCipher.Decrypt("", 7);

                                // A process that is not a parsable command-line host is re-classed
                                // as FileType 0. The signature fallback and the whitelist
                                // recording after the switch then treat it as a plain file.
                                if (!CurrentData.IsParsableCommandLine(VC.newProcess.ProcessName))
                                {
                                    VC.newProcess.FileType = 0;
                                }

                                // With the global setting off, the process is allowed; otherwise
                                // the cached score must reach the moderate threshold.
                                if (!CurrentData.ScanAndAllow)
                                {
                                    VC.RuleID = StringCipher.Decrypt("", 7);
                                    VC.allows = true;
                                }
                                else
                                {
                                    VC.RuleID = StringCipher.Decrypt("", 7);
                                    if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                                    {
                                        VC.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, VC.newProcess.ProcessHash, VC.newProcess.FileSize);
                                    }

                                    if (VC.newProcess.SiriusLLMResult >= CurrentData.ModeratePostureThreshold)
                                    {
                                        VC.allows = true;
                                    }
                                    else
                                    {
                                        VC.allows = false;
                                    }
                                }

                                // Dynamic postures deny when the web app is running.
                                if (CurrentData.DynamicSecurityPostures && VC.WebAppIsRunning && !VC.IsProcessInCurrentSnapShot)
                                {
                                    VC.RuleID = StringCipher.Decrypt("", 5);
                                    VC.allows = false;
                                }

                                // A command line equal to the bare process name is allowed.
                                // Because this test runs last in the case, it overrides the
                                // posture denial above.
                                if (VC.newProcess.CommandLine.ToString().Equals(VC.newProcess.ProcessName))
                                {
                                    VC.allows = true;
                                }
                                break;
                        }

                        // Digital Signature Verified
                        if (!VC.allows && CurrentData.AllowByDigitalSignature && (VC.newProcess.FileType == 0 || VC.newProcess.FileType == 1) && !VC.possibleExploit &&
                            !(CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ProcessPath) && CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath)) &&
                            VC.DigitalSignatureVerified.Equals(StringCipher.Decrypt("d79Xs7H7kmXrK9OIoX0XSdIaV23lG1PIHlSlKMQ=", "tzOrh")) && !CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) && !CurrentData.IsScriptExtension(VC.newProcess.ProcessPath) && !CurrentData.IsParsableCommandLine(VC.newProcess.ProcessName) && !VC.newProcess.ProcessPublisher.Equals(StringCipher.Decrypt("TZH3GwATm0gEif4CJiElZlU=", "Loubj")) && VC.newProcess.SiriusLLMResult >= CurrentData.ModeratePostureThreshold &&
                            !string.IsNullOrEmpty(VC.SignerThumbprint) &&
                            CurrentData._whitelistStorage.DoesSignerExist(VC.SignerThumbprint))
                        {
                            // Reached only when every condition holds: not yet allowed, signature
                            // allowing enabled, FileType 0 or 1, and no exploit flag. Child and
                            // parent must not both be web or vulnerable apps, and the verification
                            // string must equal a constant. The child must not be a system
                            // process, script or parsable host, and its publisher must differ from
                            // a constant. The score must meet the moderate threshold, and the
                            // signer thumbprint must be non-empty and already stored. The Action
                            // label comes from the resource manager RM.
                            VC.newProcess.Action = CurrentData.RM.GetString(StringCipher.Decrypt("M7ndrtH4cnHMYmb1Rmkd", "JDjRC"));
                            VC.RuleID = StringCipher.Decrypt("mlUYsafnfrZKjFuDsdIUkpp8CY2MwqqrpcEqrJM=", "rejyj");
                            VC.allows = true;
                        }

                        if (!VC.allows && VC.newProcess.FileType < 3 && VC.BlockedFileType == String.Empty && !CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath) && !VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("pzDUUSFKEjk=", "AXqSi")) && !VC.newProcess.ParentProcessPath.Equals(StringCipher.Decrypt("V2d6sCo97GM=", "BCQxL")) && !VC.possibleExploit)
                        {
                            // The attack-chain fallback allows a child whose parent PID is already
                            // a recorded node. The stored path must match the parent path ignoring
                            // case, so a reused PID under a different program does not count. It
                            // runs only for FileType below 3 with no blocked type, a parent that
                            // is not Explorer, a web or vulnerable app or one of two fixed paths,
                            // and no exploit flag.
                            if (CurrentData.AttackChainNodes.TryGetValue(VC.newProcess.ParentProcessID.ToString(), out ProcessNode parentNode) &&
                                parentNode.ProcessPath.Equals(VC.newProcess.ParentProcessPath, StringComparison.OrdinalIgnoreCase))
                            {
                                // Calls Touch on the matching parent node before allowing the
                                // child.
                                parentNode.Touch();
                                VC.RuleID = StringCipher.Decrypt("", 5);
                                VC.newProcess.Action = CurrentData.RM.GetString(StringCipher.Decrypt("w51YTLoWFj6cf254e0wuzHHgE0BzDqL1Gs9+nWs=", "bOptK"));
                                VC.allows = true;
                            }
                        }

                        // Anything still denied is shown to the user in a prompt on the form's
                        // thread. Invoke waits for that call to return, and the finally block then
                        // reads VC.allows as the prompt left it.
                        if (!VC.allows)
                        {
                            this._Main.Invoke(new Action(() =>
                            {
                                this._Main.OpenSimpleMiniPrompt(VC);
                            }));
                        }
                        else if (VC.newProcess.FileType == 0 || VC.newProcess.FileType == 1)
                        {
                            // Allowed files not already in the snapshot are added to the
                            // whitelist, with a default Action label when no rule set one.
                            if (!VC.IsProcessInCurrentSnapShot)
                            {
                                if (String.IsNullOrEmpty(VC.newProcess.Action))
                                {
                                    VC.newProcess.Action = CurrentData.RM.GetString(StringCipher.Decrypt("Ij/ZiGM+6X88bto2YA==", "iUsut"));
                                }
                                CurrentData.AddItemToWhiteList(VC.newProcess);
                            }
                        }
                        else if (VC.newProcess.FileType == 2)
                        {
                            // Allowed command lines are stored with the same label and score
                            // fields as in learning mode.
                            CurrentData.UpdateCommandLine((string)VC.newProcess.CommandLine, StringCipher.Decrypt("FJ5Zu1EIRVEDKlmp0Q==", "fWacu"), VC.newProcess.ProcessPath, VC.newProcess.ParentProcessPath, VC.newProcess.SiriusLLMResult);
                        }
                    }
                }
                catch (Exception) { VC.allows = false; }
                finally
                {
                    // The finally block runs after every return and after exceptions, and it acts
                    // on the final value of VC.allows.
                    if (VC.allows)
                    {
                        // Only a genuine parent/child pair, with a non-empty parent path that
                        // differs from the child path, extends the attack chain.
                        if (VC.newProcess.ParentProcessPath.Length > 0 && !VC.newProcess.ProcessPath.Equals(VC.newProcess.ParentProcessPath))
                        {
                            // A new parent node replaces the entry for that PID when none exists
                            // or when the stored node has a different path.
                            if (!CurrentData.AttackChainNodes.TryGetValue(VC.newProcess.ParentProcessID.ToString(), out ProcessNode parentNode) || !parentNode.ProcessPath.Equals(VC.newProcess.ParentProcessPath, StringComparison.OrdinalIgnoreCase))
                            {
                                parentNode = new ProcessNode(VC.newProcess.ParentProcessID.ToString(), VC.newProcess.ParentProcessPath, string.Empty);
                                CurrentData.AttackChainNodes[VC.newProcess.ParentProcessID.ToString()] = parentNode;
                            }
                            else
                            {
                                parentNode.Touch();
                            }

                            // The child node is keyed by its PID, linked to the parent node and
                            // overwrites any earlier entry for that PID.
                            CurrentData.AttackChainNodes[VC.newProcess.ProcessID.ToString()] = new ProcessNode(VC.newProcess.ProcessID.ToString(), VC.newProcess.ProcessPath, VC.newProcess.CommandLine.ToString(), parentNode);
                        }
                        else
                        {
                            // Allowed processes without a distinct parent prune the attack-chain
                            // store instead.
                            CurrentData.PruneAttackChainNodes();
                        }
                    }
                    else
                    {
                        // Denials are logged with event ID 1111. The message holds path, action,
                        // hash, command line, size, parent, publisher, verification string and the
                        // first two characters of RuleID.
                        CSM.Get().WriteEventLogEntry($"New Detected Process", "Process: " + VC.newProcess.ProcessPath + Environment.NewLine + "" + VC.newProcess.Action + Environment.NewLine + "" + VC.newProcess.ProcessHash + Environment.NewLine + "" + VC.newProcess.CommandLine.ToString() + Environment.NewLine + "" + VC.newProcess.FileSize.ToString() + Environment.NewLine + "" + VC.newProcess.ParentProcessPath + Environment.NewLine + "" + VC.newProcess.ProcessPublisher + Environment.NewLine + "" + VC.DigitalSignatureVerified + Environment.NewLine + "" + VC.RuleID.Substring(0, 2), 4, 1111);
                    }
                }

                // This and the Action defaults below run only when the try did not return, that
                // is, after the rule switch or after an exception.
                if (VC.SuspiciousCommandLine)
                {
                    // For a suspicious command line, the title becomes its arguments, so the user
                    // sees what was passed.
                    VC.title = VC.newProcess.CommandLine.Arguments.ToString();
                }

                // A process still without an Action gets a resource label chosen by the final
                // verdict.
                if (String.IsNullOrEmpty(VC.newProcess.Action))
                {
                    if (VC.allows)
                    {
                        VC.newProcess.Action = CurrentData.RM.GetString(StringCipher.Decrypt("XtVvP5RtBcMdsDdlLfA=", "bftcI"));
                    }
                    else
                    {
                        VC.newProcess.Action = CurrentData.RM.GetString(StringCipher.Decrypt("8C2C/F8SwlWGLYmPN60=", "jHeGj"));
                    }
                }

                return VC.allows;
            }
        }

        /// <summary>
        /// Splits the command-line arguments into a target and its remaining arguments. When the
        /// target ends with one of five suffixes, the process fields are rewritten to describe that
        /// target; otherwise only the command line is replaced.
        /// </summary>
        private void SetWinCMDElements(ProcessContainer VC)
        {
            // Exceptions are swallowed, so any fields already rewritten before a failure stay
            // rewritten.
            try
            {
                string exec = string.Empty;
                // Group a takes a leading double-quoted token or the first run of non-space
                // characters, and group b takes the rest. For arguments "c:\x\y.bat" run /q, a is
                // "c:\x\y.bat" with its quotes and b is run /q.
                Match matches = Regex.Match(VC.newProcess.CommandLine.Arguments.Trim(), @"^(?<a>\"".*?""|\S+)\s*(?<b>.*)", RegexOptions.IgnoreCase);
                
                string executableArguments = matches.Groups["b"].Value;
                string executable = matches.Groups["a"].Value;
                
                // The surrounding quotes are removed from the target so it can be used as a path.
                if (executable.StartsWith(@"""") && executable.EndsWith(@""""))
                    executable = executable.Substring(1, executable.Length - 2);

                // Removes switches preceded by a space. run /q /s file becomes run file, while a
                // switch at the very start of the rest, with no space before it, is left in place.
                executableArguments = Regex.Replace(executableArguments, @" /\w*", "").Trim();

                // When no target was found, or the full command line starts with one of three
                // constants, the whole command line is kept instead of the rebuilt one.
                if (String.IsNullOrEmpty(executable) || VC.newProcess.CommandLine.ToString().StartsWith(StringCipher.Decrypt("0SLB8E/HUhJNPQR8trY48gadQc/0YvOZD18XYA==", "LMhrD")) || VC.newProcess.CommandLine.ToString().StartsWith(StringCipher.Decrypt("aBmaH8PvtKK852To7wqZt5EZgjHO7piS/p12cw==", "Hwhom")) || VC.newProcess.CommandLine.ToString().StartsWith(StringCipher.Decrypt("0gplZwyianxtNUyphg==", "jtReU")))
                {
                    exec = (string)VC.newProcess.CommandLine;
                }
                else
                {
                    // The rebuilt command line is the target alone, or the target, a space and the
                    // remaining arguments.
                    exec = String.IsNullOrEmpty(executableArguments) ? executable : executable + @" " + executableArguments;
                }

                // Only a target ending with one of these five suffixes turns the process into that
                // target for hashing, signature and size.
                if (executable.EndsWith(StringCipher.Decrypt("Beb+jTI9cBh3zOmBeQBAnzs=", "uUpsV")) || executable.EndsWith(StringCipher.Decrypt("W89Uh/eZg3BYUwAGblJ9m9Y=", "MueDa")) || executable.EndsWith(StringCipher.Decrypt("LH/NgdizeuL0RqluI4s3lOU=", "tmdoZ")) || executable.EndsWith(StringCipher.Decrypt("BLD4FuDfNecHSLYU/XWkrsM=", "hTwqu")) || executable.EndsWith(StringCipher.Decrypt("2O2IAL6aRv6Z0ZOItE2bNNk=", "tljfk")))
                {
                    // The target, with invalid path characters removed and trimmed, becomes the
                    // process path, and the hash and size that follow are computed from it.
                    VC.newProcess.ProcessPath = CurrentData.RemoveInvalidPathCharacters(executable).Trim();

                    VC.newProcess.ProcessHash = Crypto.GetSHA256(VC.newProcess.ProcessPath);
                    // The publisher is refreshed only for signable types that are not command
                    // lines, so a FileType 2 container keeps its earlier publisher.
                    if (VC.newProcess.FileType != 2 && CurrentData.IsSignableFileType(VC.newProcess.ProcessPath))
                    {
                        VC.newProcess.ProcessPublisher = Utilities.GetDigitalSignature(VC.newProcess.ProcessPath, true);
                    }

                    VC.newProcess.CommandLine = (WinCmd)CurrentData.RemoveInvalidPathCharacters(exec).Trim();

                    VC.newProcess.FileSize = Utilities.GetFileSize(VC.newProcess.ProcessPath);
                }
                else if (!String.IsNullOrEmpty(exec))
                {
                    // For any other target, the rebuilt command line replaces the old one and the
                    // process fields stay as they were.
                    VC.newProcess.CommandLine = (WinCmd)exec;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Dispose runs the shared disposal routine with disposing set to true.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only marks the instance disposed; the disposing argument is not consulted, and calls
        /// after the first do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                disposed = true;
            }
        }
    }
}
