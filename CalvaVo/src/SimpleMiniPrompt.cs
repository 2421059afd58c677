/*
 * Shows one intercepted file, script or command line from a ProcessContainer in a borderless
 * top-most prompt at the bottom centre of the screen, and records the user's choice in
 * Info.newProcess.Action and the form's DialogResult. MiniPrompt_Load fills the labels and takes
 * one of four paths: no internet, AI-analysed type, signature-only type, or any other blocked
 * type. For analysed types it either rebuilds a result from a stored score or starts
 * PerformAnalysisMiniPrompt, whose result reaches ProcessAnalysisResult on the UI thread. A
 * one-second timer drives MiniPromptTick, which counts CloseMiniPromptCountDown down and starts
 * the fade-out timer; zero opacity closes the prompt as auto-blocked. The MouseEnter and
 * MouseLeave handlers share the MouseInside flag, which pauses and resets that countdown.
 */
using CyberLock.API;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;

namespace CalvaVo
{
    partial class SimpleMiniPrompt : Form
    {
        /// <summary>
        /// Number of countdown steps before auto-close. Each step is one TimerMiniPrompt tick,
        /// which the designer sets to 1000 ms, so 20 gives about 20 seconds. Every reset of
        /// CloseMiniPromptCountDown goes back to this value.
        /// </summary>
        private static int AnalysisMiniPromptTimerCount = 20;
        /// <summary>
        /// Opacity the form is shown at and restored to. The fade-out only lowers Opacity while it
        /// is at or below this value, and entering the form with the mouse snaps it back.
        /// </summary>
        private double CurrentMiniPromptOpacity = 1d;
        /// <summary>
        /// Remaining countdown steps. MiniPromptTick decrements it only while MouseInside is false
        /// and starts the fade when it is exactly 5, so the label counts down from 20 while the
        /// form fades over the last steps.
        /// </summary>
        private int CloseMiniPromptCountDown = AnalysisMiniPromptTimerCount;
        /// <summary>
        /// True while the form is at the tall height that shows the details or report panel.
        /// ToggleMoreInfo flips it. Load sets it directly for dropped files and command lines,
        /// which open expanded.
        /// </summary>
        private bool isExpanded = false;
        /// <summary>
        /// Set by every MouseEnter handler. Cleared by a MouseLeave handler only when the cursor is
        /// outside the form's client rectangle, because moving from the form onto one of its child
        /// controls also raises MouseLeave.
        /// </summary>
        private bool MouseInside = false;
        /// <summary>
        /// Subject of the prompt. Its newProcess item is read for display, and the chosen Action
        /// and the SiriusLLMResult score are written back to it.
        /// </summary>
        ProcessContainer Info;
        /// <summary>
        /// Allow decision exposed through AllowsValue. It starts from Info.allows, lbAllow_Click
        /// sets it to true and QuarantineItem sets it to false.
        /// </summary>
        bool Allows = false;
        /// <summary>
        /// Copied from the process item at construction; lbAllow_Click sets it to 1.
        /// </summary>
        int UserManuallyAllowed;
        /// <summary>
        /// Copied from the process item at construction and exposed through UserFalsePositiveValue;
        /// nothing in this form changes it.
        /// </summary>
        int UserFalsePositive;
        /// <summary>
        /// Gates both ProcessAnalysisResult and the countdown. While an analysed file type has no
        /// result yet, MiniPromptTick neither counts down nor stops polling.
        /// </summary>
        bool analysisCompleted = false;
        /// <summary>
        /// Set by the first thumbs click, so only one vote is sent and both icons stay grey
        /// afterwards.
        /// </summary>
        bool reported = false;
        /// <summary>
        /// Animated indicator that is created only for analysed file types. It stays null
        /// otherwise, which is why it is null-checked before being stopped.
        /// </summary>
        AIThinkingControl AIThinkingControlInPrompt;
        /// <summary>
        /// Address opened by a click on the hash text in the report; built in
        /// ReportAppSiriusAnalysis from a fixed prefix, the hash and a trailing slash.
        /// </summary>
        string hashLookupUrl;
        /// <summary>
        /// Full process path opened by a click on the file path text in the report. The displayed
        /// text may have the user profile folder replaced by ~, so it cannot be used as the path.
        /// </summary>
        string _SiriusFilePath;
        /// <summary>
        /// Half-open character range [start, end) of the hash text in rtbAnalysisReport, taken from
        /// TextLength before and after the append. Both values stay 0 until the section is written,
        /// and that empty range ignores every click.
        /// </summary>
        int hashLinkStart;
        int hashLinkEnd;
        /// <summary>
        /// Half-open character range of the file path text in the report. Like the hash range, it
        /// is empty until ReportAppSiriusAnalysis runs, which happens only for file types 0 and 1.
        /// </summary>
        int filePathLinkStart;
        int filePathLinkEnd;

        /// <summary>
        /// Delegate types handed to BeginInvoke when a call arrives off the UI thread.
        /// </summary>
        private delegate void AnalysisResultCallback(AnalysisService.AnalysisResult bestResult);
        private delegate void StartCountdownCallback();
        private delegate void UpdateAutoCloseCallback();

        /// <summary>
        /// Exposes the Allows decision to other code in the assembly; lbAllow_Click and
        /// QuarantineItem change it during the prompt's life.
        /// </summary>
        internal bool AllowsValue
        {
            get => Allows;
            set => Allows = value;
        }

        internal int UserManuallyAllowedValue
        {
            get => UserManuallyAllowed;
            set => UserManuallyAllowed = value;
        }

        internal int UserFalsePositiveValue
        {
            get => UserFalsePositive;
            set => UserFalsePositive = value;
        }

        /// <summary>
        /// Builds the controls and translates their texts before Info is assigned, so TranslateUI
        /// must not read Info. The three decision fields start from the container's own values.
        /// </summary>
        internal SimpleMiniPrompt(ProcessContainer _Info)
        {
            InitializeComponent();
            
            // Must follow InitializeComponent, because it writes texts into the controls that
            // method creates.
            TranslateUI();

            Info = _Info;
            Allows = _Info.allows;
            UserManuallyAllowed = _Info.newProcess.UserManuallyAllowed;
            UserFalsePositive = _Info.newProcess.UserFalsePositive;
        }

