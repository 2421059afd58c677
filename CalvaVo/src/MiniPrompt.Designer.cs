using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace CalvaVo
{
    public partial class MiniPrompt
    {
        private void lblCountdown_MouseDown(object sender, MouseEventArgs e)
        {
            this.Close();
        }

        private void lblAction_MouseDown(object sender, MouseEventArgs e)
        {
            this.decision = true;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MiniPrompt_MouseEnter(object sender, EventArgs e)
        {
            this.isHovered = true;
            this.Opacity = this.baseOpacity;

            this.fadeTimer.Stop();
            this.secondsLeft = TimeoutSeconds - 1;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new CountdownUpdater(this.UpdateCountdownLabel));
            }
            else
            {
                this.UpdateCountdownLabel();
            }
        }

        private void MiniPrompt_MouseLeave(object sender, EventArgs e)
        {
            Control control = this.GetChildAtPoint(this.PointToClient(Cursor.Position));
            if (!(control != null))
            {
                this.isHovered = false;
            }
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            this.isHovered = true;
        }

        private void lblDetails_MouseEnter(object sender, EventArgs e)
        {
            this.lblDetails.Font = new Font(this.lblDetails.Font, FontStyle.Underline);
        }

        private void lblDetails_MouseLeave(object sender, EventArgs e)
        {
            this.lblDetails.Font = new Font(this.lblDetails.Font, FontStyle.Regular);
        }

        private void lblDetails_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.lblDetails.Text == CurrentData.RM.GetString(dq.bys("", 7)))
            {
                this.lblDetails.Text = CurrentData.RM.GetString(dq.bys("", 5));
                if (CurrentData.IsSignableFileType(this.processContainer.newProcess.ProcessPath))
                {
                    if (this.lblCloudResult.Visible)
                    {
                        this.pnlDetails.Height = this.lblCloudResult.Top + this.lblCloudResult.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblCloudResult.Top + this.lblCloudResult.Height + 13;
                    }
                    else
                    {
                        this.pnlDetails.Height = this.lblSignatureState.Top + this.lblSignatureState.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblSignatureState.Top + this.lblSignatureState.Height + 13;
                        this.lblFooter.Top = this.lblSignatureState.Top;
                    }
                }
                else
                {
                    this.lblSigner.Visible = false;
                    this.lblSignatureState.Visible = false;
                    if (this.lblCloudResult.Visible)
                    {
                        this.lblCloudResult.Top = this.lblSigner.Top;
                        this.pnlDetails.Height = this.lblCloudResult.Top + this.lblCloudResult.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblCloudResult.Top + this.lblCloudResult.Height + 13;
                        this.lblFooter.Top = this.lblCloudResult.Top;
                    }
                    else
                    {
                        this.pnlDetails.Height = this.lblParentPath.Top + this.lblParentPath.Height + 12;
                        this.Height = this.pnlDetails.Top + this.lblParentPath.Top + this.lblParentPath.Height + 13;
                        this.lblFooter.Top = this.lblParentPath.Top;
                    }
                }
            }
            else
            {
                this.lblDetails.Text = CurrentData.RM.GetString(dq.bys("", 4));
                this.Height = 30;
                this.isHovered = false;
            }
            this.lblAction.Left = this.lblCountdown.Left - this.lblAction.Width - 9;
            this.lblDetails.Left = this.lblAction.Left - this.lblDetails.Width - 12;
            this.PositionWindow();
        }

        private void lblAction_MouseEnter(object sender, EventArgs e)
        {
            this.lblAction.Font = new Font(this.lblAction.Font, FontStyle.Underline);
        }

        private void lblAction_MouseLeave(object sender, EventArgs e)
        {
            this.lblAction.Font = new Font(this.lblAction.Font, FontStyle.Regular);
        }

        private void lblCountdown_MouseEnter(object sender, EventArgs e)
        {
            this.isHovered = true;
        }

        private void lblHash_Click(object sender, EventArgs e)
        {
            Process.Start(dq.bys("", 6) + this.processContainer.newProcess.ProcessHash + dq.bys("", 5));
        }

        private void lblHash_MouseEnter(object sender, EventArgs e)
        {
            this.lblHash.Font = new Font(this.lblHash.Font, FontStyle.Underline);
        }

        private void lblHash_MouseLeave(object sender, EventArgs e)
        {
            this.lblHash.Font = new Font(this.lblHash.Font, FontStyle.Regular);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblCountdown = new Label();
            this.lblTitle = new Label();
            this.fadeTimer = new System.Windows.Forms.Timer(this.components);
            this.lblAction = new Label();
            this.lblDetails = new Label();
            this.btnClose = new Button();
            this.picProcessIcon = new PictureBox();
            this.lblProcessName = new Label();
            this.lblPath = new Label();
            this.lblHashCaption = new Label();
            this.lblFileSize = new Label();
            this.lblSigner = new Label();
            this.lblSignatureState = new Label();
            this.lblParentName = new Label();
            this.lblParentPath = new Label();
            this.lblCommandLine = new Label();
            this.lblHash = new Label();
            this.lblCloudResult = new Label();
            this.pnlDetails = new Panel();
            this.lblFooter = new Label();
            ((ISupportInitialize)(this.picProcessIcon)).BeginInit();
            this.pnlDetails.SuspendLayout();
            this.SuspendLayout();
            this.lblCountdown.BackColor = Color.Transparent;
            this.lblCountdown.Font = new Font(dq.bys("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCountdown.ForeColor = Color.FromArgb(75, 145, 255);
            this.lblCountdown.Location = new Point(868, 6);
            this.lblCountdown.Name = dq.bys("", 8);
            this.lblCountdown.Size = new Size(25, 17);
            this.lblCountdown.TabIndex = 50;
            this.lblCountdown.Text = dq.bys("", 8);
            this.lblCountdown.TextAlign = ContentAlignment.MiddleRight;
            this.lblCountdown.MouseDown += new MouseEventHandler(this.lblCountdown_MouseDown);
            this.lblCountdown.MouseEnter += new EventHandler(this.lblCountdown_MouseEnter);
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font(dq.bys("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTitle.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblTitle.Location = new Point(33, 6);
            this.lblTitle.Margin = new Padding(0);
            this.lblTitle.Name = dq.bys("", 5);
            this.lblTitle.Size = new Size(134, 17);
            this.lblTitle.TabIndex = 49;
            this.lblTitle.Text = dq.bys("", 0);
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.fadeTimer.Tick += new EventHandler(this.FadeTimer_Tick);
            this.lblAction.AutoSize = true;
            this.lblAction.BackColor = Color.Transparent;
            this.lblAction.Font = new Font(dq.bys("", 8), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAction.ForeColor = Color.FromArgb(75, 145, 255);
            this.lblAction.Location = new Point(830, 6);
            this.lblAction.Margin = new Padding(0);
            this.lblAction.Name = dq.bys("", 5);
            this.lblAction.Size = new Size(39, 17);
            this.lblAction.TabIndex = 51;
            this.lblAction.Text = dq.bys("", 4);
            this.lblAction.TextAlign = ContentAlignment.MiddleRight;
            this.lblAction.MouseDown += new MouseEventHandler(this.lblAction_MouseDown);
            this.lblAction.MouseEnter += new EventHandler(this.lblAction_MouseEnter);
            this.lblAction.MouseLeave += new EventHandler(this.lblAction_MouseLeave);
            this.lblDetails.AutoSize = true;
            this.lblDetails.BackColor = Color.Transparent;
            this.lblDetails.Font = new Font(dq.bys("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDetails.ForeColor = Color.FromArgb(75, 145, 255);
            this.lblDetails.Location = new Point(762, 6);
            this.lblDetails.Margin = new Padding(0);
            this.lblDetails.Name = dq.bys("", 3);
            this.lblDetails.Size = new Size(66, 17);
            this.lblDetails.TabIndex = 52;
            this.lblDetails.Text = dq.bys("", 5);
            this.lblDetails.TextAlign = ContentAlignment.MiddleRight;
            this.lblDetails.MouseDown += new MouseEventHandler(this.lblDetails_MouseDown);
            this.lblDetails.MouseEnter += new EventHandler(this.lblDetails_MouseEnter);
            this.lblDetails.MouseLeave += new EventHandler(this.lblDetails_MouseLeave);
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Image = Properties.Resources.closegrey;
            this.btnClose.Location = new Point(6, 6);
            this.btnClose.Name = dq.bys("", 7);
            this.btnClose.Size = new Size(16, 16);
            this.btnClose.TabIndex = 53;
            this.btnClose.TabStop = false;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.btnClose.MouseEnter += new EventHandler(this.btnClose_MouseEnter);
            this.picProcessIcon.Location = new Point(171, 7);
            this.picProcessIcon.Name = dq.bys("", 6);
            this.picProcessIcon.Size = new Size(16, 16);
            this.picProcessIcon.TabIndex = 54;
            this.picProcessIcon.TabStop = false;
            this.lblProcessName.AutoEllipsis = true;
            this.lblProcessName.AutoSize = true;
            this.lblProcessName.BackColor = Color.Transparent;
            this.lblProcessName.Font = new Font(dq.bys("", 6), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblProcessName.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblProcessName.Location = new Point(189, 6);
            this.lblProcessName.Margin = new Padding(0);
            this.lblProcessName.MaximumSize = new Size(571, 0);
            this.lblProcessName.Name = dq.bys("", 3);
            this.lblProcessName.Size = new Size(82, 17);
            this.lblProcessName.TabIndex = 55;
            this.lblProcessName.Text = dq.bys("", 3);
            this.lblProcessName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblPath.AutoEllipsis = true;
            this.lblPath.AutoSize = true;
            this.lblPath.BackColor = Color.Transparent;
            this.lblPath.Font = new Font(dq.bys("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPath.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblPath.Location = new Point(10, 10);
            this.lblPath.Margin = new Padding(0);
            this.lblPath.MaximumSize = new Size(880, 17);
            this.lblPath.Name = dq.bys("", 0);
            this.lblPath.Size = new Size(86, 17);
            this.lblPath.TabIndex = 56;
            this.lblPath.Text = dq.bys("", 1);
            this.lblPath.TextAlign = ContentAlignment.MiddleLeft;
            this.lblHashCaption.AutoEllipsis = true;
            this.lblHashCaption.AutoSize = true;
            this.lblHashCaption.BackColor = Color.Transparent;
            this.lblHashCaption.Font = new Font(dq.bys("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblHashCaption.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblHashCaption.Location = new Point(10, 35);
            this.lblHashCaption.Margin = new Padding(0);
            this.lblHashCaption.MaximumSize = new Size(880, 17);
            this.lblHashCaption.Name = dq.bys("", 5);
            this.lblHashCaption.Size = new Size(87, 17);
            this.lblHashCaption.TabIndex = 57;
            this.lblHashCaption.Text = dq.bys("", 7);
            this.lblHashCaption.TextAlign = ContentAlignment.MiddleLeft;
            this.lblFileSize.AutoEllipsis = true;
            this.lblFileSize.AutoSize = true;
            this.lblFileSize.BackColor = Color.Transparent;
            this.lblFileSize.Font = new Font(dq.bys("", 7), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblFileSize.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblFileSize.Location = new Point(10, 85);
            this.lblFileSize.Margin = new Padding(0);
            this.lblFileSize.MaximumSize = new Size(880, 17);
            this.lblFileSize.Name = dq.bys("", 0);
            this.lblFileSize.Size = new Size(56, 17);
            this.lblFileSize.TabIndex = 58;
            this.lblFileSize.Text = dq.bys("", 2);
            this.lblFileSize.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSigner.AutoEllipsis = true;
            this.lblSigner.AutoSize = true;
            this.lblSigner.BackColor = Color.Transparent;
            this.lblSigner.Font = new Font(dq.bys("", 5), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblSigner.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblSigner.Location = new Point(10, 160);
            this.lblSigner.Margin = new Padding(0);
            this.lblSigner.MaximumSize = new Size(880, 17);
            this.lblSigner.Name = dq.bys("", 7);
            this.lblSigner.Size = new Size(64, 17);
            this.lblSigner.TabIndex = 59;
            this.lblSigner.Text = dq.bys("", 2);
            this.lblSigner.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSignatureState.AutoEllipsis = true;
            this.lblSignatureState.AutoSize = true;
            this.lblSignatureState.BackColor = Color.Transparent;
            this.lblSignatureState.Font = new Font(dq.bys("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblSignatureState.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblSignatureState.Location = new Point(10, 185);
            this.lblSignatureState.Margin = new Padding(0);
            this.lblSignatureState.MaximumSize = new Size(880, 17);
            this.lblSignatureState.Name = dq.bys("", 2);
            this.lblSignatureState.Size = new Size(153, 17);
            this.lblSignatureState.TabIndex = 60;
            this.lblSignatureState.Text = dq.bys("", 0);
            this.lblSignatureState.TextAlign = ContentAlignment.MiddleLeft;
            this.lblParentName.AutoEllipsis = true;
            this.lblParentName.AutoSize = true;
            this.lblParentName.BackColor = Color.Transparent;
            this.lblParentName.Font = new Font(dq.bys("", 4), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblParentName.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblParentName.Location = new Point(10, 110);
            this.lblParentName.Margin = new Padding(0);
            this.lblParentName.MaximumSize = new Size(880, 17);
            this.lblParentName.Name = dq.bys("", 4);
            this.lblParentName.Size = new Size(98, 17);
            this.lblParentName.TabIndex = 61;
            this.lblParentName.Text = dq.bys("", 0);
            this.lblParentName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblParentPath.AutoEllipsis = true;
            this.lblParentPath.AutoSize = true;
            this.lblParentPath.BackColor = Color.Transparent;
            this.lblParentPath.Font = new Font(dq.bys("", 7), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblParentPath.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblParentPath.Location = new Point(10, 135);
            this.lblParentPath.Margin = new Padding(0);
            this.lblParentPath.MaximumSize = new Size(880, 17);
            this.lblParentPath.Name = dq.bys("", 4);
            this.lblParentPath.Size = new Size(128, 17);
            this.lblParentPath.TabIndex = 62;
            this.lblParentPath.Text = dq.bys("", 6);
            this.lblParentPath.TextAlign = ContentAlignment.MiddleLeft;
            this.lblCommandLine.AutoEllipsis = true;
            this.lblCommandLine.AutoSize = true;
            this.lblCommandLine.BackColor = Color.Transparent;
            this.lblCommandLine.Font = new Font(dq.bys("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCommandLine.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblCommandLine.Location = new Point(10, 60);
            this.lblCommandLine.Margin = new Padding(0);
            this.lblCommandLine.MaximumSize = new Size(880, 17);
            this.lblCommandLine.Name = dq.bys("", 2);
            this.lblCommandLine.Size = new Size(95, 17);
            this.lblCommandLine.TabIndex = 63;
            this.lblCommandLine.Text = dq.bys("", 5);
            this.lblCommandLine.TextAlign = ContentAlignment.MiddleLeft;
            this.lblHash.AutoEllipsis = true;
            this.lblHash.AutoSize = true;
            this.lblHash.BackColor = Color.Transparent;
            this.lblHash.Font = new Font(dq.bys("", 2), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblHash.ForeColor = Color.FromArgb(32, 34, 46);
            this.lblHash.Location = new Point(97, 35);
            this.lblHash.Margin = new Padding(0);
            this.lblHash.Name = dq.bys("", 3);
            this.lblHash.Size = new Size(38, 17);
            this.lblHash.TabIndex = 64;
            this.lblHash.Text = dq.bys("", 6);
            this.lblHash.TextAlign = ContentAlignment.MiddleLeft;
            this.lblHash.Click += new EventHandler(this.lblHash_Click);
            this.lblHash.MouseEnter += new EventHandler(this.lblHash_MouseEnter);
            this.lblHash.MouseLeave += new EventHandler(this.lblHash_MouseLeave);
            this.lblCloudResult.AutoEllipsis = true;
            this.lblCloudResult.AutoSize = true;
            this.lblCloudResult.BackColor = Color.Transparent;
            this.lblCloudResult.Font = new Font(dq.bys("", 3), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCloudResult.ForeColor = Color.FromArgb(108, 80, 245);
            this.lblCloudResult.Location = new Point(10, 210);
            this.lblCloudResult.Margin = new Padding(0);
            this.lblCloudResult.MaximumSize = new Size(880, 17);
            this.lblCloudResult.Name = dq.bys("", 7);
            this.lblCloudResult.Size = new Size(153, 17);
            this.lblCloudResult.TabIndex = 65;
            this.lblCloudResult.Text = dq.bys("", 0);
            this.lblCloudResult.TextAlign = ContentAlignment.MiddleLeft;
            this.pnlDetails.BackColor = Color.White;
            this.pnlDetails.Controls.Add(this.lblFooter);
            this.pnlDetails.Controls.Add(this.lblCloudResult);
            this.pnlDetails.Controls.Add(this.lblSignatureState);
            this.pnlDetails.Controls.Add(this.lblSigner);
            this.pnlDetails.Controls.Add(this.lblParentPath);
            this.pnlDetails.Controls.Add(this.lblParentName);
            this.pnlDetails.Controls.Add(this.lblFileSize);
            this.pnlDetails.Controls.Add(this.lblCommandLine);
            this.pnlDetails.Controls.Add(this.lblHash);
            this.pnlDetails.Controls.Add(this.lblHashCaption);
            this.pnlDetails.Controls.Add(this.lblPath);
            this.pnlDetails.Location = new Point(1, 30);
            this.pnlDetails.Name = dq.bys("", 8);
            this.pnlDetails.Size = new Size(898, 239);
            this.pnlDetails.TabIndex = 66;
            this.lblFooter.BackColor = Color.Transparent;
            this.lblFooter.Font = new Font(dq.bys("", 0), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblFooter.ForeColor = Color.FromArgb(119, 121, 138);
            this.lblFooter.Location = new Point(811, 210);
            this.lblFooter.Name = dq.bys("", 7);
            this.lblFooter.Size = new Size(77, 17);
            this.lblFooter.TabIndex = 66;
            this.lblFooter.Text = dq.bys("", 3);
            this.lblFooter.TextAlign = ContentAlignment.MiddleRight;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(244, 244, 247);
            this.BackgroundImageLayout = ImageLayout.Center;
            base.ClientSize = new Size(900, 270);
            this.ControlBox = false;
            base.Controls.Add(this.pnlDetails);
            base.Controls.Add(this.lblProcessName);
            base.Controls.Add(this.picProcessIcon);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.lblDetails);
            base.Controls.Add(this.lblAction);
            base.Controls.Add(this.lblCountdown);
            base.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = dq.bys("", 3);
            this.Opacity = 0.95;
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.Manual;
            this.Text = dq.bys("", 3);
            base.TopMost = true;
            base.Load += new EventHandler(this.MiniPrompt_Load);
            this.Paint += new PaintEventHandler(this.MiniPrompt_Paint);
            this.MouseEnter += new EventHandler(this.MiniPrompt_MouseEnter);
            this.MouseLeave += new EventHandler(this.MiniPrompt_MouseLeave);
            ((ISupportInitialize)(this.picProcessIcon)).EndInit();
            this.pnlDetails.ResumeLayout(false);
            this.pnlDetails.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                base.Dispose(disposing);
            }
            else
            {
                if (this.components != null)
                {
                    this.countdownTimer.Dispose();
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
        }

    }
}
