/*
 * Shows a small borderless, topmost window about a newly started process: its name, icon, path,
 * hash, command line, file size, parent, signer, signature state and an optional cloud result. On
 * load the form shrinks to a 30-pixel header strip docked at the bottom centre of the screen, and
 * clicking the details link grows it to show the panel. A thread-pool timer ticks once per second
 * and counts secondsLeft down, using BeginInvoke to reach the UI thread for the label, fade and
 * close work. Hovering holds the count at TimeoutSeconds - 1; at 5 seconds the WinForms fade timer
 * starts lowering opacity, and at 0 the form closes. The caller reads the outcome through
 * GetDecision, which starts from the container's allows flag and becomes true when the action link
 * is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace CalvaVo
{
    public partial class MiniPrompt : Form
    {
        /// <summary>
        /// Callbacks run on a thread-pool thread, which is why every UI change in OnCountdownTick
        /// checks InvokeRequired; Dispose releases this timer together with components.
        /// </summary>
        private System.Threading.Timer countdownTimer;

        /// <summary>
        /// Set by the mouse-enter handlers and cleared on form mouse-leave only when the cursor is
        /// over no child control; while true, each tick resets the countdown instead of advancing
        /// it.
        /// </summary>
        private bool isHovered;

        private ProcessContainer processContainer;

        /// <summary>
        /// Result handed back through GetDecision; seeded from the container and set to true by a
        /// mouse-down on lblAction.
        /// </summary>
        private bool decision;

        /// <summary>
        /// Owns fadeTimer, so disposing it in Dispose also disposes the fade timer.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Controls created, styled and wired to handlers in InitializeComponent; the internal ones
        /// can also be read or changed by other classes in the assembly.
        /// </summary>
        internal Label lblCountdown;

        internal Label lblTitle;

        private System.Windows.Forms.Timer fadeTimer;

        internal Label lblAction;

        internal Label lblDetails;

        private Button btnClose;

        private PictureBox picProcessIcon;

        internal Label lblProcessName;

        internal Label lblPath;

        internal Label lblHashCaption;

        internal Label lblFileSize;

        internal Label lblSigner;

        internal Label lblSignatureState;

        internal Label lblParentName;

        internal Label lblParentPath;

        internal Label lblCommandLine;

        internal Label lblHash;

        internal Label lblCloudResult;

        private Panel pnlDetails;

        internal Label lblFooter;

        /// <summary>
        /// Converts the transparency percentage to the 0–1 range Form.Opacity expects, e.g. 90
        /// becomes 0.9; MouseEnter restores this value after a fade, and FadeTimer_Tick only lowers
        /// opacity while it is at or below it.
        /// </summary>
        private double baseOpacity = CurrentData.TransparencyValue() / 100d;

        /// <summary>
        /// A static field initializer runs before any instance exists, so every new prompt starts
        /// at 21.
        /// </summary>
        private int secondsLeft = TimeoutSeconds;

        /// <summary>
        /// With the first tick after 1 ms and one tick per second, an unhovered prompt shows 21
        /// down to 0 and closes about 21 seconds after opening; hovering resets the count to 20.
        /// </summary>
        private static int TimeoutSeconds = 21;

        /// <summary>
        /// Parameterless delegates used to pass the matching methods to BeginInvoke from the timer
        /// thread.
        /// </summary>
        private delegate void CountdownUpdater();

        private delegate void CloudResultUpdater();

        private delegate void FadeStarter();

        private delegate void Closer();

        public MiniPrompt(ProcessContainer _VC)
        {
            this.InitializeComponent();
            this.Opacity = this.baseOpacity;
            this.processContainer = _VC;
            this.decision = _VC.allows;
            // Due time 1 ms and period 1000 ms, so counting starts almost at once, before the form
            // is shown.
            this.countdownTimer = new System.Threading.Timer(new System.Threading.TimerCallback(this.OnCountdownTick), null, 1, 1000);
        }

        internal bool GetDecision()
        {
            return this.decision;
        }

        internal void SetDecision(bool value)
        {
            this.decision = value;
        }

        /// <summary>
        /// Builds the collapsed view: optional dark theme, label texts from the process record and
        /// resources, header layout, then the compact layout when ScanAndAllow is set.
        /// </summary>
        private void MiniPrompt_Load(object sender, EventArgs e)
        {
            // The details panel starts at y = 30, so this height leaves only the header visible
            // until lblDetails expands it.
            this.Height = 30;
            if (CurrentData.DarkModeValue() == 1)
            {
                this.BackColor = Color.FromArgb(255, 27, 28, 33);
                this.pnlDetails.BackColor = Color.FromArgb(255, 32, 34, 46);
                this.btnClose.Image = Properties.Resources.closelight;
                this.lblTitle.ForeColor = Color.White;
                this.lblProcessName.ForeColor = Color.White;
                this.lblPath.ForeColor = Color.White;
                this.lblHashCaption.ForeColor = Color.White;
                this.lblHash.ForeColor = Color.White;
                this.lblCommandLine.ForeColor = Color.White;
                this.lblFileSize.ForeColor = Color.White;
                this.lblSigner.ForeColor = Color.White;
                this.lblSignatureState.ForeColor = Color.White;
                this.lblParentName.ForeColor = Color.White;
                this.lblParentPath.ForeColor = Color.White;
                this.lblCloudResult.ForeColor = Color.FromArgb(255, 57, 255, 222);
                this.btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 32, 34, 46);
                this.btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(255, 27, 28, 33);
            }

            string iconPath = this.processContainer.newProcess.ProcessPath;
            // The non-short-circuit | evaluates both tests; ExecutablePath is used for the icon
            // when the process path has a fixed prefix or when ExecutablePath names an existing
            // file.
            if (this.processContainer.newProcess.ProcessPath.StartsWith(dq.bys("", 6)) | (!string.IsNullOrEmpty(this.processContainer.ExecutablePath) && File.Exists(this.processContainer.ExecutablePath)))
            {
                iconPath = this.processContainer.ExecutablePath;
            }
            this.lblTitle.Text = CurrentData.RM.GetString(dq.bys("", 2));
            this.lblDetails.Text = CurrentData.RM.GetString(dq.bys("", 4));
            this.lblAction.Text = CurrentData.RM.GetString(dq.bys("", 0));
            this.picProcessIcon.Image = Utilities.GetAppIcon(iconPath, 16);
            this.lblProcessName.Text = this.processContainer.newProcess.ProcessName + dq.bys("", 4);
            this.lblPath.Text = CurrentData.RM.GetString(dq.bys("", 1)) + dq.bys("", 8) + this.processContainer.newProcess.ProcessPath;
            this.lblHashCaption.Text = CurrentData.RM.GetString(dq.bys("", 7));
            this.lblHash.Text = this.processContainer.newProcess.ProcessHash;
            this.lblCommandLine.Text = CurrentData.RM.GetString(dq.bys("", 0)) + dq.bys("", 8) + this.processContainer.newProcess.CommandLine.ToString();
            // Bytes divided by 1,048,576 and rounded to two places, e.g. 3,145,728 bytes gives 3.
            double sizeInMegabytes = Math.Round(this.processContainer.newProcess.FileSize / 1.048576e+06, 2);
            this.lblFileSize.Text = CurrentData.RM.GetString(dq.bys("", 4)) + dq.bys("", 6) + sizeInMegabytes.ToString(dq.bys("", 2)) + dq.bys("", 8);
            this.lblParentName.Text = CurrentData.RM.GetString(dq.bys("", 3)) + dq.bys("", 6) + this.processContainer.newProcess.ParentProcessName;
            this.lblParentPath.Text = CurrentData.RM.GetString(dq.bys("", 0)) + dq.bys("", 4) + this.processContainer.newProcess.ParentProcessPath;

            // With no signer name, both signature rows take the red warning colour.
            if (string.IsNullOrEmpty(this.processContainer.SignerName))
            {
                this.lblSigner.Text = CurrentData.RM.GetString(dq.bys("", 6));
                this.lblSigner.ForeColor = Color.FromArgb(255, 255, 85, 105);
                this.lblSignatureState.Text = CurrentData.RM.GetString(dq.bys("", 5));
                this.lblSignatureState.ForeColor = Color.FromArgb(255, 255, 85, 105);
            }
            else
            {
                this.lblSigner.Text = CurrentData.RM.GetString(dq.bys("", 4)) + dq.bys("", 1) + this.processContainer.SignerName;
                this.lblSignatureState.Text = CurrentData.RM.GetString(dq.bys("", 2)) + dq.bys("", 5) + this.processContainer.DigitalSignatureValid.ToString();
                // Blue is used only when the signature is valid and DigitalSignatureVoodooVerified
                // equals 1; any other combination is shown in red.
                if (this.processContainer.DigitalSignatureValid && this.processContainer.DigitalSignatureVoodooVerified == 1)
                {
                    this.lblSigner.ForeColor = Color.FromArgb(255, 75, 145, 255);
                    this.lblSignatureState.ForeColor = Color.FromArgb(255, 75, 145, 255);
                }
                else
                {
                    this.lblSigner.ForeColor = Color.FromArgb(255, 255, 85, 105);
                    this.lblSignatureState.ForeColor = Color.FromArgb(255, 255, 85, 105);
                }
            }

            // The cloud row is shown only when the internet is active, the path is not a system
            // process, and scan-and-allow is on globally or for this container. -1 is shown in
            // cyan, 0 in red and 1 in blue; any other value keeps the designer text while staying
            // visible.
            if (this.processContainer.InternetIsActive && !CurrentData.IsSystemProcess(this.processContainer.newProcess.ProcessPath) && (CurrentData.ScanAndAllow || this.processContainer.ScanAndAllow))
            {
                if (this.processContainer.newProcess.WhitelistCloudResult == -1)
                {
                    this.lblCloudResult.Text = dq.bys("", 3) + CurrentData.RM.GetString(dq.bys("", 0));
                    this.lblCloudResult.ForeColor = Color.FromArgb(255, 57, 255, 222);
                }
                else if (this.processContainer.newProcess.WhitelistCloudResult == 0)
                {
                    this.lblCloudResult.Text = dq.bys("", 8) + CurrentData.RM.GetString(dq.bys("", 4));
                    this.lblCloudResult.ForeColor = Color.FromArgb(255, 255, 85, 105);
                }
                else if (this.processContainer.newProcess.WhitelistCloudResult == 1)
                {
                    this.lblCloudResult.Text = dq.bys("", 1) + CurrentData.RM.GetString(dq.bys("", 1));
                    this.lblCloudResult.ForeColor = Color.FromArgb(255, 75, 145, 255);
                }
            }
            else
            {
                this.lblCloudResult.Visible = false;
            }

            // Requires RuleID to have at least two characters, since Substring(0, 2) throws on
            // anything shorter.
            this.lblFooter.Text = dq.bys("", 1) + this.processContainer.RuleID.Substring(0, 2);
            // Places the hash value 4 pixels into the caption's right edge so the two read as one
            // line.
            this.lblHash.Left = this.lblHashCaption.Left + this.lblHashCaption.Width - 4;
            // The links are laid out leftward from the countdown with gaps of 9 and 12 pixels; the
            // designer's lblDetails handler repeats this because AutoSize widths change when the
            // text changes.
            this.lblAction.Left = this.lblCountdown.Left - this.lblAction.Width - 9;
            this.lblDetails.Left = this.lblAction.Left - this.lblDetails.Width - 12;

            // Centres the title, icon and name group between the close button and the details
            // link. For example, with the close button at 6 and width 16 and the link at 762, the
            // centre is (762 - 22) / 2 + 22 - 2 = 390.
            if (!this.processContainer.ScanAndAllow)
            {
                int headerWidth = this.lblTitle.Width + this.picProcessIcon.Width + this.lblProcessName.Width - 2;
                int headerCenter = (this.lblDetails.Left - (this.btnClose.Left + this.btnClose.Width)) / 2 + this.btnClose.Left + this.btnClose.Width - 2;
                this.lblTitle.Left = headerCenter - headerWidth / 2;
                this.picProcessIcon.Left = this.lblTitle.Left + this.lblTitle.Width + 4;
                this.lblProcessName.Left = this.picProcessIcon.Left + this.picProcessIcon.Width + 2;
            }
            else
            {
                // Compact mode: the icon and bare process name are centred on the form, the title,
                // links, command line, parent rows and footer are hidden, and the details open
                // straight away with no link to collapse them.
                this.picProcessIcon.Left = this.Width / 2 - (this.picProcessIcon.Width + this.lblProcessName.Width) / 2 + 4;
                this.lblProcessName.Left = this.picProcessIcon.Left + this.picProcessIcon.Width + 2;
                this.lblTitle.Visible = false;
                this.lblProcessName.Text = this.processContainer.newProcess.ProcessName;
                this.lblDetails.Visible = false;
                this.lblAction.Visible = false;
                this.lblCommandLine.Visible = false;
                this.lblParentName.Visible = false;
                this.lblParentPath.Visible = false;
                this.lblFooter.Visible = false;
                if (CurrentData.IsSignableFileType(this.processContainer.newProcess.ProcessPath))
                {
                    // Each row moves up into a row that is now hidden; the order matters because
                    // lblSigner must read lblFileSize.Top before lblFileSize itself moves to 60.
                    this.lblSigner.Top = this.lblFileSize.Top;
                    this.lblFileSize.Top = this.lblCommandLine.Top;
                    this.lblSignatureState.Top = this.lblParentName.Top;
                    this.lblCloudResult.Top = this.lblParentPath.Top;
                    if (this.processContainer.InternetIsActive)
                    {
                        this.lblCloudResult.Visible = true;
                        // The panel ends 12 pixels below the last visible row, and the form is 1
                        // pixel taller than the panel bottom, leaving room for the painted border.
                        // For example, a row at 135 with height 17 gives a panel of 164 and a form
                        // of 30 + 152 + 13 = 195.
                        this.pnlDetails.Height = this.lblCloudResult.Top + this.lblCloudResult.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblCloudResult.Top + this.lblCloudResult.Height + 13;
                    }
                    else
                    {
                        this.lblCloudResult.Visible = false;
                        this.pnlDetails.Height = this.lblSignatureState.Top + this.lblSignatureState.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblSignatureState.Top + this.lblSignatureState.Height + 13;
                    }
                }
                else
                {
                    this.lblSigner.Visible = false;
                    this.lblSignatureState.Visible = false;
                    // The cloud row takes the file-size slot before the file-size row moves up, so
                    // these two assignments must stay in this order.
                    this.lblCloudResult.Top = this.lblFileSize.Top;
                    this.lblFileSize.Top = this.lblCommandLine.Top;
                    if (this.processContainer.InternetIsActive)
                    {
                        this.lblCloudResult.Visible = true;
                        this.pnlDetails.Height = this.lblCloudResult.Top + this.lblCloudResult.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblCloudResult.Top + this.lblCloudResult.Height + 13;
                    }
                    else
                    {
                        this.lblCloudResult.Visible = false;
                        this.pnlDetails.Height = this.lblFileSize.Top + this.lblFileSize.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblFileSize.Top + this.lblFileSize.Height + 13;
                    }
                }
            }
            // Runs last so the position uses the final height.
            this.PositionWindow();
        }

        /// <summary>
        /// Draws a 1-pixel frame, grey normally and blue in dark mode; the width and height minus 1
        /// keep the right and bottom edges inside the client area.
        /// </summary>
        private void MiniPrompt_Paint(object sender, PaintEventArgs e)
        {
            Color borderColor = Color.FromArgb(255, 119, 121, 138);
            if (CurrentData.DarkModeValue() == 1)
            {
                borderColor = Color.FromArgb(255, 75, 145, 255);
            }
            using (Pen pen = new Pen(borderColor, 1f))
            {
                Rectangle border = new Rectangle(0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                e.Graphics.DrawRectangle(pen, border);
            }
        }

        /// <summary>
        /// Centres the form horizontally and puts its bottom edge at the working-area height of the
        /// screen containing (0,0). For example, a 1920×1040 area and a 900×30 form give a location
        /// of (510, 1010).
        /// </summary>
        private void PositionWindow()
        {
            Rectangle workingArea = Screen.GetWorkingArea(new Point(0, 0));
            int left = workingArea.Width / 2 - this.Width / 2;
            int top = workingArea.Height - this.Height;
            this.Location = new Point(left, top);
        }

        /// <summary>
        /// While hovered, the count only resets and the label is left to MiniPrompt_MouseEnter.
        /// Otherwise the fade starts at 5, the label is refreshed, the close is queued at 0, and
        /// then the count drops. The cloud row is refreshed on every tick in both cases.
        /// </summary>
        private void OnCountdownTick(object state)
        {
            if (this.isHovered)
            {
                this.secondsLeft = TimeoutSeconds - 1;
            }
            else
            {
                if (this.secondsLeft == 5)
                {
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(new FadeStarter(this.StartFade));
                    }
                    else
                    {
                        this.StartFade();
                    }
                }
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new CountdownUpdater(this.UpdateCountdownLabel));
                }
                else
                {
                    this.UpdateCountdownLabel();
                }
                if (this.secondsLeft == 0)
                {
                    if (this.InvokeRequired)
                    {
                        // Queued through SafeClose so an exception raised by Close on the UI
                        // thread is swallowed.
                        this.BeginInvoke(new Closer(this.SafeClose));
                    }
                    else
                    {
                        this.Close();
                    }
                }
                this.secondsLeft--;
            }
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new CloudResultUpdater(this.UpdateCloudResult));
            }
            else
            {
                this.UpdateCloudResult();
            }
        }

        /// <summary>
        /// Lowers opacity by 0.02 per tick until it reaches 0, so a fade from 0.9 takes about 45
        /// ticks; MiniPrompt_MouseEnter stops this timer and restores baseOpacity.
        /// </summary>
        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            if (this.Opacity == 0d)
            {
                this.fadeTimer.Stop();
                return;
            }
            if (this.Opacity <= this.baseOpacity)
            {
                this.Opacity -= 0.02;
            }
        }

        /// <summary>
        /// Must run on the UI thread; it shows secondsLeft as it stands when the queued call
        /// executes.
        /// </summary>
        private void UpdateCountdownLabel()
        {
            this.lblCountdown.Text = this.secondsLeft.ToString();
        }

        /// <summary>
        /// Acts only while the label text starts with a fixed prefix followed by a resource string,
        /// and otherwise returns with no change. Each call steps the trailing characters through a
        /// repeating cycle, then checks for a verdict.
        /// </summary>
        private void UpdateCloudResult()
        {
            if (!this.lblCloudResult.Text.StartsWith(dq.bys("", 7) + CurrentData.RM.GetString(dq.bys("", 3))))
            {
                return;
            }
            if (this.lblCloudResult.Text.EndsWith(dq.bys("", 8)))
            {
                this.lblCloudResult.Text = this.lblCloudResult.Text.Replace(dq.bys("", 6), "");
            }
            else if (this.lblCloudResult.Text.EndsWith(dq.bys("", 2)))
            {
                this.lblCloudResult.Text = this.lblCloudResult.Text.Replace(dq.bys("", 4), dq.bys("", 8));
            }
            else if (this.lblCloudResult.Text.EndsWith(dq.bys("", 7)))
            {
                this.lblCloudResult.Text = this.lblCloudResult.Text.Replace(dq.bys("", 8), dq.bys("", 7));
            }
            else
            {
                this.lblCloudResult.Text = this.lblCloudResult.Text + dq.bys("", 4);
            }

            // Tuple equality compares values, so a new tuple matches a stored one with the same
            // hash and number; 0 is checked first and wins if both are present, and the result is
            // written back to the shared process record.
            if (CurrentData.CloudVerdicts.Contains(new Tuple<string, int>(this.processContainer.newProcess.ProcessHash, 0)))
            {
                this.processContainer.newProcess.WhitelistCloudResult = 0;
                this.lblCloudResult.Text = dq.bys("", 8) + CurrentData.RM.GetString(dq.bys("", 6));
                this.lblCloudResult.ForeColor = Color.FromArgb(255, 255, 85, 105);
                return;
            }
            if (CurrentData.CloudVerdicts.Contains(new Tuple<string, int>(this.processContainer.newProcess.ProcessHash, 1)))
            {
                this.processContainer.newProcess.WhitelistCloudResult = 1;
                this.lblCloudResult.Text = dq.bys("", 7) + CurrentData.RM.GetString(dq.bys("", 1));
                this.lblCloudResult.ForeColor = Color.FromArgb(255, 75, 145, 255);
            }
        }

        private void StartFade()
        {
            this.fadeTimer.Start();
        }

        /// <summary>
        /// Discards any exception from Close, so a failing close on the timer path does not reach
        /// the message loop.
        /// </summary>
        private void SafeClose()
        {
            try
            {
                this.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