        /// <summary>
        /// Window loaded
        /// </summary>
        private async void MiniPrompt_Load(object sender, EventArgs e)
        {
            // Starts collapsed at height 105. The designer lays out the full 370-high form, and
            // the lower 265 pixels hold the two stacked panels.
            this.Height = 105;

            // The designer's colours are the dark theme, so only light mode needs recolouring
            // here, including swapping the report icons to their dark variants.
            if (!CurrentData.DarkMode)
            {
                Colors.SetLightModeColors();

                BackColor = Colors.LargePanelColor;
                lbQuarantine.ForeColor = Colors.RedTextColor;
                pnlAnalysisReport.BackColor = Colors.WhiteColor;
                rtbAnalysisReport.BackColor = Colors.WhiteColor;
                rtbAnalysisReport.ForeColor = Colors.LabelColor;
                pnlDetails.BackColor = Colors.WhiteColor;
                lbProcessPath.ForeColor = Colors.LabelColor;
                lbProcessPathInfo.ForeColor = Colors.LabelColor;
                lbProcessHash.ForeColor = Colors.LabelColor;
                lbProcessHashInfo.ForeColor = Colors.LabelColor;
                lbCommandLine.ForeColor = Colors.LabelColor;
                lbFileSize.ForeColor = Colors.LabelColor;
                lbParentProcess.ForeColor = Colors.LabelColor;
                lbParentProcessPath.ForeColor = Colors.LabelColor;
                lbParentProcessPathInfo.ForeColor = Colors.LabelColor;
                lbPublisher.ForeColor = Colors.LabelColor;
                lbPublisherInfo.ForeColor = Colors.LabelColor;
                lbDigitalSignatureVerified.ForeColor = Colors.LabelColor;
                lbDigitalSignatureVerifiedInfo.ForeColor = Colors.LabelColor;
                lbVerdict.ForeColor = Colors.AnalyzingColor;
                lbAnalyzing.ForeColor = Colors.AnalyzingColor;

                btnCopy.Image = Properties.Resources.copydark;
                btnThumbsUp.Image = Properties.Resources.thumbsupdark;
                btnThumbsDown.Image = Properties.Resources.thumbsdowndark;
            }

            // The sandbox icon appears only when Windows Sandbox is installed; otherwise
            // pbSandbox_Click can never be reached.
            if (CurrentData.WindowsSandboxIsInstalled)
                pbSandbox.Visible = true;

            // Subscribed here and removed in FormClosing. Clicks in the report are hit-tested
            // against the two link ranges.
            rtbAnalysisReport.MouseClick += new MouseEventHandler(HandleClickEvent);

            pbAppIcon.Image = Utilities.GetAppIcon(Info.newProcess.ProcessPath, 16);

            // Limit the name to 45 characters.
            string fileName = Info.newProcess.ProcessName;
            // Example: a 50-character name ending in ".exe" becomes its first 45 characters, "..",
            // and ".exe", which is 51 characters. The extension is appended again because the cut
            // can remove it.
            if (fileName.Length > 45)
            {
                fileName = fileName.Substring(0, 45) + ".." + Path.GetExtension(Info.newProcess.ProcessName);
            }
            lbBlockedItem.Text = fileName;
            
            lbProcessPathInfo.Text = Info.newProcess.ProcessPath;
            lbProcessHashInfo.Text = Info.newProcess.ProcessHash;
            lbCommandLine.Text = CurrentData.RM.GetString("CommandLine") + ":" + Info.newProcess.CommandLine.ToString();
            // Divides FileSize by 1048576 (bytes per MiB) and rounds to two places, so 3145728 is
            // shown as 3.00 MB and 1572864 as 1.50 MB.
            lbFileSize.Text = CurrentData.RM.GetString("FileSize") + ":" + Math.Round((Convert.ToDouble(Info.newProcess.FileSize) / 1048576), 2).ToString("0.00") + " MB";
            lbParentProcess.Text = CurrentData.RM.GetString("Parent") + ":" + Info.newProcess.ParentProcessName;
            lbParentProcessPathInfo.Text = Info.newProcess.ParentProcessPath;

            if (Info.newProcess.ProcessPublisher.Equals("False"))
            {
                lbPublisherInfo.Text = CurrentData.RM.GetString("Yes");
                lbPublisherInfo.ForeColor = Colors.BlueTextColor;
                lbDigitalSignatureVerifiedInfo.Text = "False";
                lbDigitalSignatureVerifiedInfo.ForeColor = Colors.BlueTextColor;
            }
            else
            {
                // With no signer name the publisher is shown as unknown and the signature as not
                // detected, both in red.
                if (string.IsNullOrEmpty(Info.SignerName))
                {
                    lbPublisherInfo.Text = CurrentData.RM.GetString("Unknown");
                    lbPublisherInfo.ForeColor = Colors.RedTextColor;
                    lbDigitalSignatureVerifiedInfo.Text = CurrentData.RM.GetString("NotDetected");
                    lbDigitalSignatureVerifiedInfo.ForeColor = Colors.RedTextColor;
                }
                else
                {
                    lbPublisherInfo.Text = Info.SignerName;
                    // Only the exact string "True" is turned into "Verified"; any other status
                    // string is shown unchanged.
                    lbDigitalSignatureVerifiedInfo.Text = Info.DigitalSignatureVerified.Equals("True") ? "Verified" : Info.DigitalSignatureVerified;
                    // Blue for a verified signature. Blue also for the status "Verification" when
                    // DigitalSignatureVoodooVerified is -1 and there is no internet connection.
                    // Red for every other case.
                    if (Info.DigitalSignatureVerified.Equals("True"))
                    {
                        lbPublisherInfo.ForeColor = Colors.BlueTextColor;
                        lbDigitalSignatureVerifiedInfo.ForeColor = Colors.BlueTextColor;
                    }
                    else if (Info.DigitalSignatureVerified.Equals("Verification") && Info.DigitalSignatureVoodooVerified == -1 && !Info.InternetIsActive)
                    {
                        lbPublisherInfo.ForeColor = Colors.BlueTextColor;
                        lbDigitalSignatureVerifiedInfo.ForeColor = Colors.BlueTextColor;
                    }
                    else
                    {
                        lbPublisherInfo.ForeColor = Colors.RedTextColor;
                        lbDigitalSignatureVerifiedInfo.ForeColor = Colors.RedTextColor;
                    }

                }
            }

            // Offline, nothing can be analysed, so the verdict is final at once. Setting
            // analysisCompleted lets the countdown start on the next tick.
            if (!Info.InternetIsActive)
            {
                lbVerdict.Text = CurrentData.RM.GetString("NoInternet");
                lbVerdict.ForeColor = Colors.RedTextColor;
                lbMessage.Text = CurrentData.RM.GetString("NoInternet");
                // Centres the label: with a client width of 900 and a 169-pixel label, Left = 450
                // - 84 = 366, which is the designer's position.
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                lbAnalyzing.Text = CurrentData.RM.GetString("NotAnalyzed");
                lbAnalyzing.ForeColor = Colors.RedTextColor;
                lbPublisher.Visible = true;
                lbPublisherInfo.Visible = true;
                lbDigitalSignatureVerified.Visible = true;
                lbDigitalSignatureVerifiedInfo.Visible = true;
                rtbAnalysisReport.AppendText(CurrentData.RM.GetString("UpdatePrompt2"));
                UpdateTitleBars();
                analysisCompleted = true;
            }
            else if (Info.SiriusFileType)
            {
                lbAnalyzing.Text = CurrentData.RM.GetString("Analyzing");
                // Refreshes the cached token balance from the database when it is below 2500.
                // ProcessAnalysisResult lowers this balance later through DeductTokens.
                if (CurrentData.CurrentTokens < 2500)
                {
                    SQL.GetCurrentTokens(CurrentData.MachineId, out int CurrentTokens, out string _);
                    CurrentData.CurrentTokens = CurrentTokens;
                }
                // Sits at the logo position (7,7) in front of the other controls and animates
                // until ProcessAnalysisResult stops it.
                AIThinkingControlInPrompt = new AIThinkingControl(24, BackColor, CurrentData.Assistant) { Location = new Point(7, 7) };

                Controls.Add(AIThinkingControlInPrompt);
                AIThinkingControlInPrompt.BringToFront();
                AIThinkingControlInPrompt.ToggleAnimation(true);
                // Types 0 and 1 are looked up by hash and size. Type 2 is treated as a command
                // line and looked up by its text.
                if (Info.newProcess.FileType == 0 || Info.newProcess.FileType == 1)
                {
                    // The analysis type passed on is 1 for a script extension and 0 otherwise.
                    int IsScript = CurrentData.IsScriptExtension(Info.newProcess.ProcessPath) ? 1 : 0;
                    // A stored score of 0 means there is no earlier result, so a live analysis
                    // starts. Any other score is reused, with details read back from the analysis
                    // table.
                    if (Info.newProcess.SiriusLLMResult == 0)
                    {
                        PerformAnalysisMiniPrompt(IsScript);
                    }
                    else
                    {
                        var resultMalwareDetails = SQL.GetMalwareDetails(CurrentData.SiriusAnalysisTableName, Info.newProcess.ProcessHash, Info.newProcess.FileSize);
                        // Rebuilds a result from the stored score. Confidence is its absolute
                        // value, so -85 gives 85. DBNull detail columns become localized
                        // placeholders, and both token counts are 0, so no tokens are deducted.
                        AnalysisService.AnalysisResult result = new AnalysisService.AnalysisResult
                        {
                            FinalScore = Info.newProcess.SiriusLLMResult,
                            Verdict = Info.newProcess.SiriusLLMResult > 0 ? CurrentData.RM.GetString("QuestionablePrompt") : Info.newProcess.SiriusLLMResult < 0 ? CurrentData.RM.GetString("Blocked") : CurrentData.RM.GetString("Blocked"),
                            Confidence = Math.Abs(Info.newProcess.SiriusLLMResult),
                            MalwareType = (DBNull.Value.Equals(resultMalwareDetails.Item1)) ? CurrentData.RM.GetString("NA") : resultMalwareDetails.Item1,
                            MalwareName = (DBNull.Value.Equals(resultMalwareDetails.Item2)) ? CurrentData.RM.GetString("NA") : resultMalwareDetails.Item2,
                            AnalysisReport = (DBNull.Value.Equals(resultMalwareDetails.Item3)) ? CurrentData.RM.GetString("NoAnalysisReport") : resultMalwareDetails.Item3,
                            FilePublisher = Info.newProcess.ProcessPublisher ?? Info.SignerName ?? CurrentData.RM.GetString("NoAnalysisReport"),
                            AnalysisSuccessful = true,
                            RequestTokens = 0,
                            ResponseTokens = 0
                        };
                        // Must be set before ProcessAnalysisResult runs, because that method
                        // ignores calls while analysisCompleted is false.
                        analysisCompleted = true;

                        // Starts the report from empty before the result sections are appended.
                        rtbAnalysisReport.Clear();                    
                        ProcessAnalysisResult(result);                   
                    }                    
                }
                else if (Info.newProcess.FileType == 2)
                {
                    // Same reuse rule for command lines: 0 starts an analysis with type 2, any
                    // other score reads details by the command-line text.
                    if (Info.newProcess.SiriusLLMResult == 0)
                    {
                        PerformAnalysisMiniPrompt(2);
                    }
                    else
                    {
                        var resultMalwareDetails = SQL.GetCommandLineMalwareDetails(CurrentData.SiriusCommandLinesTableName, Info.newProcess.CommandLine.ToString());
                        AnalysisService.AnalysisResult result = new AnalysisService.AnalysisResult
                        {
                            FinalScore = Info.newProcess.SiriusLLMResult,
                            Verdict = Info.newProcess.SiriusLLMResult > 0 ? CurrentData.RM.GetString("Clean") : Info.newProcess.SiriusLLMResult < 0 ? CurrentData.RM.GetString("NotFound") : CurrentData.RM.GetString("NAVariable"),
                            Confidence = Math.Abs(Info.newProcess.SiriusLLMResult),
                            MalwareType = (DBNull.Value.Equals(resultMalwareDetails.Item1)) ? CurrentData.RM.GetString("NVariable") : resultMalwareDetails.Item1,
                            MalwareName = (DBNull.Value.Equals(resultMalwareDetails.Item2)) ? CurrentData.RM.GetString("NVariable") : resultMalwareDetails.Item2,
                            AnalysisReport = (DBNull.Value.Equals(resultMalwareDetails.Item3)) ? CurrentData.RM.GetString("NoReport") : resultMalwareDetails.Item3,
                            FilePublisher = Info.newProcess.ProcessPublisher ?? Info.SignerName ?? CurrentData.RM.GetString("NoReport"),
                            AnalysisSuccessful = true,
                            RequestTokens = 0,
                            ResponseTokens = 0
                        };
                        analysisCompleted = true;

                        rtbAnalysisReport.Clear();
                        ProcessAnalysisResult(result);
                    }

                }
            }
            else if (Info.AllowedBySignatureOnlyFileType)
            {
                // Signature-only types are decided without AI. An unverified signature gets red
                // Allow and Block labels, a Quarantine option and a warning line; a verified one
                // is shown in blue.
                lbMessage.Text = CurrentData.RM.GetString("AllowedPrompt");
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                if (!Info.DigitalSignatureVerified.Equals("True"))
                {
                    pbLogo.Image = Properties.Resources.logo24red;
                    lbVerdict.Text = CurrentData.RM.GetString("Prompt");
                    lbVerdict.ForeColor = Colors.RedTextColor;
                    lbAllow.Text = CurrentData.RM.GetString("Allow");
                    lbAllow.ForeColor = Colors.RedTextColor;
                    lbBlock.Text = CurrentData.RM.GetString("Block");
                    lbBlock.ForeColor = Colors.RedTextColor;
                    lbRecommended.Text = CurrentData.RM.GetString("CannotVerifyDigitalSignature");
                    lbRecommended.Visible = true;
                    lbQuarantine.Visible = true;
                    lbAnalyzing.Text = CurrentData.RM.GetString("Allow");
                    lbAnalyzing.ForeColor = Colors.RedTextColor;
                    if (!isExpanded)
                    {
                        lbMoreInfo.Text = CurrentData.RM.GetString("More");
                    }
                    else
                    {
                        lbMoreInfo.Text = CurrentData.RM.GetString("More1");
                    }
                }
                else
                {
                    lbVerdict.Text = CurrentData.RM.GetString("Allow");
                    lbVerdict.ForeColor = Colors.BlueTextColor;
                    lbAllow.ForeColor = Colors.BlueTextColor;
                    lbBlock.ForeColor = Colors.BlueTextColor;                       
                    lbAnalyzing.Text = CurrentData.RM.GetString("Block");
                    lbAnalyzing.ForeColor = Colors.BlueTextColor;
                    if (!isExpanded)
                    {
                        lbMoreInfo.Text = CurrentData.RM.GetString("More2");
                    }
                    else
                    {
                        lbMoreInfo.Text = CurrentData.RM.GetString("More3");
                    }
                }
                UpdateTitleBars();
                analysisCompleted = true;
            }
            else
            {
                // Any other type is blocked without analysis. The publisher rows are hidden, and
                // the parent-process label is reused for a blocked message.
                lbVerdict.Text = CurrentData.RM.GetString("Blocked");
                lbVerdict.ForeColor = Colors.RedTextColor;
                lbMessage.Text = CurrentData.RM.GetString("NotAnalyzed");
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                lbAnalyzing.Text = CurrentData.RM.GetString("Allow");
                lbAnalyzing.ForeColor = Colors.RedTextColor;
                lbPublisher.Visible = false;
                lbPublisherInfo.Visible = false;
                lbDigitalSignatureVerified.Visible = false;
                lbDigitalSignatureVerifiedInfo.Visible = false;
                lbAllow.ForeColor = Colors.RedTextColor;
                lbBlock.ForeColor = Colors.RedTextColor;
                lbParentProcess.Text = CurrentData.RM.GetString("Blocked1");
                rtbAnalysisReport.AppendText(CurrentData.RM.GetString("FileTypeBlock"));
                UpdateTitleBars();
                analysisCompleted = true;
            }

            // RuleID must have at least two characters, because Substring(0, 2) throws on a
            // shorter string.
            lbRuleID.Text = "Impact: " + Info.RuleID.Substring(0, 2);
            
            // Each value label starts 4 pixels left of its caption's right edge, so caption and
            // value read as one line. This runs after the texts are set, because the AutoSize
            // widths depend on them.
            lbProcessPathInfo.Left = lbProcessPath.Left + lbProcessPath.Width - 4;
            lbProcessHashInfo.Left = lbProcessHash.Left + lbProcessHash.Width - 4;
            lbParentProcessPathInfo.Left = lbParentProcessPath.Left + lbParentProcessPath.Width - 4;
            lbPublisherInfo.Left = lbPublisher.Left + lbPublisher.Width - 4;
            lbDigitalSignatureVerifiedInfo.Left = lbDigitalSignatureVerified.Left + lbDigitalSignatureVerified.Width - 4;

            // Centred again because the branches above may have changed lbMessage's text and
            // width.
            lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
            // Centres icon and name as one group. With the designer values (icon at 395, name at
            // 414 and 96 wide), itemSize = 118, the icon moves to 450 - 59 + 3 = 394 and the name
            // to 413.
            int itemSize = lbBlockedItem.Left + lbBlockedItem.Width + 3 - pbAppIcon.Left;
            pbAppIcon.Left = ClientSize.Width / 2 - itemSize / 2 + 3;
            lbBlockedItem.Left = pbAppIcon.Left + pbAppIcon.Width + 3;

            // Dropped files open expanded at height 365 with the more-info link and the parent and
            // rule rows hidden. isExpanded is set so that ToggleDetails only switches the panels.
            if (Info.dropped)
            {
                Height = 365;

                //Hide controls that should not be used
                isExpanded = true;
                // Stays hidden only until the next tick, because UpdateAutoCloseLabel makes it
                // visible again.
                lbAutoCloseMiniPrompt.Visible = false;
                lbMoreInfo.Visible = false;
                lbCommandLine.Visible = false;
                lbParentProcess.Visible = false;
                lbParentProcessPath.Visible = false;
                lbParentProcessPathInfo.Visible = false;
                lbRuleID.Visible = false;

                // Both panels occupy the same area, and pnlDetails is in front because it was
                // added first. Hiding it reveals the analysis report.
                if (Info.SiriusFileType)
                    pnlDetails.Visible = false;
                // Signable files move the publisher and signature rows up into the file-size and
                // parent slots, and file size moves into the command-line slot. The publisher row
                // must read lbFileSize.Top before lbFileSize itself moves up to 60.
                if (CurrentData.IsSignableFileType(Info.newProcess.ProcessPath))
                {
                    lbPublisher.Top = lbFileSize.Top;
                    lbPublisherInfo.Top = lbFileSize.Top;
                    lbDigitalSignatureVerified.Top = lbParentProcess.Top;
                    lbDigitalSignatureVerifiedInfo.Top = lbParentProcess.Top;
                    lbFileSize.Top = lbCommandLine.Top;
                }
                else
                {
                    lbPublisher.Visible = false;
                    lbPublisherInfo.Visible = false;
                    lbDigitalSignatureVerified.Visible = false;
                    lbDigitalSignatureVerifiedInfo.Visible = false;
                    lbFileSize.Top = lbCommandLine.Top;
                }

                // For plainly blocked types, the parent row hidden above is shown again with the
                // blocked message.
                if (!Info.SiriusFileType && !Info.AllowedBySignatureOnlyFileType)
                {
                    lbParentProcess.Text = CurrentData.RM.GetString("Blocked1");
                    lbParentProcess.Visible = true;
                }
            }
            else if (Info.newProcess.FileType == 2)
            {
                // Command lines open expanded with the hash, size, publisher and signature rows
                // hidden and the heading replaced by a centred caption. The parent path moves up
                // into the hash row.
                Height = 365;
                isExpanded = true;
                pbAppIcon.Visible = false;
                lbBlockedItem.Text = CurrentData.RM.GetString("CommandLine");
                lbBlockedItem.Left = ClientSize.Width / 2 - lbBlockedItem.Width / 2;
                lbMoreInfo.Visible = false;
                lbProcessHash.Visible = false;
                lbProcessHashInfo.Visible = false;
                // Lets the AutoSize command-line label wrap up to 880 by 192 pixels instead of one
                // 17-pixel line.
                lbCommandLine.MaximumSize = new Size(880, 192);
                lbFileSize.Visible = false;
                lbParentProcess.Visible = false;
                lbParentProcessPath.Top = lbProcessHash.Top;
                lbParentProcessPathInfo.Top = lbProcessHash.Top;
                lbPublisher.Visible = false;
                lbPublisherInfo.Visible = false;
                lbDigitalSignatureVerified.Visible = false;
                lbDigitalSignatureVerifiedInfo.Visible = false;
            }

            // Create the ToolTip 
            ToolTip toolTip1 = new ToolTip(components);
            // Each tooltip is created on components, so Dispose releases it together with the
            // form.
            toolTip1.SetToolTip(pbLogo, CurrentData.RM.GetString("Prompt"));
            toolTip1.IsBalloon = false;             

            ToolTip toolTip2 = new ToolTip(components);
            toolTip2.SetToolTip(pbSandbox, CurrentData.RM.GetString("WindowsSandbox"));
            toolTip2.IsBalloon = false;

            ToolTip toolTip3 = new ToolTip(components);
            toolTip3.SetToolTip(pbWebsite, CurrentData.RM.GetString("VisitJalriNia"));
            toolTip3.IsBalloon = false;

            ToolTip toolTip4 = new ToolTip(components);
            toolTip4.SetToolTip(lbAutoCloseMiniPrompt, CurrentData.RM.GetString("Cancel"));
            toolTip4.IsBalloon = false;

            ToolTip toolTip6 = new ToolTip(components);
            toolTip6.SetToolTip(btnCopy, CurrentData.RM.GetString("Cancel"));
            toolTip6.IsBalloon = false;

            ToolTip toolTip7 = new ToolTip(components);
            toolTip7.SetToolTip(btnThumbsUp, CurrentData.RM.GetString("Thumbs4") + Environment.NewLine + CurrentData.RM.GetString("Cancel"));
            toolTip7.IsBalloon = false;

            ToolTip toolTip8 = new ToolTip(components);
            toolTip8.SetToolTip(btnThumbsDown, CurrentData.RM.GetString("Cancel") + Environment.NewLine + CurrentData.RM.GetString("Thumbs5"));
            toolTip8.IsBalloon = false;

            // Placed after the final height is set, because the vertical position is computed from
            // Height.
            DisplayOnBottomCenter();

            // Open the form slowly
            BringToFront();
            // The designer creates the form at Opacity 0, so it appears only after this 250 ms
            // pause and a repaint, once its layout is finished.
            await System.Threading.Tasks.Task.Delay(250);
            Refresh();
            Opacity = CurrentMiniPromptOpacity;
        }

