/*
 * Shows a small borderless, always-on-top popup at the mouse pointer with two clickable panels,
 * and records the choice in two flags that the caller reads once the form has closed. Clicking the
 * upper panel, its icon or its label sets the sandbox flag and clears the allow flag. Clicking the
 * lower panel or its contents sets the allow flag. The close button, which is also the Escape
 * button, clears the allow flag only. On load the lower panel is filled from the system default
 * web browser, and the window is placed beside the cursor, kept inside that screen's working area.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Windows.Forms;

namespace CalvaVo
{
    internal class MicroPrompt : Form
    {

        bool allowsValueContainer = false;

        bool runinsandboxValueContainer = false;

        private System.ComponentModel.IContainer components = null;
        internal Button btnClose;
        internal Label lbOpenWith;
        private Label lbBlockHeader;
        private PictureBox pbAppIcon;
        private Label lbApplicationName;
        private PictureBox pbWebBrowser;
        private Panel pnBlock;
        private Panel pnAllow;

        /// <summary>
        /// Read by the caller after the form closes to learn whether the lower panel was chosen.
        /// </summary>
        internal bool allowsValue
        {
            get { return allowsValueContainer; }
            set { allowsValueContainer = value; }
        }

        internal bool runinsandboxValue
        {
            get { return runinsandboxValueContainer; }
            set { runinsandboxValueContainer = value; }
        }

        /// <summary>
        /// The allow flag starts from the given container's value, so a close by any route other
        /// than the three click paths below leaves that value unchanged.
        /// </summary>
        internal MicroPrompt(ProcessContainer _VC)
        {
            InitializeComponent();
            Translate();
            allowsValueContainer = _VC.allows;
            runinsandboxValueContainer = runinsandboxValue;

        }

        private void MicroPrompt_Load(object sender, EventArgs e) // Initialize GUI-related stuff
        {
            try
            {
                // If there is no usable browser path, a fallback name and the generic application
                // icon are shown instead.
                string webBrowserPath = Utilities.GetSystemDefaultWebBrowser();
                if (!(string.IsNullOrWhiteSpace(webBrowserPath)) && File.Exists(webBrowserPath))
                { lbApplicationName.Text = CSM.Get().GetApplicationName(webBrowserPath); pbWebBrowser.Image = Utilities.GetAppIcon(webBrowserPath, 16); }
                else
                { lbApplicationName.Text = Other._HD(); pbWebBrowser.Image = SystemIcons.Application.ToBitmap(); }

                string app = Other._FC(); if (File.Exists(app))
                { pbAppIcon.Image = Utilities.GetAppIcon(app, 16); }
                else
                { pbAppIcon.Image = SystemIcons.Shield.ToBitmap(); }

                // Centres the form horizontally on the cursor, using the working area of the
                // screen that holds the cursor, not the primary screen.
                Rectangle workingArea = Screen.GetWorkingArea(Cursor.Position); Point cursorPosition = Cursor.Position; Left = cursorPosition.X - Width / 2; cursorPosition = Cursor.Position;
                // Opens below the cursor when it fits, otherwise above it: with the cursor at Y
                // 700, Height 106 and Bottom 720, 806 is not below 720, so Top becomes 594.
                if (cursorPosition.Y + Height < workingArea.Bottom) { cursorPosition = Cursor.Position; Top = cursorPosition.Y; }
                else { cursorPosition = Cursor.Position; Top = cursorPosition.Y - Height; }
                // The four clamps pull the form back inside the working area, for example when the
                // cursor is near a screen edge.
                if (Left < workingArea.Left) { Left = workingArea.Left; }
                if (Left + Width > workingArea.Right) { Left = workingArea.Right - Width; }
                if (Top < workingArea.Top) { Top = workingArea.Top; }
                if (Top + Height > workingArea.Bottom) { Top = workingArea.Bottom - Height; }
            }
            catch (Exception)
            {
                // If an exception is thrown before positioning, the form stays where CenterScreen
                // placed it.
                lbApplicationName.Text = "Error"; pbWebBrowser.Image = SystemIcons.Application.ToBitmap();
            }

        }

        /// <summary>
        /// Clears the allow flag as well as setting the sandbox flag, so a sandbox choice never
        /// reads as allowed.
        /// </summary>
        private void RunInSandboxAndClose()
        {
            Visible = false;
            allowsValueContainer = false;
            runinsandboxValueContainer = true;

            this.Close();
        }
        /// <summary>
        /// Leaves the sandbox flag as it was; only the allow flag is set.
        /// </summary>
        private void AllowAndClose()
        {
            Visible = false;
            allowsValueContainer = true;
            Close();
        }

        private void PnBlock_Click(object sender, System.EventArgs e)
        {
            RunInSandboxAndClose();
        }

        private void PbAppIcon_Click(object sender, EventArgs e)
        {
            RunInSandboxAndClose();
        }

        private void LbBlockHeader_Click(object sender, EventArgs e)
        {
            RunInSandboxAndClose();
        }

        private void PnBlock_MouseEnter(object sender, EventArgs e)
        {
            pnBlock.BackColor = Colors.MediumGreyColor;
        }

        private void PnBlock_MouseLeave(object sender, EventArgs e)
        {
            // Moving onto a child icon or label raises MouseLeave on the panel, so the highlight
            // is kept while the cursor is still inside the panel's bounds.
            if (pnBlock.ClientRectangle.Contains(pnBlock.PointToClient(Cursor.Position))) { }
            else { pnBlock.BackColor = Colors.ButtonColor; }
        }

        private void PnAllow_Click(object sender, EventArgs e)
        {
            AllowAndClose();
        }

        private void PbWebBrowser_Click(object sender, EventArgs e)
        {
            AllowAndClose();
        }

        private void LbApplicationName_Click(object sender, EventArgs e)
        {
            AllowAndClose();
        }

        private void PnAllow_MouseEnter(object sender, EventArgs e)
        {
            pnAllow.BackColor = Colors.MediumGreyColor;
        }

        private void PnAllow_MouseLeave(object sender, EventArgs e)
        {
            if (pnAllow.ClientRectangle.Contains(pnAllow.PointToClient(Cursor.Position))) { }
            else { pnAllow.BackColor = Colors.ButtonColor; }
        }

        /// <summary>
        /// The sandbox flag is left untouched here.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            Visible = false;
            allowsValueContainer = false;
            Close();
        }

        private void BtnClose_MouseEnter(object sender, System.EventArgs e)
        {
            // Swaps the close glyph for the hover image, choosing it by the current theme;
            // MouseLeave restores the normal image.
            if (CurrentData.DarkMode) { btnClose.BackgroundImage = global::CalvaVo.Properties.Resources.closegrey; }
            else { btnClose.BackgroundImage = global::CalvaVo.Properties.Resources.closedark; }
        }

        private void BtnClose_MouseLeave(object sender, System.EventArgs e)
        {
            if (CurrentData.DarkMode) { btnClose.BackgroundImage = global::CalvaVo.Properties.Resources.closelight; }
            else { btnClose.BackgroundImage = global::CalvaVo.Properties.Resources.closegrey; }
        }

        private void Translate() // Translate itself
        {
            try
            {
                CurrentData.SetCulture();
                // With no resource manager, or on any exception, the caption and header stay as
                // set in InitializeComponent.
                if (CurrentData.RM == null) return;
                Text = Data._OI + CurrentData.RM.GetString(Data._OI);
                lbOpenWith.Text = CurrentData.RM.GetString(Data._OH);
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both panel labels sit at (26,6) and both icons at (5,5), each pair inside its own panel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MicroPrompt));
            this.btnClose = new Button();
            this.lbOpenWith = new Label();
            this.lbBlockHeader = new Label();
            this.pbAppIcon = new PictureBox();
            this.lbApplicationName = new Label();
            this.pbWebBrowser = new PictureBox();
            this.pnBlock = new Panel();
            this.pnAllow = new Panel();
            ((ISupportInitialize)(this.pbAppIcon)).BeginInit();
            ((ISupportInitialize)(this.pbWebBrowser)).BeginInit();
            this.pnBlock.SuspendLayout();
            this.pnAllow.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.BackgroundImage = global::CalvaVo.Properties.Resources.closelight;
            this.btnClose.BackgroundImageLayout = ImageLayout.Center;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnClose.Location = new Point(135, 3);
            this.btnClose.Name = "";
            this.btnClose.Size = new Size(20, 20);
            this.btnClose.TabIndex = 2;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.BtnClose_Click);
            this.btnClose.MouseEnter += new EventHandler(this.BtnClose_MouseEnter);
            this.btnClose.MouseLeave += new EventHandler(this.BtnClose_MouseLeave);
            // 
            // lbOpenWith
            // 
            this.lbOpenWith.AutoSize = true;
            this.lbOpenWith.BackColor = Color.Transparent;
            this.lbOpenWith.Font = new Font("", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbOpenWith.ForeColor = Color.White;
            this.lbOpenWith.Location = new Point(10, 3);
            this.lbOpenWith.Margin = new Padding(0);
            this.lbOpenWith.Name = "";
            this.lbOpenWith.Size = new Size(81, 20);
            this.lbOpenWith.TabIndex = 3;
            this.lbOpenWith.Text = "";
            this.lbOpenWith.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbBlockHeader
            // 
            this.lbBlockHeader.AutoSize = true;
            this.lbBlockHeader.BackColor = Color.Transparent;
            this.lbBlockHeader.ForeColor = Color.White;
            this.lbBlockHeader.Location = new Point(26, 6);
            this.lbBlockHeader.Name = "";
            this.lbBlockHeader.Size = new Size(111, 13);
            this.lbBlockHeader.TabIndex = 4;
            this.lbBlockHeader.Text = "";
            this.lbBlockHeader.Click += new EventHandler(this.LbBlockHeader_Click);
            // 
            // pbAppIcon
            // 
            this.pbAppIcon.BackColor = Color.Transparent;
            this.pbAppIcon.Location = new Point(5, 5);
            this.pbAppIcon.Name = "";
            this.pbAppIcon.Size = new Size(16, 16);
            this.pbAppIcon.TabIndex = 5;
            this.pbAppIcon.TabStop = false;
            this.pbAppIcon.Click += new EventHandler(this.PbAppIcon_Click);
            // 
            // lbApplicationName
            // 
            this.lbApplicationName.AutoSize = true;
            this.lbApplicationName.BackColor = Color.Transparent;
            this.lbApplicationName.ForeColor = Color.White;
            this.lbApplicationName.Location = new Point(26, 6);
            this.lbApplicationName.Name = "";
            this.lbApplicationName.Size = new Size(45, 13);
            this.lbApplicationName.TabIndex = 6;
            this.lbApplicationName.Text = "";
            this.lbApplicationName.Click += new EventHandler(this.LbApplicationName_Click);
            // 
            // pbWebBrowser
            // 
            this.pbWebBrowser.BackColor = Color.Transparent;
            this.pbWebBrowser.Location = new Point(5, 5);
            this.pbWebBrowser.Name = "";
            this.pbWebBrowser.Size = new Size(16, 16);
            this.pbWebBrowser.TabIndex = 7;
            this.pbWebBrowser.TabStop = false;
            this.pbWebBrowser.Click += new EventHandler(this.PbWebBrowser_Click);
            // 
            // pnBlock
            // 
            this.pnBlock.BackColor = Color.FromArgb(45, 55, 80);
            this.pnBlock.Controls.Add(this.lbBlockHeader);
            this.pnBlock.Controls.Add(this.pbAppIcon);
            this.pnBlock.Location = new Point(10, 35);
            this.pnBlock.Name = "";
            this.pnBlock.Size = new Size(138, 26);
            this.pnBlock.TabIndex = 8;
            this.pnBlock.Click += new EventHandler(this.PnBlock_Click);
            this.pnBlock.MouseEnter += new EventHandler(this.PnBlock_MouseEnter);
            this.pnBlock.MouseLeave += new EventHandler(this.PnBlock_MouseLeave);
            // 
            // pnAllow
            // 
            this.pnAllow.BackColor = Color.FromArgb(45, 55, 80);
            this.pnAllow.Controls.Add(this.lbApplicationName);
            this.pnAllow.Controls.Add(this.pbWebBrowser);
            this.pnAllow.Location = new Point(10, 70);
            this.pnAllow.Name = "";
            this.pnAllow.Size = new Size(138, 26);
            this.pnAllow.TabIndex = 9;
            this.pnAllow.Click += new EventHandler(this.PnAllow_Click);
            this.pnAllow.MouseEnter += new EventHandler(this.PnAllow_MouseEnter);
            this.pnAllow.MouseLeave += new EventHandler(this.PnAllow_MouseLeave);
            // 
            // MicroPrompt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(27, 28, 33);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(158, 106);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnAllow);
            this.Controls.Add(this.pnBlock);
            this.Controls.Add(this.lbOpenWith);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("")));
            this.Name = "";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.TopMost = true;
            this.Load += new EventHandler(this.MicroPrompt_Load);
            ((ISupportInitialize)(this.pbAppIcon)).EndInit();
            ((ISupportInitialize)(this.pbWebBrowser)).EndInit();
            this.pnBlock.ResumeLayout(false);
            this.pnBlock.PerformLayout();
            this.pnAllow.ResumeLayout(false);
            this.pnAllow.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
     }
}