        /// <summary>
        /// Removes the handler added in Load. A new delegate for the same method removes it because
        /// delegates compare equal by target and method.
        /// </summary>
        private void CustomMiniPrompt_FormClosing(object sender, FormClosingEventArgs e)
        {
            rtbAnalysisReport.MouseClick -= new MouseEventHandler(HandleClickEvent);
        }

        /// <summary>
        /// Starts the analysis call on the calling thread, then awaits it inside Task.Run. The
        /// result is written to SiriusLLMResult and shown through ProcessAnalysisResult; if the
        /// call throws, the score -2500 is used instead.
        /// </summary>
        private void PerformAnalysisMiniPrompt(int _FileType)
        {
            var analysisTask = AnalysisService.AnalyzeWithModelSelectionAsync(
                _FileType,
                Info.newProcess.ProcessPath,
                Info.newProcess.ProcessHash,
                Info.newProcess.CommandLine.ToString(),
                Info.newProcess.ProcessPublisher,
                Info.newProcess.FileSize,
                Info.newProcess.ParentProcessPath,
                CurrentData.LLMResultThreshold);

            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    AnalysisService.AnalysisResult bestResult;
                    int score;
                    (bestResult, score) = await analysisTask;

                    // The continuation runs off the UI thread, so BeginInvoke queues the update to
                    // it. Nothing is done once the form is disposed.
                    if (this.InvokeRequired && !this.IsDisposed)
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            // Stored before ProcessAnalysisResult runs, because that method reads
                            // SiriusLLMResult to decide whether to print the verdict line.
                            Info.newProcess.SiriusLLMResult = bestResult.FinalScore;
                            analysisCompleted = true;
                            ProcessAnalysisResult(bestResult);
                        }));
                    }
                    else if (!this.IsDisposed)
                    {
                        Info.newProcess.SiriusLLMResult = bestResult.FinalScore;
                        analysisCompleted = true;
                        ProcessAnalysisResult(bestResult);
                    }
                }
                catch (Exception)
                {
                    // Any failure, including a faulted analysis task, becomes FinalScore -2500.
                    // ProcessAnalysisResult shows that score as analysis unavailable and leaves
                    // out the verdict line.
                    if (this.InvokeRequired && !this.IsDisposed)
                    {
                        this.BeginInvoke((Action)(() =>
                        {
                            Info.newProcess.SiriusLLMResult = -2500;
                            analysisCompleted = true;
                            ProcessAnalysisResult(new AnalysisService.AnalysisResult { FinalScore = -2500 });
                        }));
                    }
                    else if (!this.IsDisposed)
                    {
                        Info.newProcess.SiriusLLMResult = -2500;
                        analysisCompleted = true;
                        ProcessAnalysisResult(new AnalysisService.AnalysisResult { FinalScore = -2500 });
                    }
                }
            });
        }

        /// <summary>
        /// Runs on each TimerMiniPrompt tick. Once there is a verdict (types without analysis
        /// always qualify), the count drops by one per tick while the mouse is outside and resets
        /// to 20 while it is inside. From 20, the 16th tick outside the form sees 5 and starts the
        /// fade.
        /// </summary>
        private void MiniPromptTick(object sender)
        {
            try
            {
                if (!Info.SiriusFileType || analysisCompleted)
                {
                    if (!MouseInside)
                    {
                        // The fade starts only on the tick that sees exactly 5 with the auto-close
                        // label visible. If the label is hidden on that tick, the count moves past
                        // 5 and no fade starts until the count is reset.
                        if (CloseMiniPromptCountDown == 5 && lbAutoCloseMiniPrompt.Visible)
                        {
                            if (this.InvokeRequired)
                                this.BeginInvoke(new StartCountdownCallback(StartFadeOut));
                            else
                                StartFadeOut();
                        }
                        // The count keeps falling below zero after the fade has started; the fade
                        // timer, not this count, closes the form.
                        CloseMiniPromptCountDown--;
                    }
                    else
                    {
                        // Hovering holds the count at its full value, so the user always gets the
                        // whole countdown after leaving the form.
                        CloseMiniPromptCountDown = AnalysisMiniPromptTimerCount;
                    }

                    // The label is refreshed every tick, including while paused, so it switches
                    // between the paused text and the seconds count.
                    if (this.InvokeRequired)
                        this.BeginInvoke(new UpdateAutoCloseCallback(UpdateAutoCloseLabel));
                    else
                        UpdateAutoCloseLabel();
                }

                // While an analysed type is still waiting, ProcessAnalysisResult is called with
                // null each tick. It changes nothing, because the result is null and
                // analysisCompleted is false.
                if (Info.SiriusFileType && !analysisCompleted && Info.InternetIsActive)
                {
                    if (this.InvokeRequired)
                        this.BeginInvoke(new AnalysisResultCallback(ProcessAnalysisResult), (object[])null);
                    else
                        ProcessAnalysisResult(null);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Acts only when analysisCompleted is set and a result is given. It resets the countdown
        /// so the full 20 steps follow the verdict and sets the heading by score: -2500
        /// unavailable, negative red with Quarantine offered, positive blue, zero red. Then it
        /// appends token, file or command-line, verdict and report sections and deducts the tokens
        /// used.
        /// </summary>
        private void ProcessAnalysisResult(AnalysisService.AnalysisResult bestResult)
        {
            int resultTokens = 0;

            try
            {
                if (analysisCompleted && bestResult != null)
                {
                    CloseMiniPromptCountDown = AnalysisMiniPromptTimerCount;
                    lbMessage.Text = CurrentData.RM.GetString("AnalysisMalware");
                    lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                    // -2500 must be tested before the general negative case, because it is
                    // negative too.
                    if (bestResult.FinalScore == -2500)
                    {
                        pbLogo.Image = Properties.Resources.logo24red;
                        lbVerdict.Text = CurrentData.RM.GetString("AnalysisUnavailable");
                        lbVerdict.ForeColor = Colors.RedTextColor;
                        lbAllow.ForeColor = Colors.RedTextColor;
                        lbBlock.ForeColor = Colors.RedTextColor;
                        lbAnalyzing.Text = CurrentData.RM.GetString("NotAnalyzed");
                        lbAnalyzing.ForeColor = Colors.RedTextColor;
                        if (!isExpanded)
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("More");
                        }
                        else
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("More1");
                        }
                    }
                    else if (bestResult.FinalScore < 0)
                    {
                        pbLogo.Image = Properties.Resources.logo24red;
                        lbVerdict.Text = CurrentData.RM.GetString("AnalysisMalwarePrompt2");
                        lbVerdict.ForeColor = Colors.RedTextColor;
                        // When MalwareType or MalwareName holds DBNull, Convert.ToString yields an
                        // empty string and the label is hidden.
                        lbMalwareType.Text = Convert.ToString(bestResult.MalwareType);
                        lbMalwareType.Visible = !(Convert.IsDBNull(bestResult.MalwareType));
                        lbMalwareName.Text = Convert.ToString(bestResult.MalwareName);
                        lbMalwareName.Visible = !(Convert.IsDBNull(bestResult.MalwareName));
                        lbAllow.Text = CurrentData.RM.GetString("Allow");
                        lbAllow.ForeColor = Colors.RedTextColor;
                        lbBlock.Text = CurrentData.RM.GetString("Block");
                        lbBlock.ForeColor = Colors.RedTextColor;
                        lbRecommended.Text = CurrentData.RM.GetString("AnalysisMalwarePrompt3");
                        lbRecommended.Visible = true;
                        lbQuarantine.Visible = true;
                        lbAnalyzing.Text = CurrentData.RM.GetString("Allow");
                        lbAnalyzing.ForeColor = Colors.RedTextColor;
                        if (!isExpanded)
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("More");
                        }
                        else
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("More1");
                        }
                    }
                    else if (bestResult.FinalScore > 0)
                    {
                        lbVerdict.Text = CurrentData.RM.GetString("AnalysisMalwarePrompt3");
                        lbVerdict.ForeColor = Colors.BlueTextColor;
                        lbAllow.ForeColor = Colors.BlueTextColor;
                        lbBlock.ForeColor = Colors.BlueTextColor;
                        lbAnalyzing.Text = CurrentData.RM.GetString("Block");
                        lbAnalyzing.ForeColor = Colors.BlueTextColor;
                        if (!isExpanded)
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("More2");
                        }
                        else
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("More3");
                        }
                    }
                    else
                    {
                        lbVerdict.Text = CurrentData.RM.GetString("Analysis");
                        lbVerdict.ForeColor = Colors.RedTextColor;
                        lbAllow.ForeColor = Colors.RedTextColor;
                        lbBlock.ForeColor = Colors.RedTextColor;
                        lbAnalyzing.Text = CurrentData.RM.GetString("Block");
                        lbAnalyzing.ForeColor = Colors.RedTextColor;
                        if (!isExpanded)
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("MoreNo");
                        }
                        else
                        {
                            lbMoreInfo.Text = CurrentData.RM.GetString("More");
                        }
                    }

                    // The total is request plus response tokens, for example 1200 + 300 = 1500,
                    // and it is the first number in the line.
                    resultTokens = bestResult.RequestTokens + bestResult.ResponseTokens;
                    rtbAnalysisReport.AppendText(string.Format("AI Tokens Used - Prompt: {0}, Request: {1}, Response: {2}", resultTokens, bestResult.RequestTokens, bestResult.ResponseTokens));

                    // File types get the path and hash links, the file size and the publisher.
                    // Command lines get the process, parent and command-line text instead.
                    if (Info.newProcess.FileType == 0 || Info.newProcess.FileType == 1)
                    {
                        ReportAppSiriusAnalysis(Info.newProcess.ProcessPath, Info.newProcess.ProcessHash, Info.newProcess.ProcessPath.Replace(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "~"));
                        // Size is read again from the file on disk through Utilities.GetFileSize
                        // rather than taken from FileSize.
                        rtbAnalysisReport.AppendText(string.Format("File size: {0} MB", Math.Round((Convert.ToDouble(Utilities.GetFileSize(Info.newProcess.ProcessPath)) / 1048576), 2)));
                        ReportAppPublisher(Info.newProcess.ProcessPath, bestResult.FilePublisher);
                    }
                    else if (Info.newProcess.FileType == 2)
                    {
                        rtbAnalysisReport.AppendText("Process: \"" + Info.newProcess.ProcessPath + "\".");
                        rtbAnalysisReport.AppendText("Parent process: \"" + Info.newProcess.ParentProcessPath + "\".");
                        rtbAnalysisReport.AppendText("Command line: \"" + Info.newProcess.CommandLine.ToString() + "\".");
                    }
                    rtbAnalysisReport.AppendText(Environment.NewLine);
                    // The verdict line is left out for score 0 and for the failure score -2500.
                    if ((Info.newProcess.SiriusLLMResult != 0) && (Info.newProcess.SiriusLLMResult != -2500))
                    {
                        rtbAnalysisReport.AppendText(string.Format("Verdict: {0} ({1}% confidence)", bestResult.Verdict, bestResult.Confidence));
                    }
                    if (!(string.IsNullOrEmpty(bestResult.AnalysisReport)))
                    {
                        rtbAnalysisReport.AppendText(bestResult.AnalysisReport);
                        //Move pointer to the top
                        rtbAnalysisReport.SelectionStart = 0;
                        rtbAnalysisReport.ScrollToCaret();
                    }
                    UpdateTitleBars();

                    // The indicator is stopped only if it was created and is still among the
                    // form's controls.
                    if (AIThinkingControlInPrompt != null)
                    {
                        if (Controls.Contains(AIThinkingControlInPrompt))
                            AIThinkingControlInPrompt.ToggleAnimation(false);
                    }

                    // Forces an immediate repaint, which also redraws the frame from
                    // MiniPromptForm_Paint.
                    Invalidate();
                    Refresh();

                    // Tokens are deducted only when some were used and the analysis succeeded. A
                    // reused stored result carries 0 tokens and costs nothing. The new balance is
                    // written back to CurrentData.CurrentTokens.
                    if (resultTokens > 0 && bestResult.AnalysisSuccessful)
                    {
                        SQL.DeductTokens(CurrentData.MachineId, resultTokens, out CurrentData.CurrentTokens, out string deductTokensError);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows the copy and thumbs buttons while the report's last character is in view and hides
        /// them otherwise. This runs only when the report scrolls.
        /// </summary>
        private void rtbAnalysisReport_VScroll(object sender, EventArgs e)
        {
            if (IsScrollAtBottom(rtbAnalysisReport))
            {
                btnCopy.Visible = true;
                btnThumbsDown.Visible = true;
                btnThumbsUp.Visible = true;
            }
            else
            {
                btnCopy.Visible = false;
                btnThumbsDown.Visible = false;
                btnThumbsUp.Visible = false;
            }
        }

        /// <summary>
        /// Empty text counts as being at the bottom.
        /// </summary>
        private bool IsScrollAtBottom(RichTextBox richTextBox)
        {
            if (richTextBox.TextLength == 0)
                return true;

            // Compares the Y position of the last character with the visible height. With a height
            // of 240, a last character at Y 228 counts as the bottom and one at Y 600 does not.
            return (richTextBox.GetPositionFromCharIndex(richTextBox.TextLength - 1).Y <= richTextBox.ClientSize.Height);
        }

        /// <summary>
        /// Appends the file path and the hash as underlined text and records their character
        /// ranges, which HandleClickEvent uses to act as links.
        /// </summary>
        private void ReportAppSiriusAnalysis(string _ProcessPath, string _HashValue, string _AnalyzedFile)
        {
            // With URL detection off, the text is not auto-linked and clicks are handled only
            // through the recorded ranges.
            rtbAnalysisReport.DetectUrls = false;
            rtbAnalysisReport.AppendText("File path: ");
            filePathLinkStart = rtbAnalysisReport.TextLength;

            rtbAnalysisReport.AppendText(_AnalyzedFile);
            filePathLinkEnd = rtbAnalysisReport.TextLength;

            // Selecting the range just appended restricts the underline and colour to that text.
            rtbAnalysisReport.Select(filePathLinkStart, filePathLinkEnd - filePathLinkStart);
            rtbAnalysisReport.SelectionFont = new Font(rtbAnalysisReport.Font, FontStyle.Underline);
            rtbAnalysisReport.SelectionColor = Colors.LabelColor;

            // Collapses the selection to an empty caret at the end, so the next AppendText starts
            // after the link text.
            rtbAnalysisReport.Select(rtbAnalysisReport.TextLength, 0);
            rtbAnalysisReport.AppendText(Environment.NewLine);

            _SiriusFilePath = _ProcessPath;
            // Builds the lookup address by placing the hash between a fixed prefix and a trailing
            // slash.
            hashLookupUrl = "https://hashlookup.example/file/" + _HashValue + "/";

            rtbAnalysisReport.AppendText("sha256: ");
            hashLinkStart = rtbAnalysisReport.TextLength;

            rtbAnalysisReport.AppendText(_HashValue);
            hashLinkEnd = rtbAnalysisReport.TextLength;

            rtbAnalysisReport.Select(hashLinkStart, hashLinkEnd - hashLinkStart);
            rtbAnalysisReport.SelectionFont = new Font(rtbAnalysisReport.Font, FontStyle.Underline);
            rtbAnalysisReport.SelectionColor = Colors.LabelColor;

            rtbAnalysisReport.Select(rtbAnalysisReport.TextLength, 0);
            rtbAnalysisReport.AppendText(Environment.NewLine);
        }

        /// <summary>
        /// Maps the click point to a character index and opens the folder or the lookup page when
        /// the index is inside a recorded range. A failure to open is shown in a message box.
        /// Clicks past the text map to the nearest character, so a click to the right of a link can
        /// still hit it.
        /// </summary>
        private void HandleClickEvent(object sender, MouseEventArgs e)
        {
            int clickIndex = rtbAnalysisReport.GetCharIndexFromPosition(e.Location);

            try
            {
                // Range ends are exclusive, matching the TextLength recorded after each append.
                if (clickIndex >= filePathLinkStart && clickIndex < filePathLinkEnd)
                {
                    Utilities.OpenContainingFolder(_SiriusFilePath);
                }
                else if (clickIndex >= hashLinkStart && clickIndex < hashLinkEnd)
                {
                    Process.Start(hashLookupUrl);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(CurrentData.RM.GetString("Unable") + " " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the publisher value as fields separated by '|'. Field 1 is the publisher, field 3
        /// the status and field 5 the trusted flag. Fewer than four fields counts as unavailable.
        /// </summary>
        private void ReportAppPublisher(string _ProcessPath, string _Publisher)
        {
            string[] Publisher;

            if (string.IsNullOrEmpty(_Publisher))
            {
                if (CurrentData.IsSignableFileType(_ProcessPath))
                    rtbAnalysisReport.AppendText("No publisher information.");
                else
                    rtbAnalysisReport.AppendText("Publisher is N/A");
            }
            else if (_Publisher.Equals("Unknown"))
            {
                rtbAnalysisReport.AppendText("No publisher information.");
            }
            else
            {
                // Example: "x|Pub|y|Valid|z|True" gives "Publisher:Pub, Status:Valid,
                // Trusted:True, ". An empty field 3 or field 5 is shown as False.
                Publisher = _Publisher.Split('|');
                if (Publisher.Length > 3)
                {
                    rtbAnalysisReport.AppendText("Publisher:" + Publisher[1] + ", ");
                    rtbAnalysisReport.AppendText("Status:" + (Publisher[3].Equals(string.Empty) ? "False" : Publisher[3]) + ", ");
                    if (Publisher.Length > 5)
                        rtbAnalysisReport.AppendText("Trusted:" + (string.IsNullOrEmpty(Publisher[5]) ? "False" : Publisher[5]) + ", ");
                }
                else
                {
                    rtbAnalysisReport.AppendText("Publisher information unavailable.");
                }
            }
        }
    
        /// <summary>
        /// Lays out the action labels. With PromptMode 0, only the Block label is shown, centred
        /// and relabelled Quarantine. For analysed, signature-only or blocked-type prompts, Allow,
        /// Block and an optional Quarantine are centred as a row. Any other prompt only hides
        /// lbMessage.
        /// </summary>
        private void UpdateTitleBars()
        {
            int totalWidth, Empty_space_for_center_button, X;
            Size p;

            if (CurrentData.PromptMode == 0)
            {
                lbMessage.Text = CurrentData.RM.GetString("Unknown");
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                lbBlock.Text = CurrentData.RM.GetString("Quarantine");
                lbBlock.Left = ClientSize.Width / 2 - lbBlock.Width / 2;
                // Blue when the stored score is positive; otherwise the label keeps the colour set
                // earlier.
                if (Info.newProcess.SiriusLLMResult > 0)
                {
                    lbBlock.ForeColor = Colors.BlueTextColor;
                }
                lbAllow.Visible = false;
                lbBlock.Visible = true;
                lbQuarantine.Visible = false;
                return;
            }

            // Applies when the prompt is for an analysed type, a signature-only type, or any
            // non-empty BlockedFileType.
            if ((Info.SiriusFileType) || (Info.AllowedBySignatureOnlyFileType) || (!string.IsNullOrEmpty(Info.BlockedFileType)))
            {
                // Command lines never offer Quarantine.
                if (Info.newProcess.FileType == 2)
                    lbQuarantine.Visible = false;

                Empty_space_for_center_button = 15;

                if (lbQuarantine.Visible)
                {
                    totalWidth = lbAllow.Width + Empty_space_for_center_button + lbBlock.Width + Empty_space_for_center_button + lbQuarantine.Width;
                }
                else
                {
                    totalWidth = lbAllow.Width + Empty_space_for_center_button + lbBlock.Width;
                }

                p = ClientSize;

                // With Allow 60, Block 58 and Quarantine 108 pixels wide, the row is 256 wide, X =
                // (900 - 256) / 2 = 322, Block goes to 397 and Quarantine to 470.
                X = (int)Math.Round((p.Width - totalWidth) / 2.0);
                lbAllow.Left = X;
                lbBlock.Left = lbAllow.Left + lbAllow.Width + Empty_space_for_center_button;
                // Centres the recommendation text under the Block label.
                lbRecommended.Left = lbBlock.Left + ((lbBlock.Width - lbRecommended.Width) / 2);
                if (lbQuarantine.Visible)
                {
                    lbQuarantine.Left = lbBlock.Left + lbBlock.Width + Empty_space_for_center_button;
                }
                lbVerdict.Visible = true;
                lbAllow.Visible = true;
                lbBlock.Visible = true;

                return;
            }

            lbMessage.Visible = false;
        }

        /// <summary>
        /// Uses the working area of the screen that contains point (0,0), centred horizontally and
        /// flush with its bottom. A 1920 by 1040 working area and a 900 by 105 form give the
        /// location (510, 935).
        /// </summary>
        private void DisplayOnBottomCenter()
        {
            Rectangle screen_size;
            int x, y;

            // Get the rectangle for the working area.
            screen_size = Screen.GetWorkingArea(new Point(0, 0));

            // Select the window's horizontal position.
            x = (screen_size.Width / 2 - this.Width / 2);

            // Find the window's vertical position.
            y = screen_size.Height - this.Height;

            // Position the window.
            this.Location = new Point(x, y);
        }

        /// <summary>
        /// Forwards the one-second tick to MiniPromptTick.
        /// </summary>
        private void TimerMiniPrompt_Tick(object sender, EventArgs e)
        {
            MiniPromptTick(sender);
        }

        /// <summary>
        /// At opacity 0 it stops itself, records the AutoBlocked action and returns Cancel.
        /// Otherwise it lowers opacity by 0.02 per tick. MiniPrompt_MouseEnter stops this timer and
        /// restores full opacity, so hovering cancels a running fade.
        /// </summary>
        private void SimpleMiniPromCount_Tick(object sender, EventArgs e)
        {
            try
            {
                // Zero is reached because Form.Opacity clamps values below 0 to 0, after about 50
                // steps.
                if (Opacity == 0d)
                {
                    tmFadeOut.Stop();
                    Info.newProcess.Action = CurrentData.RM.GetString("AutoBlocked");
                    DialogResult = DialogResult.Cancel;
                }
                else if (Opacity <= CurrentMiniPromptOpacity)
                {
                    // At 0.02 per tick and the timer's default 100 ms interval, a full fade takes
                    // about five seconds. That matches the five countdown steps left when the fade
                    // starts.
                    Opacity -= 0.02;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Called through BeginInvoke or directly from MiniPromptTick; starts the timer that drives
        /// SimpleMiniPromCount_Tick.
        /// </summary>
        private void StartFadeOut()
        {
            tmFadeOut.Start();
        }

        /// <summary>
        /// Runs on each tick and on mouse entry. It keeps the prompt on top unless another app is
        /// full screen, then shows either the paused text or the remaining count, and it makes the
        /// label visible on every call.
        /// </summary>
        private void UpdateAutoCloseLabel()
        {
            // Re-asserts TopMost and brings the form to the front on each call, but not while
            // another application is full screen.
            if (!FullScreenDetector.IsAnotherAppFullScreen())
            {
                if (!TopMost)
                    TopMost = true;
                this.BringToFront();
            }

            if (MouseInside)
            {
                lbAutoCloseMiniPrompt.ForeColor = Colors.GreyTextColor;
                lbAutoCloseMiniPrompt.Text = CurrentData.RM.GetString("AutoClosePaused");
            }
            else
            {
                lbAutoCloseMiniPrompt.ForeColor = Color.White;
                lbAutoCloseMiniPrompt.Text = CurrentData.RM.GetString("Seconds") + Environment.NewLine + CloseMiniPromptCountDown.ToString();
            }
            lbAutoCloseMiniPrompt.Visible = true;
        }

        /// <summary>
        /// The label is shown again on the next tick. The fade is skipped only if the label is
        /// still hidden on the tick where the count is 5.
        /// </summary>
        private void lbAutoCloseMiniPrompt_Click(object sender, EventArgs e)
        {
            lbAutoCloseMiniPrompt.Visible = false;
        }

        private void btnMaximize_Click(object sender, EventArgs e)
        {
            ToggleMoreInfo();
        }

        /// <summary>
        /// Records Sandboxed as the action, runs the item in Windows Sandbox and closes with
        /// Cancel.
        /// </summary>
        private void pbSandbox_Click(object sender, EventArgs e)
        {
            Info.newProcess.Action = CurrentData.RM.GetString("Sandboxed");
            WindowsSandbox.RunInWindowsSandbox(Info, string.Empty);
            DialogResult = DialogResult.Cancel;
        }

        private void pbWebsite_Click(object sender, EventArgs e)
        {
            ToggleDetails();
        }

        private void pbLogo_Click(object sender, EventArgs e)
        {
            ToggleDetails();
        }

        /// <summary>
        /// While collapsed, expands with the details panel hidden so the report shows. While
        /// expanded, switches between the details panel and the report behind it.
        /// </summary>
        private void ToggleDetails()
        {
            if (!isExpanded)
            {
                pnlDetails.Visible = false;
                ToggleMoreInfo();
            }
            else if (pnlDetails.Visible)
            {
                pnlDetails.Visible = false;
            }
            else
            {
                pnlDetails.Visible = true;
            }
        }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it; Close, Block, Sandbox
        /// and Quarantine all return Cancel and differ only in the recorded Action.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Info.newProcess.Action = CurrentData.RM.GetString("Closed");
            DialogResult = DialogResult.Cancel;
        }

        private void lbMoreInfo_Click(object sender, EventArgs e)
        {
            ToggleMoreInfo();
        }

        /// <summary>
        /// Shows a warning before allowing, then whitelists by file type. Types 0 and 1 get a
        /// manually allowed ProcessItem, or the existing item for dropped files. Type 2 goes
        /// through UpdateCommandLine, and type 3 whitelists the parent process. An exception is
        /// logged and leaves DialogResult unset.
        /// </summary>
        private void lbAllow_Click(object sender, EventArgs e)
        {
            try
            {
                // Compares display texts: the lbAnalyzing texts set in Load and
                // ProcessAnalysisResult double as the risk state. A new top-most owner form puts
                // the Yes/No box above this top-most prompt, and No leaves everything unchanged.
                if (lbAnalyzing.Text == CurrentData.RM.GetString("Allow") || lbAnalyzing.Text == CurrentData.RM.GetString("NotAnalyzed"))
                {
                    if (MessageBox.Show(new Form() { TopMost = true }, CurrentData.RM.GetString("AllowConfirm") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("AllowConfirm2"), CurrentData.RM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        return;
                }

                // The prompt is hidden before the whitelist work runs. DialogResult is set last,
                // only after the updates succeed.
                this.Hide();
                this.Visible = false;
                Allows = true;
                UserManuallyAllowed = 1;
                Info.newProcess.Action = CurrentData.RM.GetString("Allowed");

                if (Info.newProcess.FileType == 0 || Info.newProcess.FileType == 1)
                {
                    if (!Info.dropped)
                    {
                        // In the argument positions where QuarantineItem passes
                        // UserManuallyAllowed and UserFalsePositive, this call passes 1 and 0.
                        CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData.CurrentUser, Info.newProcess.Action, Info.newProcess.FileType, Info.newProcess.ProcessID, Info.newProcess.ProcessName, Info.newProcess.ProcessPath, Info.newProcess.ProcessHash, Info.newProcess.ProcessPublisher, (string)Info.newProcess.CommandLine, Info.newProcess.FileSize, Info.newProcess.ParentProcessID, Info.newProcess.ParentProcessName, Info.newProcess.ParentProcessPath, 1, 0, Info.newProcess.ScanResult, Info.newProcess.VoodooAiComposite, Info.newProcess.WhitelistCloudResult, Info.newProcess.SiriusLLMResult, Info.newProcess.FirewallStatus, Info.newProcess.ApplicationName, Info.newProcess.WebApp, Info.newProcess.UserWebApp, Info.newProcess.VulnerableApp, Info.newProcess.UserVulnerableApp));
                    }
                    else
                    {
                        // Dropped files already have a complete item, which is added unchanged.
                        CurrentData.AddItemToWhiteList(Info.newProcess);
                    }
                }
                else if (Info.newProcess.FileType == 2)
                {
                    CurrentData.UpdateCommandLine((string)Info.newProcess.CommandLine, "Allowed", Info.newProcess.ProcessPath, Info.newProcess.ParentProcessPath, Info.newProcess.SiriusLLMResult);
                }
                else if (Info.newProcess.FileType == 3)
                {
                    // Type 3 whitelists the parent process. Hash, signature and size are computed
                    // from ParentProcessPath, the type is given as 0, and the remaining fields get
                    // fixed values such as -1 and null.
                    CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData.CurrentUser, Info.newProcess.Action, 0, Info.newProcess.ParentProcessID, Info.newProcess.ParentProcessName, Info.newProcess.ParentProcessPath, CSM.Get().GetGUIProcessHash(Info.newProcess.ParentProcessPath), Utilities.GetDigitalSignature(Info.newProcess.ParentProcessPath, true), null, Utilities.GetFileSize(Info.newProcess.ParentProcessPath), 0u, null, null, 1, 0, -1, -1d, -1, 0, 0, null, -1, -1, -1, -1));
                }

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The failure is written to the event log with its stack trace. The prompt is
                // already hidden, and no DialogResult is set.
                CSM.Get().WriteEventLogEntry("CalvaVo", "SimpleMiniPrompt - Allow" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 1, 100);
            }
        }

        private void lbBlock_Click(object sender, EventArgs e)
        {
            Info.newProcess.Action = CurrentData.RM.GetString("Blocked");
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The Action must be set before QuarantineItem, because that method copies it into the
        /// quarantine log.
        /// </summary>
        private void lbQuarantine_Click(object sender, EventArgs e)
        {
            Info.newProcess.Action = CurrentData.RM.GetString("Quarantined");
            QuarantineItem();
        }

        /// <summary>
        /// Logs the item to quarantine storage first, then moves the file on a separate thread and
        /// returns Cancel without waiting. Any exception here is ignored, and the prompt stays
        /// open.
        /// </summary>
        private void QuarantineItem()
        {
            try
            {
                Allows = false;
                CurrentData._quarantineStorage.AddQuarantineLog(new ProcessItem(DateTime.Now, CurrentData.CurrentUser, Info.newProcess.Action, Info.newProcess.FileType, Info.newProcess.ProcessID, Info.newProcess.ProcessName, Info.newProcess.ProcessPath, Info.newProcess.ProcessHash, Info.newProcess.ProcessPublisher, (string)Info.newProcess.CommandLine, Info.newProcess.FileSize, Info.newProcess.ParentProcessID, Info.newProcess.ParentProcessName, Info.newProcess.ParentProcessPath, Info.newProcess.UserManuallyAllowed, Info.newProcess.UserFalsePositive, Info.newProcess.ScanResult, Info.newProcess.VoodooAiComposite, Info.newProcess.WhitelistCloudResult, Info.newProcess.SiriusLLMResult, Info.newProcess.FirewallStatus, Info.newProcess.ApplicationName, Info.newProcess.WebApp, Info.newProcess.UserWebApp, Info.newProcess.VulnerableApp, Info.newProcess.UserVulnerableApp));
                // The move runs on its own thread so the prompt can close at once. The move reads
                // Info.newProcess, which stays reachable through this form.
                System.Threading.Thread quarantineThread = new System.Threading.Thread(new System.Threading.ThreadStart(QuarantineProcess));
                quarantineThread.Start();
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception)
            {
            }
        }

        private void QuarantineProcess()
        {
            QuarantineFile(Info.newProcess);
        }

        /// <summary>
        /// Creates the quarantine folder if needed and passes the file to CSM's QuarantineFile
        /// along with a free target name.
        /// </summary>
        private void QuarantineFile(ProcessItem item)
        {
            try
            {
                if (!Directory.Exists(CurrentData.QuarantinePath))
                    Directory.CreateDirectory(CurrentData.QuarantinePath);

                // A file that no longer exists is left alone, and its log entry stays.
                if (File.Exists(item.ProcessPath))
                    CSM.Get().QuarantineFile(item.ProcessPath, GetUniqueQuarantinePath(item.ProcessName));
            }
            catch (Exception)
            {
                // On failure, removes the log entry that QuarantineItem added, so a failed move
                // does not stay listed.
                CurrentData._quarantineStorage.RemoveItem(item);
            }
        }

        /// <summary>
        /// Tries name.quarantine, then name1.quarantine, name2.quarantine and so on until no such
        /// file exists. If the existence check throws, the last candidate is returned.
        /// </summary>
        private string GetUniqueQuarantinePath(string fileName)
        {
            string result;
            string quarantinePath = Path.Combine(CurrentData.QuarantinePath, fileName + ".quarantine");
            try
            {
                int counter = 0;
                // Example: with a.exe.quarantine and a.exe1.quarantine present, the loop stops at
                // a.exe2.quarantine.
                while (File.Exists(quarantinePath))
                {
                    counter++;
                    string newName = fileName + counter.ToString() + ".quarantine";
                    quarantinePath = Path.Combine(CurrentData.QuarantinePath, newName);
                }
                result = quarantinePath;
            }
            catch (Exception)
            {
                result = quarantinePath;
            }
            return result;
        }

        /// <summary>
        /// Width - 1 and Height - 1 keep the right and bottom edges of the 1-pixel frame inside the
        /// client area. The colour follows the dark-mode setting.
        /// </summary>
        private void MiniPromptForm_Paint(object sender, PaintEventArgs e)
        {
            // The borderless prompt draws its own frame.
            using (Pen pen = new Pen(CurrentData.DarkMode ? Colors.BlueTextColor : Colors.GreyTextColor, 1f))
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        /// <summary>
        /// Entering the form cancels a running fade: it restores full opacity, stops the fade
        /// timer, resets the count to 20 and shows the paused text at once.
        /// </summary>
        private void MiniPrompt_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            Opacity = CurrentMiniPromptOpacity;
            tmFadeOut.Stop();
            CloseMiniPromptCountDown = AnalysisMiniPromptTimerCount;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateAutoCloseCallback(UpdateAutoCloseLabel));
            }
            else
            {
                UpdateAutoCloseLabel();
            }
        }

        /// <summary>
        /// Converts the cursor to client coordinates and clears MouseInside only when the cursor is
        /// outside the form. The same test is repeated in each child's MouseLeave handler below.
        /// </summary>
        private void SimpleMiniPrompt_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
            {
                // Cursor is outside
                MouseInside = false;
                return;
            }
            else
            {
                // Cursor is inside
                return;
            }
        }

        /// <summary>
        /// Entering a panel also resets the count. The smaller child handlers only set the flag and
        /// leave the reset to the next tick, where MiniPromptTick resets the count while
        /// MouseInside is true.
        /// </summary>
        private void pnlDetails_MouseEnter(object sender, EventArgs e)
        {
            CloseMiniPromptCountDown = AnalysisMiniPromptTimerCount;
            MouseInside = true;
        }

        private void pnlDetails_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void pnlAnalysisReport_MouseEnter(object sender, EventArgs e)
        {
            CloseMiniPromptCountDown = AnalysisMiniPromptTimerCount;
            MouseInside = true;
        }

        private void pnlAnalysisReport_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        /// <summary>
        /// The hover image depends on isExpanded: the restore icon while expanded, the maximize
        /// icon while collapsed.
        /// </summary>
        private void btnMaximize_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            if (isExpanded)
                btnMaximize.Image = Properties.Resources.restoregrey;
            else
                btnMaximize.Image = Properties.Resources.maximizegrey;
        }

        private void btnMaximize_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            if (isExpanded)
                btnMaximize.Image = Properties.Resources.restorelight;
            else
                btnMaximize.Image = Properties.Resources.maximizelight;
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            btnClose.Image = Properties.Resources.closegrey;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            btnClose.Image = Properties.Resources.closelight;
        }

        private void pbSandbox_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            pbSandbox.Image = Properties.Resources.sandboxgrey;
        }

        private void pbSandbox_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            pbSandbox.Image = Properties.Resources.sandbox;
        }

        private void pbWebsite_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            pbWebsite.Image = Properties.Resources.logo16grey;
        }

        private void pbWebsite_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            pbWebsite.Image = Properties.Resources.logo16;
        }

        private void lbMessage_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbMessage_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void pbAppIcon_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void pbAppIcon_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        /// <summary>
        /// Underlines the name on hover; clicking it opens the folder that contains the process
        /// file.
        /// </summary>
        private void lbBlockedItem_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            lbBlockedItem.Font = new Font(lbBlockedItem.Font, FontStyle.Underline);
        }

        private void lbBlockedItem_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbBlockedItem.Font = new Font(lbBlockedItem.Font, FontStyle.Regular);
        }

        private void lbBlockedItem_Click(object sender, EventArgs e)
        {
            Utilities.OpenContainingFolder(Info.newProcess.ProcessPath);
        }

        private void lbMoreInfo_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            lbMoreInfo.Font = new Font(lbMoreInfo.Font, FontStyle.Underline);
        }

        private void lbMoreInfo_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbMoreInfo.Font = new Font(lbMoreInfo.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Switches between heights 105 and 370 and moves the window back to the bottom centre for
        /// the new height. Any exception is written to the console, and the state is left
        /// unchanged.
        /// </summary>
        private void ToggleMoreInfo()
        {
            try
            {
                if (!isExpanded)
                {
                    // Expanding hides the details panel for analysed paths so the report panel
                    // shows; for other paths the details panel keeps its visibility.
                    if (CurrentData.IsSiriusFileType(Info.newProcess.ProcessPath))
                        pnlDetails.Visible = false;
                    lbMoreInfo.Text = CurrentData.RM.GetString("Less");
                    this.Height = 370;
                    btnMaximize.Image = Properties.Resources.restorelight;
                }
                else
                {
                    lbMoreInfo.Text = CurrentData.RM.GetString("More");
                    this.Height = 105;
                    // Collapsing clears MouseInside, so the countdown resumes on the next tick.
                    MouseInside = false;
                    btnMaximize.Image = Properties.Resources.maximizelight;
                }
                isExpanded = !isExpanded;
                DisplayOnBottomCenter();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
            }
        }

        private void lbAllow_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            lbAllow.Font = new Font(lbAllow.Font, FontStyle.Underline);
        }

        private void lbAllow_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbAllow.Font = new Font(lbAllow.Font, FontStyle.Regular);
        }

        private void lbBlock_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            lbBlock.Font = new Font(lbBlock.Font, FontStyle.Underline);
        }

        private void lbBlock_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbBlock.Font = new Font(lbBlock.Font, FontStyle.Regular);
        }

        private void lbQuarantine_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            lbQuarantine.Font = new Font(lbQuarantine.Font, FontStyle.Underline);
        }

        private void lbQuarantine_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbQuarantine.Font = new Font(lbQuarantine.Font, FontStyle.Regular);
        }

        private void lbAutoCloseMiniPrompt_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbAutoCloseMiniPrompt_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbProcessPath_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbProcessPath_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbProcessPathInfo_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            lbProcessPathInfo.Font = new Font(lbProcessPathInfo.Font, FontStyle.Underline);
        }

        private void lbProcessPathInfo_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbProcessPathInfo.Font = new Font(lbProcessPathInfo.Font, FontStyle.Regular);
        }

        private void lbProcessPathInfo_Click(object sender, EventArgs e)
        {
            Utilities.OpenContainingFolder(Info.newProcess.ProcessPath);
        }

        private void lbProcessHash_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbProcessHash_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        /// <summary>
        /// The hash is underlined only when online.
        /// </summary>
        private void lbProcessHashInfo_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            if (Info.InternetIsActive)
                lbProcessHashInfo.Font = new Font(lbProcessHashInfo.Font, FontStyle.Underline);
        }

        private void lbProcessHashInfo_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbProcessHashInfo.Font = new Font(lbProcessHashInfo.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Opens the same lookup address that ReportAppSiriusAnalysis builds for the report.
        /// </summary>
        private void lbProcessHashInfo_Click(object sender, EventArgs e)
        {
            Process.Start("https://hashlookup.example/file/" + Info.newProcess.ProcessHash + "/");
        }

        private void lbCommandLine_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbCommandLine_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbFileSize_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbFileSize_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbParentProcess_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbParentProcess_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbParentProcessPath_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbParentProcessPath_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbParentProcessPathInfo_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
            lbParentProcessPathInfo.Font = new Font(lbParentProcessPathInfo.Font, FontStyle.Underline);
        }

        private void lbParentProcessPathInfo_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
            lbParentProcessPathInfo.Font = new Font(lbParentProcessPathInfo.Font, FontStyle.Regular);
        }

        private void lbParentProcessPathInfo_Click(object sender, EventArgs e)
        {
            Utilities.OpenContainingFolder(Info.newProcess.ParentProcessPath);
        }

        private void lbPublisher_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbPublisher_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbDigitalSignatureVerified_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbDigitalSignatureVerified_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        private void lbRuleID_MouseEnter(object sender, EventArgs e)
        {
            MouseInside = true;
        }

        private void lbRuleID_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                MouseInside = false;
        }

        /// <summary>
        /// Unlike most hover handlers, the copy and thumbs buttons only swap icons and do not set
        /// MouseInside; their parent panel's handlers do that.
        /// </summary>
        private void btnCopy_MouseEnter(object sender, EventArgs e)
        {
            btnCopy.Image = Properties.Resources.copygrey;
        }

        private void btnCopy_MouseLeave(object sender, EventArgs e)
        {
            if (CurrentData.DarkMode)
                btnCopy.Image = Properties.Resources.copylight;
            else
                btnCopy.Image = Properties.Resources.copydark;
        }

        /// <summary>
        /// Resets the icon to the mode's normal image and copies the report's plain text to the
        /// clipboard.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (CurrentData.DarkMode)
                btnCopy.Image = Properties.Resources.copylight;
            else
                btnCopy.Image = Properties.Resources.copydark;

            // An empty report leaves the clipboard untouched; otherwise it is cleared before the
            // text is set.
            if (!string.IsNullOrEmpty(rtbAnalysisReport.Text))
            {
                Clipboard.Clear();
                Clipboard.SetData(DataFormats.Text, rtbAnalysisReport.Text);
            }
        }

        private void btnThumbsUp_MouseEnter(object sender, EventArgs e)
        {
            btnThumbsUp.Image = Properties.Resources.thumbsupgrey;
        }

        /// <summary>
        /// After a vote, the grey icons stay, so leaving the button does not restore them.
        /// </summary>
        private void btnThumbsUp_MouseLeave(object sender, EventArgs e)
        {
            if (reported)
                return;

            if (CurrentData.DarkMode)
                btnThumbsUp.Image = Properties.Resources.thumbsuplight;
            else
                btnThumbsUp.Image = Properties.Resources.thumbsupdark;
        }

        /// <summary>
        /// Sends one positive vote for this hash and size to the analysis table; later clicks on
        /// either thumb are ignored.
        /// </summary>
        private void btnThumbsUp_Click(object sender, EventArgs e)
        {
            if (reported)
                return;

            reported = true;
            btnThumbsUp.Image = Properties.Resources.thumbsupgrey;
            btnThumbsDown.Image = Properties.Resources.thumbsdowngrey;
            SQL.UpdateThumbs(CurrentData.SiriusAnalysisTableName, Info.newProcess.ProcessHash, Info.newProcess.FileSize, true);
        }

        private void btnThumbsDown_MouseEnter(object sender, EventArgs e)
        {
            btnThumbsDown.Image = Properties.Resources.thumbsdowngrey;
        }

        private void btnThumbsDown_MouseLeave(object sender, EventArgs e)
        {
            if (reported)
                return;

            if (CurrentData.DarkMode)
                btnThumbsDown.Image = Properties.Resources.thumbsdownlight;
            else
                btnThumbsDown.Image = Properties.Resources.thumbsdowndark;
        }

        /// <summary>
        /// Sends one negative vote for this hash and size; it shares the reported flag with the
        /// thumbs-up button.
        /// </summary>
        private void btnThumbsDown_Click(object sender, EventArgs e)
        {
            if (reported)
                return;

            reported = true;
            btnThumbsUp.Image = Properties.Resources.thumbsupgrey;
            btnThumbsDown.Image = Properties.Resources.thumbsdowngrey;
            SQL.UpdateThumbs(CurrentData.SiriusAnalysisTableName, Info.newProcess.ProcessHash, Info.newProcess.FileSize, false);
        }

        /// <summary>
        /// Sets the culture and loads the texts of the static labels. Any exception is ignored, and
        /// the designer texts remain.
        /// </summary>
        private void TranslateUI()
        {
            try
            {
                CurrentData.SetCulture();

                // Without a resource manager nothing is translated, and the designer's texts stay.
                if (CurrentData.RM != null)
                {
                    this.Text = CurrentData.RM.GetString("Prompt");
                    lbMessage.Text = CurrentData.RM.GetString("AllowedPrompt");
                    lbMoreInfo.Text = CurrentData.RM.GetString("More");
                    lbAllow.Text = CurrentData.RM.GetString("Allow");
                    lbBlock.Text = CurrentData.RM.GetString("Block");
                    lbQuarantine.Text = CurrentData.RM.GetString("Quarantine");
                    lbProcessPath.Text = CurrentData.RM.GetString("FilePath");
                    lbProcessHash.Text = CurrentData.RM.GetString("Hash");
                    lbCommandLine.Text = CurrentData.RM.GetString("CommandLine");
                    lbFileSize.Text = CurrentData.RM.GetString("FileSize");
                    lbParentProcess.Text = CurrentData.RM.GetString("Parent");
                    lbParentProcessPath.Text = CurrentData.RM.GetString("ParentPath");
                    lbPublisher.Text = CurrentData.RM.GetString("Publisher");
                    lbDigitalSignatureVerified.Text = CurrentData.RM.GetString("DigitalSignatureVerified");

                    // Shows 20, because field initialisers run before the constructor body that
                    // calls this method.
                    lbAutoCloseMiniPrompt.Text = CurrentData.RM.GetString("Seconds") + Environment.NewLine + CloseMiniPromptCountDown.ToString();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disposing the container releases both timers and the tooltips created in Load.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required description of InitializeComponent;
        /// do not move, metamorphose or amend the following function.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleMiniPrompt));
            this.lbAutoCloseMiniPrompt = new System.Windows.Forms.Label();
            this.lbMessage = new System.Windows.Forms.Label();
            this.tmFadeOut = new System.Windows.Forms.Timer(this.components);
            this.lbAllow = new System.Windows.Forms.Label();
            this.lbMoreInfo = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.pbAppIcon = new System.Windows.Forms.PictureBox();
            this.lbBlockedItem = new System.Windows.Forms.Label();
            this.lbProcessPath = new System.Windows.Forms.Label();
            this.lbProcessHash = new System.Windows.Forms.Label();
            this.lbFileSize = new System.Windows.Forms.Label();
            this.lbPublisher = new System.Windows.Forms.Label();
            this.lbDigitalSignatureVerified = new System.Windows.Forms.Label();
            this.lbParentProcess = new System.Windows.Forms.Label();
            this.lbParentProcessPath = new System.Windows.Forms.Label();
            this.lbCommandLine = new System.Windows.Forms.Label();
            this.lbProcessHashInfo = new System.Windows.Forms.Label();
            this.pnlDetails = new System.Windows.Forms.Panel();
            this.lbDigitalSignatureVerifiedInfo = new System.Windows.Forms.Label();
            this.lbPublisherInfo = new System.Windows.Forms.Label();
            this.lbAnalyzing = new System.Windows.Forms.Label();
            this.lbParentProcessPathInfo = new System.Windows.Forms.Label();
            this.lbProcessPathInfo = new System.Windows.Forms.Label();
            this.lbRuleID = new System.Windows.Forms.Label();
            this.lbMalwareType = new System.Windows.Forms.Label();
            this.lbQuarantine = new System.Windows.Forms.Label();
            this.pbSandbox = new System.Windows.Forms.PictureBox();
            this.TimerMiniPrompt = new System.Windows.Forms.Timer(this.components);
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.btnMaximize = new System.Windows.Forms.Button();
            this.pbWebsite = new System.Windows.Forms.PictureBox();
            this.rtbAnalysisReport = new System.Windows.Forms.RichTextBox();
            this.pnlAnalysisReport = new System.Windows.Forms.Panel();
            this.btnThumbsDown = new System.Windows.Forms.Button();
            this.btnThumbsUp = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.lbBlock = new System.Windows.Forms.Label();
            this.lbVerdict = new System.Windows.Forms.Label();
            this.lbMalwareName = new System.Windows.Forms.Label();
            this.lbRecommended = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbAppIcon)).BeginInit();
            this.pnlDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSandbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWebsite)).BeginInit();
            this.pnlAnalysisReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbAutoCloseMiniPrompt
            // 
            this.lbAutoCloseMiniPrompt.AutoSize = true;
            this.lbAutoCloseMiniPrompt.BackColor = System.Drawing.Color.Transparent;
            this.lbAutoCloseMiniPrompt.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbAutoCloseMiniPrompt.ForeColor = System.Drawing.Color.White;
            this.lbAutoCloseMiniPrompt.Location = new System.Drawing.Point(5, 80);
            this.lbAutoCloseMiniPrompt.Name = "lbAutoCloseMiniPrompt";
            this.lbAutoCloseMiniPrompt.Size = new System.Drawing.Size(88, 17);
            this.lbAutoCloseMiniPrompt.TabIndex = 50;
            this.lbAutoCloseMiniPrompt.Text = "Auto-Close in\r\n20 seconds";
            this.lbAutoCloseMiniPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbAutoCloseMiniPrompt.Visible = false;
            this.lbAutoCloseMiniPrompt.Click += new System.EventHandler(this.lbAutoCloseMiniPrompt_Click);
            this.lbAutoCloseMiniPrompt.MouseEnter += new System.EventHandler(this.lbAutoCloseMiniPrompt_MouseEnter);
            this.lbAutoCloseMiniPrompt.MouseLeave += new System.EventHandler(this.lbAutoCloseMiniPrompt_MouseLeave);
            // 
            // lbMessage
            // 
            this.lbMessage.AutoEllipsis = true;
            this.lbMessage.AutoSize = true;
            this.lbMessage.BackColor = System.Drawing.Color.Transparent;
            this.lbMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.lbMessage.ForeColor = System.Drawing.Color.White;
            this.lbMessage.Location = new System.Drawing.Point(366, 10);
            this.lbMessage.Margin = new System.Windows.Forms.Padding(0);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(169, 20);
            this.lbMessage.TabIndex = 49;
            this.lbMessage.Text = "Unanalyzed File Blocked";
            this.lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMessage.MouseEnter += new System.EventHandler(this.lbMessage_MouseEnter);
            this.lbMessage.MouseLeave += new System.EventHandler(this.lbMessage_MouseLeave);
            // 
            // tmFadeOut
            // 
            this.tmFadeOut.Tick += new System.EventHandler(this.SimpleMiniPromCount_Tick);
            // 
            // lbAllow
            // 
            this.lbAllow.AutoSize = true;
            this.lbAllow.BackColor = System.Drawing.Color.Transparent;
            this.lbAllow.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.lbAllow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
            this.lbAllow.Location = new System.Drawing.Point(348, 64);
            this.lbAllow.Margin = new System.Windows.Forms.Padding(0);
            this.lbAllow.Name = "lbAllow";
            this.lbAllow.Size = new System.Drawing.Size(60, 25);
            this.lbAllow.TabIndex = 51;
            this.lbAllow.Text = "Allow";
            this.lbAllow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbAllow.Visible = false;
            this.lbAllow.Click += new System.EventHandler(this.lbAllow_Click);
            this.lbAllow.MouseEnter += new System.EventHandler(this.lbAllow_MouseEnter);
            this.lbAllow.MouseLeave += new System.EventHandler(this.lbAllow_MouseLeave);
            // 
            // lbMoreInfo
            // 
            this.lbMoreInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbMoreInfo.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbMoreInfo.ForeColor = System.Drawing.Color.White;
            this.lbMoreInfo.Location = new System.Drawing.Point(746, 80);
            this.lbMoreInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lbMoreInfo.Name = "lbMoreInfo";
            this.lbMoreInfo.Size = new System.Drawing.Size(150, 17);
            this.lbMoreInfo.TabIndex = 52;
            this.lbMoreInfo.Text = "View more info";
            this.lbMoreInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbMoreInfo.Click += new System.EventHandler(this.lbMoreInfo_Click);
            this.lbMoreInfo.MouseEnter += new System.EventHandler(this.lbMoreInfo_MouseEnter);
            this.lbMoreInfo.MouseLeave += new System.EventHandler(this.lbMoreInfo_MouseLeave);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Image = global::CalvaVo.Properties.Resources.closelight;
            this.btnClose.Location = new System.Drawing.Point(876, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(16, 16);
            this.btnClose.TabIndex = 53;
            this.btnClose.TabStop = false;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseEnter += new System.EventHandler(this.btnClose_MouseEnter);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            // 
            // pbAppIcon
            // 
            this.pbAppIcon.Location = new System.Drawing.Point(395, 40);
            this.pbAppIcon.Name = "pbAppIcon";
            this.pbAppIcon.Size = new System.Drawing.Size(16, 16);
            this.pbAppIcon.TabIndex = 54;
            this.pbAppIcon.TabStop = false;
            this.pbAppIcon.MouseEnter += new System.EventHandler(this.pbAppIcon_MouseEnter);
            this.pbAppIcon.MouseLeave += new System.EventHandler(this.pbAppIcon_MouseLeave);
            // 
            // lbBlockedItem
            // 
            this.lbBlockedItem.AutoEllipsis = true;
            this.lbBlockedItem.AutoSize = true;
            this.lbBlockedItem.BackColor = System.Drawing.Color.Transparent;
            this.lbBlockedItem.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.lbBlockedItem.ForeColor = System.Drawing.Color.White;
            this.lbBlockedItem.Location = new System.Drawing.Point(414, 38);
            this.lbBlockedItem.Margin = new System.Windows.Forms.Padding(0);
            this.lbBlockedItem.MaximumSize = new System.Drawing.Size(571, 0);
            this.lbBlockedItem.Name = "lbBlockedItem";
            this.lbBlockedItem.Size = new System.Drawing.Size(96, 20);
            this.lbBlockedItem.TabIndex = 55;
            this.lbBlockedItem.Text = "blocked item";
            this.lbBlockedItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbBlockedItem.Click += new System.EventHandler(this.lbBlockedItem_Click);
            this.lbBlockedItem.MouseEnter += new System.EventHandler(this.lbBlockedItem_MouseEnter);
            this.lbBlockedItem.MouseLeave += new System.EventHandler(this.lbBlockedItem_MouseLeave);
            // 
            // lbProcessPath
            // 
            this.lbProcessPath.AutoEllipsis = true;
            this.lbProcessPath.AutoSize = true;
            this.lbProcessPath.BackColor = System.Drawing.Color.Transparent;
            this.lbProcessPath.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbProcessPath.ForeColor = System.Drawing.Color.White;
            this.lbProcessPath.Location = new System.Drawing.Point(10, 10);
            this.lbProcessPath.Margin = new System.Windows.Forms.Padding(0);
            this.lbProcessPath.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbProcessPath.Name = "lbProcessPath";
            this.lbProcessPath.Size = new System.Drawing.Size(86, 17);
            this.lbProcessPath.TabIndex = 56;
            this.lbProcessPath.Text = "Blocked File";
            this.lbProcessPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbProcessPath.MouseEnter += new System.EventHandler(this.lbProcessPath_MouseEnter);
            this.lbProcessPath.MouseLeave += new System.EventHandler(this.lbProcessPath_MouseLeave);
            // 
            // lbProcessHash
            // 
            this.lbProcessHash.AutoEllipsis = true;
            this.lbProcessHash.AutoSize = true;
            this.lbProcessHash.BackColor = System.Drawing.Color.Transparent;
            this.lbProcessHash.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbProcessHash.ForeColor = System.Drawing.Color.White;
            this.lbProcessHash.Location = new System.Drawing.Point(10, 35);
            this.lbProcessHash.Margin = new System.Windows.Forms.Padding(0);
            this.lbProcessHash.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbProcessHash.Name = "lbProcessHash";
            this.lbProcessHash.Size = new System.Drawing.Size(87, 17);
            this.lbProcessHash.TabIndex = 57;
            this.lbProcessHash.Text = "File Hash";
            this.lbProcessHash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbProcessHash.MouseEnter += new System.EventHandler(this.lbProcessHash_MouseEnter);
            this.lbProcessHash.MouseLeave += new System.EventHandler(this.lbProcessHash_MouseLeave);
            // 
            // lbFileSize
            // 
            this.lbFileSize.AutoEllipsis = true;
            this.lbFileSize.AutoSize = true;
            this.lbFileSize.BackColor = System.Drawing.Color.Transparent;
            this.lbFileSize.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbFileSize.ForeColor = System.Drawing.Color.White;
            this.lbFileSize.Location = new System.Drawing.Point(10, 85);
            this.lbFileSize.Margin = new System.Windows.Forms.Padding(0);
            this.lbFileSize.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbFileSize.Name = "lbFileSize";
            this.lbFileSize.Size = new System.Drawing.Size(56, 17);
            this.lbFileSize.TabIndex = 58;
            this.lbFileSize.Text = "File Size";
            this.lbFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbFileSize.MouseEnter += new System.EventHandler(this.lbFileSize_MouseEnter);
            this.lbFileSize.MouseLeave += new System.EventHandler(this.lbFileSize_MouseLeave);
            // 
            // lbPublisher
            // 
            this.lbPublisher.AutoEllipsis = true;
            this.lbPublisher.AutoSize = true;
            this.lbPublisher.BackColor = System.Drawing.Color.Transparent;
            this.lbPublisher.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbPublisher.ForeColor = System.Drawing.Color.White;
            this.lbPublisher.Location = new System.Drawing.Point(10, 160);
            this.lbPublisher.Margin = new System.Windows.Forms.Padding(0);
            this.lbPublisher.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbPublisher.Name = "lbPublisher";
            this.lbPublisher.Size = new System.Drawing.Size(64, 17);
            this.lbPublisher.TabIndex = 59;
            this.lbPublisher.Text = "Publisher";
            this.lbPublisher.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbPublisher.MouseEnter += new System.EventHandler(this.lbPublisher_MouseEnter);
            this.lbPublisher.MouseLeave += new System.EventHandler(this.lbPublisher_MouseLeave);
            // 
            // lbDigitalSignatureVerified
            // 
            this.lbDigitalSignatureVerified.AutoEllipsis = true;
            this.lbDigitalSignatureVerified.AutoSize = true;
            this.lbDigitalSignatureVerified.BackColor = System.Drawing.Color.Transparent;
            this.lbDigitalSignatureVerified.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lbDigitalSignatureVerified.ForeColor = System.Drawing.Color.White;
            this.lbDigitalSignatureVerified.Location = new System.Drawing.Point(10, 185);
            this.lbDigitalSignatureVerified.Margin = new System.Windows.Forms.Padding(0);
            this.lbDigitalSignatureVerified.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbDigitalSignatureVerified.Name = "lbDigitalSignatureVerified";
            this.lbDigitalSignatureVerified.Size = new System.Drawing.Size(153, 17);
            this.lbDigitalSignatureVerified.TabIndex = 60;
            this.lbDigitalSignatureVerified.Text = "Digital Signature Valid";
            this.lbDigitalSignatureVerified.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbDigitalSignatureVerified.MouseEnter += new System.EventHandler(this.lbDigitalSignatureVerified_MouseEnter);
            this.lbDigitalSignatureVerified.MouseLeave += new System.EventHandler(this.lbDigitalSignatureVerified_MouseLeave);
            // 
            // lbParentProcess
            // 
            this.lbParentProcess.AutoEllipsis = true;
            this.lbParentProcess.AutoSize = true;
            this.lbParentProcess.BackColor = System.Drawing.Color.Transparent;
            this.lbParentProcess.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbParentProcess.ForeColor = System.Drawing.Color.White;
            this.lbParentProcess.Location = new System.Drawing.Point(10, 110);
            this.lbParentProcess.Margin = new System.Windows.Forms.Padding(0);
            this.lbParentProcess.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbParentProcess.Name = "lbParentProcess";
            this.lbParentProcess.Size = new System.Drawing.Size(98, 17);
            this.lbParentProcess.TabIndex = 61;
            this.lbParentProcess.Text = "Parent Process";
            this.lbParentProcess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbParentProcess.MouseEnter += new System.EventHandler(this.lbParentProcess_MouseEnter);
            this.lbParentProcess.MouseLeave += new System.EventHandler(this.lbParentProcess_MouseLeave);
            // 
            // lbParentProcessPath
            // 
            this.lbParentProcessPath.AutoEllipsis = true;
            this.lbParentProcessPath.AutoSize = true;
            this.lbParentProcessPath.BackColor = System.Drawing.Color.Transparent;
            this.lbParentProcessPath.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbParentProcessPath.ForeColor = System.Drawing.Color.White;
            this.lbParentProcessPath.Location = new System.Drawing.Point(10, 135);
            this.lbParentProcessPath.Margin = new System.Windows.Forms.Padding(0);
            this.lbParentProcessPath.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbParentProcessPath.Name = "lbParentProcessPath";
            this.lbParentProcessPath.Size = new System.Drawing.Size(128, 17);
            this.lbParentProcessPath.TabIndex = 62;
            this.lbParentProcessPath.Text = "Parent Process Path";
            this.lbParentProcessPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbParentProcessPath.MouseEnter += new System.EventHandler(this.lbParentProcessPath_MouseEnter);
            this.lbParentProcessPath.MouseLeave += new System.EventHandler(this.lbParentProcessPath_MouseLeave);
            // 
            // lbCommandLine
            // 
            this.lbCommandLine.AutoEllipsis = true;
            this.lbCommandLine.AutoSize = true;
            this.lbCommandLine.BackColor = System.Drawing.Color.Transparent;
            this.lbCommandLine.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbCommandLine.ForeColor = System.Drawing.Color.White;
            this.lbCommandLine.Location = new System.Drawing.Point(10, 60);
            this.lbCommandLine.Margin = new System.Windows.Forms.Padding(0);
            this.lbCommandLine.MaximumSize = new System.Drawing.Size(880, 17);
            this.lbCommandLine.Name = "lbCommandLine";
            this.lbCommandLine.Size = new System.Drawing.Size(95, 17);
            this.lbCommandLine.TabIndex = 63;
            this.lbCommandLine.Text = "Command Line";
            this.lbCommandLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCommandLine.MouseEnter += new System.EventHandler(this.lbCommandLine_MouseEnter);
            this.lbCommandLine.MouseLeave += new System.EventHandler(this.lbCommandLine_MouseLeave);
            // 
            // lbProcessHashInfo
            // 
            this.lbProcessHashInfo.AutoEllipsis = true;
            this.lbProcessHashInfo.AutoSize = true;
            this.lbProcessHashInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbProcessHashInfo.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbProcessHashInfo.ForeColor = System.Drawing.Color.White;
            this.lbProcessHashInfo.Location = new System.Drawing.Point(97, 35);
            this.lbProcessHashInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lbProcessHashInfo.Name = "lbProcessHashInfo";
            this.lbProcessHashInfo.Size = new System.Drawing.Size(38, 17);
            this.lbProcessHashInfo.TabIndex = 64;
            this.lbProcessHashInfo.Text = "View";
            this.lbProcessHashInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbProcessHashInfo.Click += new System.EventHandler(this.lbProcessHashInfo_Click);
            this.lbProcessHashInfo.MouseEnter += new System.EventHandler(this.lbProcessHashInfo_MouseEnter);
            this.lbProcessHashInfo.MouseLeave += new System.EventHandler(this.lbProcessHashInfo_MouseLeave);
            // 
            // pnlDetails
            // 
            this.pnlDetails.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnlDetails.Controls.Add(this.lbDigitalSignatureVerifiedInfo);
            this.pnlDetails.Controls.Add(this.lbPublisherInfo);
            this.pnlDetails.Controls.Add(this.lbAnalyzing);
            this.pnlDetails.Controls.Add(this.lbParentProcessPathInfo);
            this.pnlDetails.Controls.Add(this.lbProcessPathInfo);
            this.pnlDetails.Controls.Add(this.lbDigitalSignatureVerified);
            this.pnlDetails.Controls.Add(this.lbPublisher);
            this.pnlDetails.Controls.Add(this.lbParentProcessPath);
            this.pnlDetails.Controls.Add(this.lbParentProcess);
            this.pnlDetails.Controls.Add(this.lbFileSize);
            this.pnlDetails.Controls.Add(this.lbCommandLine);
            this.pnlDetails.Controls.Add(this.lbProcessHashInfo);
            this.pnlDetails.Controls.Add(this.lbProcessHash);
            this.pnlDetails.Controls.Add(this.lbProcessPath);
            this.pnlDetails.Controls.Add(this.lbRuleID);
            this.pnlDetails.Controls.Add(this.lbMalwareType);
            this.pnlDetails.Location = new System.Drawing.Point(1, 105);
            this.pnlDetails.Name = "pnlDetails";
            this.pnlDetails.Size = new System.Drawing.Size(898, 264);
            this.pnlDetails.TabIndex = 66;
            this.pnlDetails.MouseEnter += new System.EventHandler(this.pnlDetails_MouseEnter);
            this.pnlDetails.MouseLeave += new System.EventHandler(this.pnlDetails_MouseLeave);
            // 
            // lbDigitalSignatureVerifiedInfo
            // 
            this.lbDigitalSignatureVerifiedInfo.AutoEllipsis = true;
            this.lbDigitalSignatureVerifiedInfo.AutoSize = true;
            this.lbDigitalSignatureVerifiedInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbDigitalSignatureVerifiedInfo.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbDigitalSignatureVerifiedInfo.ForeColor = System.Drawing.Color.White;
            this.lbDigitalSignatureVerifiedInfo.Location = new System.Drawing.Point(163, 185);
            this.lbDigitalSignatureVerifiedInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lbDigitalSignatureVerifiedInfo.Name = "lbDigitalSignatureVerifiedInfo";
            this.lbDigitalSignatureVerifiedInfo.Size = new System.Drawing.Size(38, 17);
            this.lbDigitalSignatureVerifiedInfo.TabIndex = 219;
            this.lbDigitalSignatureVerifiedInfo.Text = "View";
            this.lbDigitalSignatureVerifiedInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbPublisherInfo
            // 
            this.lbPublisherInfo.AutoEllipsis = true;
            this.lbPublisherInfo.AutoSize = true;
            this.lbPublisherInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbPublisherInfo.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbPublisherInfo.ForeColor = System.Drawing.Color.White;
            this.lbPublisherInfo.Location = new System.Drawing.Point(74, 160);
            this.lbPublisherInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lbPublisherInfo.Name = "lbPublisherInfo";
            this.lbPublisherInfo.Size = new System.Drawing.Size(38, 17);
            this.lbPublisherInfo.TabIndex = 218;
            this.lbPublisherInfo.Text = "View";
            this.lbPublisherInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbAnalyzing
            // 
            this.lbAnalyzing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAnalyzing.BackColor = System.Drawing.Color.Transparent;
            this.lbAnalyzing.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lbAnalyzing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
            this.lbAnalyzing.Location = new System.Drawing.Point(692, 6);
            this.lbAnalyzing.Margin = new System.Windows.Forms.Padding(0);
            this.lbAnalyzing.Name = "lbAnalyzing";
            this.lbAnalyzing.Size = new System.Drawing.Size(200, 32);
            this.lbAnalyzing.TabIndex = 69;
            this.lbAnalyzing.Text = "Analyzing";
            this.lbAnalyzing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbParentProcessPathInfo
            // 
            this.lbParentProcessPathInfo.AutoEllipsis = true;
            this.lbParentProcessPathInfo.AutoSize = true;
            this.lbParentProcessPathInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbParentProcessPathInfo.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbParentProcessPathInfo.ForeColor = System.Drawing.Color.White;
            this.lbParentProcessPathInfo.Location = new System.Drawing.Point(138, 135);
            this.lbParentProcessPathInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lbParentProcessPathInfo.Name = "lbParentProcessPathInfo";
            this.lbParentProcessPathInfo.Size = new System.Drawing.Size(38, 17);
            this.lbParentProcessPathInfo.TabIndex = 68;
            this.lbParentProcessPathInfo.Text = "View";
            this.lbParentProcessPathInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbParentProcessPathInfo.Click += new System.EventHandler(this.lbParentProcessPathInfo_Click);
            this.lbParentProcessPathInfo.MouseEnter += new System.EventHandler(this.lbParentProcessPathInfo_MouseEnter);
            this.lbParentProcessPathInfo.MouseLeave += new System.EventHandler(this.lbParentProcessPathInfo_MouseLeave);
            // 
            // lbProcessPathInfo
            // 
            this.lbProcessPathInfo.AutoEllipsis = true;
            this.lbProcessPathInfo.AutoSize = true;
            this.lbProcessPathInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbProcessPathInfo.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbProcessPathInfo.ForeColor = System.Drawing.Color.White;
            this.lbProcessPathInfo.Location = new System.Drawing.Point(96, 10);
            this.lbProcessPathInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lbProcessPathInfo.Name = "lbProcessPathInfo";
            this.lbProcessPathInfo.Size = new System.Drawing.Size(38, 17);
            this.lbProcessPathInfo.TabIndex = 67;
            this.lbProcessPathInfo.Text = "View";
            this.lbProcessPathInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbProcessPathInfo.Click += new System.EventHandler(this.lbProcessPathInfo_Click);
            this.lbProcessPathInfo.MouseEnter += new System.EventHandler(this.lbProcessPathInfo_MouseEnter);
            this.lbProcessPathInfo.MouseLeave += new System.EventHandler(this.lbProcessPathInfo_MouseLeave);
            // 
            // lbRuleID
            // 
            this.lbRuleID.BackColor = System.Drawing.Color.Transparent;
            this.lbRuleID.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbRuleID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(121)))), ((int)(((byte)(138)))));
            this.lbRuleID.Location = new System.Drawing.Point(811, 235);
            this.lbRuleID.Name = "lbRuleID";
            this.lbRuleID.Size = new System.Drawing.Size(77, 17);
            this.lbRuleID.TabIndex = 66;
            this.lbRuleID.Text = "Impact";
            this.lbRuleID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbRuleID.MouseEnter += new System.EventHandler(this.lbRuleID_MouseEnter);
            this.lbRuleID.MouseLeave += new System.EventHandler(this.lbRuleID_MouseLeave);
            // 
            // lbMalwareType
            // 
            this.lbMalwareType.BackColor = System.Drawing.Color.Transparent;
            this.lbMalwareType.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lbMalwareType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(121)))), ((int)(((byte)(138)))));
            this.lbMalwareType.Location = new System.Drawing.Point(589, 37);
            this.lbMalwareType.Name = "lbMalwareType";
            this.lbMalwareType.Size = new System.Drawing.Size(300, 17);
            this.lbMalwareType.TabIndex = 217;
            this.lbMalwareType.Text = "SuspectContent";
            this.lbMalwareType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbMalwareType.Visible = false;
            // 
            // lbQuarantine
            // 
            this.lbQuarantine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbQuarantine.AutoSize = true;
            this.lbQuarantine.BackColor = System.Drawing.Color.Transparent;
            this.lbQuarantine.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.lbQuarantine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
            this.lbQuarantine.Location = new System.Drawing.Point(492, 64);
            this.lbQuarantine.Margin = new System.Windows.Forms.Padding(0);
            this.lbQuarantine.Name = "lbQuarantine";
            this.lbQuarantine.Size = new System.Drawing.Size(108, 25);
            this.lbQuarantine.TabIndex = 72;
            this.lbQuarantine.Text = "Quarantine";
            this.lbQuarantine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbQuarantine.Visible = false;
            this.lbQuarantine.Click += new System.EventHandler(this.lbQuarantine_Click);
            this.lbQuarantine.MouseEnter += new System.EventHandler(this.lbQuarantine_MouseEnter);
            this.lbQuarantine.MouseLeave += new System.EventHandler(this.lbQuarantine_MouseLeave);
            // 
            // pbSandbox
            // 
            this.pbSandbox.Image = global::CalvaVo.Properties.Resources.sandbox;
            this.pbSandbox.Location = new System.Drawing.Point(827, 7);
            this.pbSandbox.Name = "pbSandbox";
            this.pbSandbox.Size = new System.Drawing.Size(16, 16);
            this.pbSandbox.TabIndex = 67;
            this.pbSandbox.TabStop = false;
            this.pbSandbox.Visible = false;
            this.pbSandbox.Click += new System.EventHandler(this.pbSandbox_Click);
            this.pbSandbox.MouseEnter += new System.EventHandler(this.pbSandbox_MouseEnter);
            this.pbSandbox.MouseLeave += new System.EventHandler(this.pbSandbox_MouseLeave);
            // 
            // TimerMiniPrompt
            // 
            this.TimerMiniPrompt.Enabled = true;
            this.TimerMiniPrompt.Interval = 1000;
            this.TimerMiniPrompt.Tick += new System.EventHandler(this.TimerMiniPrompt_Tick);
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbLogo.Image = global::CalvaVo.Properties.Resources.logo24;
            this.pbLogo.Location = new System.Drawing.Point(7, 7);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(24, 24);
            this.pbLogo.TabIndex = 209;
            this.pbLogo.TabStop = false;
            this.pbLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // btnMaximize
            // 
            this.btnMaximize.BackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMaximize.FlatAppearance.BorderSize = 0;
            this.btnMaximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMaximize.Image = global::CalvaVo.Properties.Resources.maximizelight;
            this.btnMaximize.Location = new System.Drawing.Point(805, 6);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.Size = new System.Drawing.Size(16, 16);
            this.btnMaximize.TabIndex = 210;
            this.btnMaximize.TabStop = false;
            this.btnMaximize.UseVisualStyleBackColor = false;
            this.btnMaximize.Visible = false;
            this.btnMaximize.Click += new System.EventHandler(this.btnMaximize_Click);
            this.btnMaximize.MouseEnter += new System.EventHandler(this.btnMaximize_MouseEnter);
            this.btnMaximize.MouseLeave += new System.EventHandler(this.btnMaximize_MouseLeave);
            // 
            // pbWebsite
            // 
            this.pbWebsite.Image = global::CalvaVo.Properties.Resources.logo16;
            this.pbWebsite.Location = new System.Drawing.Point(853, 7);
            this.pbWebsite.Name = "pbWebsite";
            this.pbWebsite.Size = new System.Drawing.Size(16, 16);
            this.pbWebsite.TabIndex = 212;
            this.pbWebsite.TabStop = false;
            this.pbWebsite.Click += new System.EventHandler(this.pbWebsite_Click);
            this.pbWebsite.MouseEnter += new System.EventHandler(this.pbWebsite_MouseEnter);
            this.pbWebsite.MouseLeave += new System.EventHandler(this.pbWebsite_MouseLeave);
            // 
            // rtbAnalysisReport
            // 
            this.rtbAnalysisReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.rtbAnalysisReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbAnalysisReport.DetectUrls = false;
            this.rtbAnalysisReport.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.rtbAnalysisReport.ForeColor = System.Drawing.Color.White;
            this.rtbAnalysisReport.Location = new System.Drawing.Point(15, 12);
            this.rtbAnalysisReport.Name = "rtbAnalysisReport";
            this.rtbAnalysisReport.ReadOnly = true;
            this.rtbAnalysisReport.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbAnalysisReport.Size = new System.Drawing.Size(868, 240);
            this.rtbAnalysisReport.TabIndex = 213;
            this.rtbAnalysisReport.Text = "";
            this.rtbAnalysisReport.VScroll += new System.EventHandler(this.rtbAnalysisReport_VScroll);
            // 
            // pnlAnalysisReport
            // 
            this.pnlAnalysisReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnlAnalysisReport.Controls.Add(this.btnThumbsDown);
            this.pnlAnalysisReport.Controls.Add(this.btnThumbsUp);
            this.pnlAnalysisReport.Controls.Add(this.btnCopy);
            this.pnlAnalysisReport.Controls.Add(this.rtbAnalysisReport);
            this.pnlAnalysisReport.Location = new System.Drawing.Point(1, 105);
            this.pnlAnalysisReport.Name = "pnlAnalysisReport";
            this.pnlAnalysisReport.Size = new System.Drawing.Size(898, 264);
            this.pnlAnalysisReport.TabIndex = 214;
            this.pnlAnalysisReport.MouseEnter += new System.EventHandler(this.pnlAnalysisReport_MouseEnter);
            this.pnlAnalysisReport.MouseLeave += new System.EventHandler(this.pnlAnalysisReport_MouseLeave);
            // 
            // btnThumbsDown
            // 
            this.btnThumbsDown.AutoSize = true;
            this.btnThumbsDown.BackColor = System.Drawing.Color.Transparent;
            this.btnThumbsDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnThumbsDown.FlatAppearance.BorderSize = 0;
            this.btnThumbsDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnThumbsDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnThumbsDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnThumbsDown.Image = global::CalvaVo.Properties.Resources.thumbsdownlight;
            this.btnThumbsDown.Location = new System.Drawing.Point(837, 229);
            this.btnThumbsDown.Name = "btnThumbsDown";
            this.btnThumbsDown.Size = new System.Drawing.Size(22, 22);
            this.btnThumbsDown.TabIndex = 216;
            this.btnThumbsDown.TabStop = false;
            this.btnThumbsDown.UseVisualStyleBackColor = false;
            this.btnThumbsDown.Visible = false;
            this.btnThumbsDown.Click += new System.EventHandler(this.btnThumbsDown_Click);
            this.btnThumbsDown.MouseEnter += new System.EventHandler(this.btnThumbsDown_MouseEnter);
            this.btnThumbsDown.MouseLeave += new System.EventHandler(this.btnThumbsDown_MouseLeave);
            // 
            // btnThumbsUp
            // 
            this.btnThumbsUp.AutoSize = true;
            this.btnThumbsUp.BackColor = System.Drawing.Color.Transparent;
            this.btnThumbsUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnThumbsUp.FlatAppearance.BorderSize = 0;
            this.btnThumbsUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnThumbsUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnThumbsUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnThumbsUp.Image = global::CalvaVo.Properties.Resources.thumbsuplight;
            this.btnThumbsUp.Location = new System.Drawing.Point(809, 229);
            this.btnThumbsUp.Name = "btnThumbsUp";
            this.btnThumbsUp.Size = new System.Drawing.Size(22, 22);
            this.btnThumbsUp.TabIndex = 215;
            this.btnThumbsUp.TabStop = false;
            this.btnThumbsUp.UseVisualStyleBackColor = false;
            this.btnThumbsUp.Visible = false;
            this.btnThumbsUp.Click += new System.EventHandler(this.btnThumbsUp_Click);
            this.btnThumbsUp.MouseEnter += new System.EventHandler(this.btnThumbsUp_MouseEnter);
            this.btnThumbsUp.MouseLeave += new System.EventHandler(this.btnThumbsUp_MouseLeave);
            // 
            // btnCopy
            // 
            this.btnCopy.AutoSize = true;
            this.btnCopy.BackColor = System.Drawing.Color.Transparent;
            this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCopy.FlatAppearance.BorderSize = 0;
            this.btnCopy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.Image = global::CalvaVo.Properties.Resources.copylight;
            this.btnCopy.Location = new System.Drawing.Point(781, 229);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(22, 22);
            this.btnCopy.TabIndex = 214;
            this.btnCopy.TabStop = false;
            this.btnCopy.UseVisualStyleBackColor = false;
            this.btnCopy.Visible = false;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            this.btnCopy.MouseEnter += new System.EventHandler(this.btnCopy_MouseEnter);
            this.btnCopy.MouseLeave += new System.EventHandler(this.btnCopy_MouseLeave);
            // 
            // lbBlock
            // 
            this.lbBlock.AutoSize = true;
            this.lbBlock.BackColor = System.Drawing.Color.Transparent;
            this.lbBlock.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.lbBlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
            this.lbBlock.Location = new System.Drawing.Point(421, 64);
            this.lbBlock.Margin = new System.Windows.Forms.Padding(0);
            this.lbBlock.Name = "lbBlock";
            this.lbBlock.Size = new System.Drawing.Size(58, 25);
            this.lbBlock.TabIndex = 215;
            this.lbBlock.Text = "Block";
            this.lbBlock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbBlock.Visible = false;
            this.lbBlock.Click += new System.EventHandler(this.lbBlock_Click);
            this.lbBlock.MouseEnter += new System.EventHandler(this.lbBlock_MouseEnter);
            this.lbBlock.MouseLeave += new System.EventHandler(this.lbBlock_MouseLeave);
            // 
            // lbVerdict
            // 
            this.lbVerdict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbVerdict.AutoSize = true;
            this.lbVerdict.BackColor = System.Drawing.Color.Transparent;
            this.lbVerdict.Font = new System.Drawing.Font("Tahoma", 18.75F, System.Drawing.FontStyle.Bold);
            this.lbVerdict.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(255)))), ((int)(((byte)(222)))));
            this.lbVerdict.Location = new System.Drawing.Point(33, 0);
            this.lbVerdict.Margin = new System.Windows.Forms.Padding(0);
            this.lbVerdict.Name = "lbVerdict";
            this.lbVerdict.Size = new System.Drawing.Size(129, 35);
            this.lbVerdict.TabIndex = 216;
            this.lbVerdict.Text = "Blocked";
            this.lbVerdict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMalwareName
            // 
            this.lbMalwareName.AutoSize = true;
            this.lbMalwareName.BackColor = System.Drawing.Color.Transparent;
            this.lbMalwareName.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lbMalwareName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(121)))), ((int)(((byte)(138)))));
            this.lbMalwareName.Location = new System.Drawing.Point(3, 33);
            this.lbMalwareName.Name = "lbMalwareName";
            this.lbMalwareName.Size = new System.Drawing.Size(97, 17);
            this.lbMalwareName.TabIndex = 218;
            this.lbMalwareName.Text = "SuspectContent";
            this.lbMalwareName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMalwareName.Visible = false;
            // 
            // lbRecommended
            // 
            this.lbRecommended.AutoSize = true;
            this.lbRecommended.BackColor = System.Drawing.Color.Transparent;
            this.lbRecommended.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbRecommended.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(87)))));
            this.lbRecommended.Location = new System.Drawing.Point(409, 87);
            this.lbRecommended.Margin = new System.Windows.Forms.Padding(0);
            this.lbRecommended.Name = "lbRecommended";
            this.lbRecommended.Size = new System.Drawing.Size(83, 13);
            this.lbRecommended.TabIndex = 220;
            this.lbRecommended.Text = "(Recommended)";
            this.lbRecommended.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbRecommended.Visible = false;
            // 
            // SimpleMiniPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(28)))), ((int)(((byte)(33)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(900, 370);
            this.ControlBox = false;
            this.Controls.Add(this.lbRecommended);
            this.Controls.Add(this.lbBlock);
            this.Controls.Add(this.pbWebsite);
            this.Controls.Add(this.lbQuarantine);
            this.Controls.Add(this.btnMaximize);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.pbSandbox);
            this.Controls.Add(this.lbBlockedItem);
            this.Controls.Add(this.pbAppIcon);
            this.Controls.Add(this.lbAllow);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbMoreInfo);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.lbAutoCloseMiniPrompt);
            this.Controls.Add(this.lbVerdict);
            this.Controls.Add(this.lbMalwareName);
            this.Controls.Add(this.pnlDetails);
            this.Controls.Add(this.pnlAnalysisReport);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleMiniPrompt";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Prompt";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomMiniPrompt_FormClosing);
            this.Load += new System.EventHandler(this.MiniPrompt_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MiniPromptForm_Paint);
            this.MouseEnter += new System.EventHandler(this.MiniPrompt_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.SimpleMiniPrompt_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pbAppIcon)).EndInit();
            this.pnlDetails.ResumeLayout(false);
            this.pnlDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSandbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWebsite)).EndInit();
            this.pnlAnalysisReport.ResumeLayout(false);
            this.pnlAnalysisReport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Owns the timers and the tooltips, so disposing it in Dispose releases them.
        /// </summary>
        private IContainer components;
        internal Label lbAutoCloseMiniPrompt;
        internal Label lbMessage;
        /// <summary>
        /// Fade-out timer. StartFadeOut starts it, MiniPrompt_MouseEnter stops it, and it runs at
        /// the default interval because the designer sets none.
        /// </summary>
        private Timer tmFadeOut;
        internal Label lbAllow;
        internal Label lbMoreInfo;
        private Button btnClose;
        private PictureBox pbAppIcon;
        internal Label lbBlockedItem;
        internal Label lbProcessPath;
        internal Label lbProcessHash;
        internal Label lbFileSize;
        internal Label lbPublisher;
        internal Label lbDigitalSignatureVerified;
        internal Label lbParentProcess;
        internal Label lbParentProcessPath;
        internal Label lbCommandLine;
        internal Label lbProcessHashInfo;
        /// <summary>
        /// Covers pnlAnalysisReport in the same area; toggling its visibility switches between the
        /// details and the report.
        /// </summary>
        private Panel pnlDetails;
        internal Label lbRuleID;
        private PictureBox pbSandbox;
        internal Label lbProcessPathInfo;
        /// <summary>
        /// Enabled in the designer at 1000 ms; each tick is one countdown step.
        /// </summary>
        private Timer TimerMiniPrompt;
        internal Label lbParentProcessPathInfo;
        /// <summary>
        /// Its text also serves as state that lbAllow_Click reads to decide whether to warn before
        /// allowing.
        /// </summary>
        internal Label lbAnalyzing;
        internal Label lbQuarantine;
        private PictureBox pbLogo;
        private Button btnMaximize;
        private PictureBox pbWebsite;
        /// <summary>
        /// Read-only report whose recorded character ranges act as clickable links.
        /// </summary>
        private RichTextBox rtbAnalysisReport;
        private Panel pnlAnalysisReport;
        internal Label lbBlock;
        internal Label lbVerdict;
        internal Label lbMalwareType;
        internal Label lbMalwareName;
        internal Label lbDigitalSignatureVerifiedInfo;
        internal Label lbPublisherInfo;
        private Button btnThumbsDown;
        private Button btnThumbsUp;
        private Button btnCopy;
        /// <summary>
        /// Shown under the Block label, with a warning, for unverified signatures and negative
        /// scores.
        /// </summary>
        internal Label lbRecommended;
    }
}
