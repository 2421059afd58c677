/*
 * Shows a borderless, draggable window where a user registers in one of two ways, or picks the
 * interface language. The pro path takes an email or product key plus a password; the free path
 * takes an email alone. Each path checks connectivity and input, disables the buttons, logs out
 * any current VoodooAPI session and then logs in. On success it sets DialogResult to OK, and the
 * caller can then read Username and Password, whose answers depend on the isFreeUser flag that the
 * pro path clears. The free path also compares SQL.CheckTrial's result with two fixed dates and
 * with Utilities.GetNistTime before logging in. Choosing a language stores its code through CSM
 * and reruns ApplyLanguage, which relabels the controls and refits the window height.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using CyberLock.API.Entities;

namespace CalvaVo
{
    internal partial class LoginDialog : Form
    {
        private string email;
        private string regCode;
        /// <summary>
        /// When true, Exit asks a Yes/No question first. Only an answer other than Yes deletes
        /// Registration.bin and closes the dialog.
        /// </summary>
        private bool showClosingPrompt;
        /// <summary>
        /// Holds the string returned by the last login call. Any non-empty value is treated as a
        /// failed login.
        /// </summary>
        private string loginError;
        /// <summary>
        /// Drag state shared by the form's mouse handlers and by those of both heading labels, so a
        /// drag can start on any of them.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Distance from the window's left and top edges to the cursor, in screen coordinates,
        /// captured when the mouse button goes down.
        /// </summary>
        private int dragOffsetX;
        private int dragOffsetY;
        private IContainer components;
        internal Panel pnProUser;
        internal TextBox txtProEmail;
        internal TextBox txtProPassword;
        internal Button btnRegisterPro;
        internal Label lbProError;
        internal Label lbPassword;
        internal Label lbEmailPro;
        internal Button btnPurchaseLicense;
        internal Label lbFreeError;
        internal Label lbEmailFree;
        internal Button btnRegisterFree;
        internal TextBox txtFreeEmail;
        internal Button btnExit;
        internal Label lbProRegistration;
        internal Label lbRegistration;
        internal Label lbInstructions;
        internal Panel pnFreeUser;
        internal PictureBox pbFlag;
        internal ComboBox cbbUILanguage;
        /// <summary>
        /// Starts true, so Username and Password report the free entry until RegisterPro gets past
        /// a successful login.
        /// </summary>
        private bool isFreeUser = true;

        internal LoginDialog(string _Email, string _RegCode, bool _ShowClosingPrompt)
        {
            // ApplyLanguage must run after InitializeComponent because it writes text into the
            // controls created there.
            InitializeComponent();
            ApplyLanguage();
            email = _Email;
            regCode = _RegCode;
            showClosingPrompt = _ShowClosingPrompt;
        }
        
        private void LoginDialog_Load(object sender, EventArgs e)
        {
            // Rebuilds the instructions from two looked-up strings separated by a blank line, so
            // the label's auto-sized height reflects the current text before the window is fitted
            // to it.
            lbInstructions.Text = CurrentData.RM.GetString("LoginDialog_FormLoad_Text")
                + Environment.NewLine + Environment.NewLine
                + CurrentData.RM.GetString("LoginDialog_pnEmptyPasswordRegistration_Text");
            // The label auto-sizes at a fixed width of 583, so only its height changes. With Top
            // 408 and Height 20 the window becomes 408 + 20 + 22 = 450 high.
            Height = lbInstructions.Top + lbInstructions.Height + 22;

            // The clip region starts at (1, 1) and is two pixels shorter than the control. This
            // hides the combo box's top row, bottom row and left column of pixels while keeping
            // the right edge.
            cbbUILanguage.Region = new Region(new Rectangle(1, 1, cbbUILanguage.Width, cbbUILanguage.Height - 2));
            // InitializeComponent leaves Opacity at 0, so the window stays invisible until the
            // text and height above are settled.
            Opacity = 1;
        }

        private void LoginDialog_Shown(object sender, EventArgs e)
        {
            // TopMost brings the window to the front for a short time and is cleared again by the
            // timer below.
            TopMost = true;

            // This is a Windows Forms timer, so Tick runs on the UI thread and may touch controls
            // directly.
            var timer = new Timer { Interval = 250 };
            timer.Tick += delegate
            {
                // Stopping and disposing the timer first makes it fire only once.
                timer.Stop();
                timer.Dispose();

                // Returning here keeps the handler from touching a form that has already been torn
                // down.
                if (IsDisposed || !IsHandleCreated) return; // IsDisposed may be true if user closed form before timer ticks

                NativeInput.ClickControl(txtProEmail);
                // Clearing TopMost afterwards keeps the dialog from staying above other windows
                // once it has focus.
                TopMost = false;
            };
            timer.Start();
        }

        private void LoginDialog_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void RegisterFree()
        {
            try
            {
                // The checks run in a fixed order: connection, empty email, email format, trial
                // state, then the login. The first check that fails shows its message and returns.
                if (!Utilities.CheckForInternetConnection(3000))
                {
                    MessageBox.Show(
                        $"{CurrentData.RM.GetString("Message_Connection_Unavailable2")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("Message_ContactSupport")}",
                        "Suspicious", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    lbFreeError.Text = CurrentData.RM.GetString("Message_NoEmail");
                    lbFreeError.Show();
                    txtFreeEmail.Focus();
                    return;
                }

                // The empty check comes before IsValidEmail so that a blank box gets the no-email
                // message instead of the invalid-format one.
                if (string.IsNullOrEmpty(txtFreeEmail.Text))
                {
                    lbFreeError.Text = CurrentData.RM.GetString("Message_NoEmail");
                    lbFreeError.Show();
                    txtFreeEmail.Focus();
                    return;
                }
                            
                if (!IsValidEmail(txtFreeEmail.Text))
                {
                    lbFreeError.Text = CurrentData.RM.GetString("Message_Invalid");
                    lbFreeError.Show();
                    txtFreeEmail.Focus();
                    return;
                }
                
                var TrialExpireTime = SQL.CheckTrial(CurrentData.MachineName, CurrentData.MachineId.ToString());

                // An exact match with this fixed date leads to SQL.CreateTrial for this machine,
                // and the flow then continues to the login.
                if (TrialExpireTime == DateTime.Parse("1/1/2022", CultureInfo.InvariantCulture))
                {
                    SQL.CreateTrial(CurrentData.MachineName, CurrentData.MachineId.ToString());
                }
                else if (TrialExpireTime == DateTime.Parse("1/1/2000", CultureInfo.InvariantCulture))
                {
                    // For the other fixed date, a No answer ends the whole process with exit code
                    // -1. A Yes answer falls through to the login.
                    if (MessageBox.Show($"{CurrentData.RM.GetString("RegistrationBlocked")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("SyncSystemClock_Message_Confirm")}",
                            CurrentData.RM.GetString("SyncSystemClock"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        Environment.Exit(-1);
                }
                else if (TrialExpireTime < Utilities.GetNistTime())
                {
                    if (MessageBox.Show($"{CurrentData.RM.GetString("Registration_Message_WantToRegister")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("SyncSystemClock")}",
                            CurrentData.RM.GetString("Registration_Message_TrialPeriod"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        Process.Start("http://www.product-store.example/purchase");
                    return;
                }

                // Buttons, including Exit, stay disabled from here until a failure re-enables them
                // or the dialog closes. This prevents a second submission while the login is in
                // progress.
                DisableControls();

                // Any existing session is ended first, so the login below starts from a logged-out
                // state.
                if (VoodooAPI.Instance.IsUserLoggedIn)
                    VoodooAPI.Instance.Logout();

                loginError = VoodooAPI.LoginFree(txtFreeEmail.Text);

                if (!string.IsNullOrEmpty(loginError))
                {
                    lbFreeError.Text = CurrentData.RM.GetString("LoginDialog_btnRegisterFree_Click_Message1");
                    lbFreeError.Show();
                    txtFreeEmail.Focus();
                    EnableControls();
                    return;
                }

                // Setting DialogResult closes a dialog that was shown modally and hands OK back to
                // the caller.
                if (VoodooAPI.Instance.IsUserLoggedIn)
                {
                    lbFreeError.ForeColor = Colors.BlueTextColor;
                    lbFreeError.Text = CurrentData.RM.GetString("Message_Invalid");
                    lbFreeError.Show();
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // This branch covers a login that returned no error but left no active
                    // session. It re-enables the buttons and names the entered address in the
                    // message.
                    EnableControls();
                    MessageBox.Show($"{CurrentData.RM.GetString("LoginDialog_btnRegisterFree_Click_Message1")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("LoginDialog_btnRegisterFree_Click_Message2")}\"{txtFreeEmail.Text}\"{CurrentData.RM.GetString("LoginDialog_btnRegisterFree_Click_Message3")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("Message_ContactSupport")}",
                        CurrentData.RM.GetString("Message_Invalid"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception Exception)
            {
                // Exceptions are logged under the code LF-01 and are not rethrown, so the dialog
                // stays open.
                CSM.Get().WriteEventLogEntry("General error - LF-01", "LF-01" + Environment.NewLine + Exception.Message + Environment.NewLine + Exception.StackTrace, 1, 100);
            }
        }

        /// <summary>
        /// Returns true only when every check passes and no exception occurs. Both callers ignore
        /// the result, and a successful login is signalled through DialogResult instead.
        /// </summary>
        private bool RegisterPro()
        {
            bool Bool;

            try
            {
                if (!Utilities.CheckForInternetConnection(3000))
                {
                    MessageBox.Show(
                        $"{CurrentData.RM.GetString("Message_Connection_Unavailable2")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("Message_ContactSupport")}",
                        "Suspicious", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    lbProError.Text = CurrentData.RM.GetString("Message_EmptyPassword");
                    lbProError.Show();
                    txtProPassword.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(txtProEmail.Text))
                {
                    lbProError.Text = CurrentData.RM.GetString("Message_NoEmail");
                    lbProError.Show();
                    txtProEmail.Focus();
                    return false;
                }
                else if (string.IsNullOrEmpty(txtProPassword.Text) && !CurrentData.UsingProductKey(txtProEmail.Text))
                {
                    lbProError.Text = CurrentData.RM.GetString("Message_EmptyPassword");
                    lbProError.Show();
                    txtProPassword.Focus();
                    return false;
                }
                
                DisableControls();

                if (VoodooAPI.Instance.IsUserLoggedIn)
                    VoodooAPI.Instance.Logout();


                // For a product key, the literal "NoPassword" is sent in place of a password.
                // Password() returns the same value.
                if (CurrentData.UsingProductKey(txtProEmail.Text))
                    loginError = VoodooAPI.LoginPro(txtProEmail.Text, "NoPassword", CurrentData.CyberLockURL);
                else
                    loginError = VoodooAPI.LoginPro(txtProEmail.Text, txtProPassword.Text, CurrentData.CyberLockURL);

                if (!string.IsNullOrEmpty(loginError))
                {
                    lbProError.Text = CurrentData.RM.GetString("Message_EmptyPassword");
                    lbProError.Show();
                    txtProEmail.Focus();
                    MessageBox.Show($"{CurrentData.RM.GetString("Message_NotOnline")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("Message_ContactSupport")}",
                        CurrentData.RM.GetString("Message_PurchaseConfirmation"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    CSM.Get().WriteEventLogEntry("General error - LP-01", "LP-01 \r\n" + loginError, 1, 100);
                    EnableControls();
                    return false;
                }

                // The flag is cleared as soon as the login succeeds, before the expiry and
                // quantity checks. After that point Username and Password report the pro fields,
                // even if a later check rejects the account.
                isFreeUser = false;

                var AccountData = VoodooAPI.GetAccountData(true);

                var CurrentTime = Utilities.GetNistTime();
                var ExpireTime = AccountData.DateExpires;

                // A null expiry date skips this check. Otherwise the account is rejected once the
                // time from GetNistTime is past DateExpires.
                if (AccountData.DateExpires != null && CurrentTime > ExpireTime)
                {
                    lbProError.Text = CurrentData.RM.GetString("Message_Invalid_Product_Key");
                    lbProError.Show();
                    txtProEmail.Focus();
                    MessageBox.Show($"{CurrentData.RM.GetString("Message_LicenseExpired")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("Message_ContactSupport")}",
                        CurrentData.RM.GetString("Message_PurchaseConfirmation"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    EnableControls();
                    return false;
                }

                // Only a strictly larger Quantity is rejected. For example, 5 of 5 passes and 6 of
                // 5 fails.
                if (AccountData.Quantity > AccountData.MaxQuantity)
                {
                    lbProError.Text = CurrentData.RM.GetString("LoginDialog_btnRegisterPro_Click_ExceedRegistration");
                    lbProError.Show();
                    txtProEmail.Focus();
                    MessageBox.Show($"{CurrentData.RM.GetString("LoginDialog_btnRegisterPro_Click_ExceedRegistrationWarning")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("Message_ContactSupport")}",
                        CurrentData.RM.GetString("LoginDialog_btnRegisterPro_Click_ExceedRegistration"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    EnableControls();
                    return false;
                }

                if (VoodooAPI.Instance.IsUserLoggedIn)
                {
                    lbProError.ForeColor = Colors.BlueTextColor;
                    lbProError.Text = CurrentData.RM.GetString("Message_Ready");
                    lbProError.Show();
                    // The device is registered only while a session is active, and just before the
                    // dialog is closed with OK.
                    VoodooAPI.RegisterDevice();
                    DialogResult = DialogResult.OK;
                }

                Bool = true;
            }
            catch (Exception Exception)
            {
                // Exceptions are logged under the code LP-02 and make the method return false.
                CSM.Get().WriteEventLogEntry("General error - LP-02", "LP-02" + Environment.NewLine + Exception.Message + Environment.NewLine + Exception.StackTrace, 1, 100);
                Bool = false;
            }

            return Bool;
        }

        /// <summary>
        /// Every failure branch that returns after a login attempt calls EnableControls to undo
        /// this. The success path leaves the buttons disabled because the dialog closes.
        /// </summary>
        private void DisableControls()
        {
            btnRegisterFree.Enabled = false;
            btnRegisterPro.Enabled = false;
            btnPurchaseLicense.Enabled = false;
            btnExit.Enabled = false;
            Cursor = Cursors.WaitCursor;
        }

        private void EnableControls()
        {
            btnRegisterFree.Enabled = true;
            btnRegisterPro.Enabled = true;
            btnPurchaseLicense.Enabled = true;
            btnExit.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Read by the caller after the dialog ends. It returns whichever email box belongs to the
        /// path that last cleared or kept isFreeUser.
        /// </summary>
        internal string Username()
        {
            if (isFreeUser)
                return txtFreeEmail.Text;
            else
                return txtProEmail.Text;
        }

        /// <summary>
        /// Returns null for the free path, "NoPassword" when the pro entry is a product key, and
        /// otherwise the typed password. This matches what RegisterPro sent to LoginPro.
        /// </summary>
        internal string Password()
        {
            if (isFreeUser)
                return null;

            if (CurrentData.UsingProductKey(txtProEmail.Text))
                return "NoPassword";

            return txtProPassword.Text;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {

            if (showClosingPrompt)
            {
                if (MessageBox.Show($"{CurrentData.RM.GetString("Registration_BeforeUse")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("LoginDialog_FormLoad_Text")}{Environment.NewLine}{Environment.NewLine}{CurrentData.RM.GetString("Registration_BeforeUse")}",
                    CurrentData.RM.GetString("Registration_BeforeUse"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    // The file is looked up by a relative name, so it resolves against the
                    // process's current directory.
                    if (File.Exists("Registration.bin")) File.Delete("Registration.bin");
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void btnRegisterPro_Click(object sender, EventArgs e)
        {
            RegisterPro();
        }

        private void txtProEmail_Leave(object sender, EventArgs e)
        {
            // Trimming here means UsingProductKey and the later login both see the address without
            // surrounding spaces.
            txtProEmail.Text = txtProEmail.Text.Trim();

            if (CurrentData.UsingProductKey(txtProEmail.Text))
            {
                // For a product key the password box is emptied and disabled. RegisterPro still
                // checks UsingProductKey itself instead of relying on this state.
                txtProPassword.Text = null;
                txtProPassword.Enabled = false;
            }
            else
                txtProPassword.Enabled = true;
        }

        private void txtProPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key submits. Every other key is left to the text box.
            if (e.KeyCode != Keys.Return) return;

            RegisterPro();
        }

        private void btnRegisterFree_Click(object sender, EventArgs e)
        {
            RegisterFree();
        }

        private void txtFreeEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;

            RegisterFree();
        }

        private bool IsValidEmail(string emailAddress)
        {
            try
            {
                MailAddress mailAddress = new MailAddress(emailAddress);

                return mailAddress.Address.Equals(emailAddress);
            }
            catch
            {
                return false;
            }
        }

        private void btnPurchaseLicense_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.product-store.example/purchase");
        }

        #region Dialog Move
        private void LoginDialog_MouseDown(object sender, MouseEventArgs e)
        {
            isDragging = true;
            // Cursor.Position is in screen coordinates, so the same arithmetic works whether the
            // press lands on the form or on a label. With Left at 100 and the cursor at 150 the
            // offset is 50, and moving the cursor to 300 puts Left at 250.
            dragOffsetX = Cursor.Position.X - Left;
            dragOffsetY = Cursor.Position.Y - Top;
        }

        private void LoginDialog_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragging) return;

            Left = Cursor.Position.X - dragOffsetX;
            Top = Cursor.Position.Y - dragOffsetY;
        }

        private void LoginDialog_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }

        /// <summary>
        /// The rectangle is one pixel smaller than the client area because DrawRectangle includes
        /// the far edge. With a width of 626, the right line lands on x 625, inside the window.
        /// </summary>
        private void LoginDialog_Paint(object sender, PaintEventArgs e)
        {
            // The borderless window draws its own frame.
            using (Pen pen = new Pen(Color.FromArgb(119, 121, 138), 1f))
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        /// <summary>
        /// Repeats the form's drag logic so that pressing on this heading also moves the window.
        /// </summary>
        private void lbProRegistration_MouseDown(object sender, MouseEventArgs e)
        {
            isDragging = true;
            dragOffsetX = Cursor.Position.X - Left;
            dragOffsetY = Cursor.Position.Y - Top;
        }

        private void lbProRegistration_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragging) return;

            Left = Cursor.Position.X - dragOffsetX;
            Top = Cursor.Position.Y - dragOffsetY;
        }

        private void lbProRegistration_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }

        /// <summary>
        /// Same drag logic for the free heading, using the same shared fields.
        /// </summary>
        private void lbRegistration_MouseDown(object sender, MouseEventArgs e)
        {
            isDragging = true;
            dragOffsetX = Cursor.Position.X - Left;
            dragOffsetY = Cursor.Position.Y - Top;
        }

        private void lbRegistration_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragging) return;

            Left = Cursor.Position.X - dragOffsetX;
            Top = Cursor.Position.Y - dragOffsetY;
        }

        private void lbRegistration_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }
        #endregion

        /// <summary>
        /// Calls CurrentData.SetCulture before any lookup, and relabels only when CurrentData.RM is
        /// not null. The height is recomputed because the instructions text, and with it the
        /// label's height, changes between languages.
        /// </summary>
        private void ApplyLanguage()
        {
            try
            {
                CurrentData.SetCulture();

                if (CurrentData.RM != null)
                {

                    btnRegisterPro.Text = CurrentData.RM.GetString("LoginDialog_pnRegistrationForm_Title");
                    lbProError.Text = CurrentData.RM.GetString("LoginDialog_pnRegistrationForm_Title");
                    lbPassword.Text = CurrentData.RM.GetString("LoginDialog_pnRegistrationForm_Password");
                    lbEmailPro.Text = CurrentData.RM.GetString("LoginDialog_pnRegistrationForm_Email");
                    btnPurchaseLicense.Text = CurrentData.RM.GetString("LoginDialog_pnEmptyRegistration_Button");
                    lbFreeError.Text = CurrentData.RM.GetString("LoginDialog_pnRegistrationForm_Email");
                    lbEmailFree.Text = CurrentData.RM.GetString("LoginDialog_pnEmptyRegistration_Title");
                    btnRegisterFree.Text = CurrentData.RM.GetString("LoginDialog_btnRegisterEmpty_Text");
                    lbProRegistration.Text = CurrentData.RM.GetString("LoginDialog_pnRegistrationForm_Title");
                    lbRegistration.Text = CurrentData.RM.GetString("LoginDialog_pnEmptyRegistration_Title");
                    lbInstructions.Text = CurrentData.RM.GetString("LoginDialog_FormLoad_Text")
                        + Environment.NewLine + Environment.NewLine
                        + CurrentData.RM.GetString("LoginDialog_pnEmptyPasswordRegistration_Text");
                    Text = CurrentData.RM.GetString("Registration_Form_Title");
                    Height = lbInstructions.Top + lbInstructions.Height + 22;
                }
            }
            catch (Exception Exception)
            {
                // Failures are logged under the code L-03, and the controls keep whatever text
                // they had.
                CSM.Get().WriteEventLogEntry("General error - L-03", "L-03" + Environment.NewLine + Exception.Message + Environment.NewLine + Exception.StackTrace, 1, 100);
            }
        }

        private void cbbUILanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so the method does nothing.
            if (cbbUILanguage.SelectedIndex == -1) return;

            // This default is kept only if the index matches none of the cases below.
            var languageCode = "en-US";
            
            // Each case number must match the position of its name in the Items list set in
            // InitializeComponent. Reordering one without the other pairs the wrong flag and code.
            switch (cbbUILanguage.SelectedIndex)
            {
                case 0: pbFlag.BackgroundImage = Properties.Resources.flag_bg_BG; languageCode = DefaultLanguages.Bulgarian; break;
                case 1: pbFlag.BackgroundImage = Properties.Resources.flag_zh_CN; languageCode = DefaultLanguages.Chinese; break;
                case 2: pbFlag.BackgroundImage = Properties.Resources.flag_cs_CZ; languageCode = DefaultLanguages.Czech; break;
                case 3: pbFlag.BackgroundImage = Properties.Resources.flag_da_DK; languageCode = DefaultLanguages.Danish; break;
                case 4: pbFlag.BackgroundImage = Properties.Resources.flag_nl_NL; languageCode = DefaultLanguages.Dutch; break;
                case 5: pbFlag.BackgroundImage = Properties.Resources.flag_en_US; languageCode = DefaultLanguages.English; break;
                case 6: pbFlag.BackgroundImage = Properties.Resources.flag_et_EE; languageCode = DefaultLanguages.Estonian; break;
                case 7: pbFlag.BackgroundImage = Properties.Resources.flag_fi_FI; languageCode = DefaultLanguages.Finnish; break;
                case 8: pbFlag.BackgroundImage = Properties.Resources.flag_fr_FR; languageCode = DefaultLanguages.French; break;
                case 9: pbFlag.BackgroundImage = Properties.Resources.flag_de_DE; languageCode = DefaultLanguages.German; break;
                case 10: pbFlag.BackgroundImage = Properties.Resources.flag_el_GR; languageCode = DefaultLanguages.Greek; break;
                case 11: pbFlag.BackgroundImage = Properties.Resources.flag_hu_HU; languageCode = DefaultLanguages.Hungarian; break;
                case 12: pbFlag.BackgroundImage = Properties.Resources.flag_it_IT; languageCode = DefaultLanguages.Italian; break;
                case 13: pbFlag.BackgroundImage = Properties.Resources.flag_ja_JP; languageCode = DefaultLanguages.Japanese; break;
                case 14: pbFlag.BackgroundImage = Properties.Resources.flag_ko_KR; languageCode = DefaultLanguages.Korean; break;
                case 15: pbFlag.BackgroundImage = Properties.Resources.flag_lv_LV; languageCode = DefaultLanguages.Latvian; break;
                case 16: pbFlag.BackgroundImage = Properties.Resources.flag_lt_LT; languageCode = DefaultLanguages.Lithuanian; break;
                case 17: pbFlag.BackgroundImage = Properties.Resources.flag_pl_PL; languageCode = DefaultLanguages.Polish; break;
                case 18: pbFlag.BackgroundImage = Properties.Resources.flag_pt_PT; languageCode = DefaultLanguages.Portuguese; break;
                case 19: pbFlag.BackgroundImage = Properties.Resources.flag_pt_BR; languageCode = DefaultLanguages.PortugueseBrazil; break;
                case 20: pbFlag.BackgroundImage = Properties.Resources.flag_ro_RO; languageCode = DefaultLanguages.Romanian; break;
                case 21: pbFlag.BackgroundImage = Properties.Resources.flag_ru_RU; languageCode = DefaultLanguages.Russian; break;
                case 22: pbFlag.BackgroundImage = Properties.Resources.flag_sk_SK; languageCode = DefaultLanguages.Slovak; break;
                case 23: pbFlag.BackgroundImage = Properties.Resources.flag_sl_SI; languageCode = DefaultLanguages.Slovenian; break;
                case 24: pbFlag.BackgroundImage = Properties.Resources.flag_es_ES; languageCode = DefaultLanguages.Spanish; break;
                case 25: pbFlag.BackgroundImage = Properties.Resources.flag_sv_SE; languageCode = DefaultLanguages.Swedish; break;
                case 26: pbFlag.BackgroundImage = Properties.Resources.flag_tr_TR; languageCode = DefaultLanguages.Turkish; break;
                case 27: pbFlag.BackgroundImage = Properties.Resources.flag_uk_UA; languageCode = DefaultLanguages.Ukrainian; break;
            }
            
            // The chosen code is written through CSM before ApplyLanguage runs
            // CurrentData.SetCulture and relabels the controls.
            CSM.Get().WriteHKLMRegistryValue("Software\\AreDvIcS", "LkjffLKJA2#cnD", languageCode, 1);

            ApplyLanguage();
        }

        #region Button
        private void btnExit_MouseEnter(object sender, EventArgs e)
        {
            // Swaps the close button image on hover. MouseLeave restores the default image that
            // InitializeComponent sets.
            btnExit.BackgroundImage = Properties.Resources.closegrey;
        }
        private void btnExit_MouseLeave(object sender, EventArgs e)
        {
            btnExit.BackgroundImage = Properties.Resources.closelight;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the components container when the form is disposed explicitly, and the base
            // class then disposes the controls.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires every control. The form starts with Opacity 0 and no border, and its
        /// Load, Shown, Paint and mouse events are hooked up at the end. The language list defined
        /// here fixes the indexes used by cbbUILanguage_SelectedIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginDialog));
            this.pnProUser = new Panel();
            this.txtProEmail = new TextBox();
            this.txtProPassword = new TextBox();
            this.btnRegisterPro = new Button();
            this.lbProError = new Label();
            this.lbPassword = new Label();
            this.lbEmailPro = new Label();
            this.btnPurchaseLicense = new Button();
            this.lbFreeError = new Label();
            this.lbEmailFree = new Label();
            this.btnRegisterFree = new Button();
            this.txtFreeEmail = new TextBox();
            this.btnExit = new Button();
            this.lbProRegistration = new Label();
            this.lbRegistration = new Label();
            this.lbInstructions = new Label();
            this.pnFreeUser = new Panel();
            this.pbFlag = new PictureBox();
            this.cbbUILanguage = new ComboBox();
            this.pnProUser.SuspendLayout();
            this.pnFreeUser.SuspendLayout();
            ((ISupportInitialize)this.pbFlag).BeginInit();
            this.SuspendLayout();
            // 
            // pnProUser
            // 
            this.pnProUser.BackColor = Color.FromArgb(32, 34, 46);
            this.pnProUser.Controls.Add(this.txtProEmail);
            this.pnProUser.Controls.Add(this.txtProPassword);
            this.pnProUser.Controls.Add(this.btnRegisterPro);
            this.pnProUser.Controls.Add(this.lbProError);
            this.pnProUser.Controls.Add(this.lbPassword);
            this.pnProUser.Controls.Add(this.lbEmailPro);
            this.pnProUser.Location = new Point(20, 140);
            this.pnProUser.Margin = new Padding(2);
            this.pnProUser.Name = "pnProUser";
            this.pnProUser.Size = new Size(273, 246);
            this.pnProUser.TabIndex = 107;
            // 
            // txtProEmail
            // 
            this.txtProEmail.BackColor = Color.FromArgb(32, 34, 46);
            this.txtProEmail.BorderStyle = BorderStyle.FixedSingle;
            this.txtProEmail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtProEmail.ForeColor = Color.White;
            this.txtProEmail.Location = new Point(16, 36);
            this.txtProEmail.Name = "txtProEmail";
            this.txtProEmail.Size = new Size(241, 25);
            this.txtProEmail.TabIndex = 0;
            this.txtProEmail.Leave += new EventHandler(this.txtProEmail_Leave);
            // 
            // txtProPassword
            // 
            this.txtProPassword.BackColor = Color.FromArgb(32, 34, 46);
            this.txtProPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtProPassword.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtProPassword.ForeColor = Color.White;
            this.txtProPassword.Location = new Point(16, 96);
            this.txtProPassword.Name = "txtProPassword";
            this.txtProPassword.PasswordChar = '*';
            this.txtProPassword.Size = new Size(241, 25);
            this.txtProPassword.TabIndex = 1;
            this.txtProPassword.KeyDown += new KeyEventHandler(this.txtProPassword_KeyDown);
            // 
            // btnRegisterPro
            // 
            this.btnRegisterPro.BackColor = Color.FromArgb(45, 55, 80);
            this.btnRegisterPro.FlatAppearance.BorderColor = Color.FromArgb(45, 55, 80);
            this.btnRegisterPro.FlatAppearance.BorderSize = 0;
            this.btnRegisterPro.FlatAppearance.MouseDownBackColor = Color.FromArgb(69, 80, 110);
            this.btnRegisterPro.FlatAppearance.MouseOverBackColor = Color.FromArgb(69, 80, 110);
            this.btnRegisterPro.FlatStyle = FlatStyle.Flat;
            this.btnRegisterPro.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnRegisterPro.ForeColor = Color.White;
            this.btnRegisterPro.Location = new Point(55, 140);
            this.btnRegisterPro.Name = "btnRegisterPro";
            this.btnRegisterPro.Size = new Size(162, 40);
            this.btnRegisterPro.TabIndex = 2;
            this.btnRegisterPro.Text = "Register";
            this.btnRegisterPro.UseVisualStyleBackColor = false;
            this.btnRegisterPro.Click += new EventHandler(this.btnRegisterPro_Click);
            // 
            // lbProError
            // 
            this.lbProError.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbProError.ForeColor = Color.FromArgb(255, 85, 105);
            this.lbProError.Location = new Point(13, 203);
            this.lbProError.Name = "lbProError";
            this.lbProError.Size = new Size(244, 17);
            this.lbProError.TabIndex = 103;
            this.lbProError.Text = "Error";
            this.lbProError.TextAlign = ContentAlignment.TopCenter;
            this.lbProError.Visible = false;
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbPassword.ForeColor = Color.White;
            this.lbPassword.Location = new Point(16, 80);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new Size(236, 13);
            this.lbPassword.TabIndex = 101;
            this.lbPassword.Text = "Password";
            // 
            // lbEmailPro
            // 
            this.lbEmailPro.AutoSize = true;
            this.lbEmailPro.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbEmailPro.ForeColor = Color.White;
            this.lbEmailPro.Location = new Point(16, 20);
            this.lbEmailPro.Name = "lbEmailPro";
            this.lbEmailPro.Size = new Size(160, 13);
            this.lbEmailPro.TabIndex = 100;
            this.lbEmailPro.Text = "Email address or product key";
            // 
            // btnPurchaseLicense
            // 
            this.btnPurchaseLicense.BackColor = Color.FromArgb(45, 55, 80);
            this.btnPurchaseLicense.FlatAppearance.BorderColor = Color.FromArgb(45, 55, 80);
            this.btnPurchaseLicense.FlatAppearance.BorderSize = 0;
            this.btnPurchaseLicense.FlatAppearance.MouseDownBackColor = Color.FromArgb(69, 80, 110);
            this.btnPurchaseLicense.FlatAppearance.MouseOverBackColor = Color.FromArgb(69, 80, 110);
            this.btnPurchaseLicense.FlatStyle = FlatStyle.Flat;
            this.btnPurchaseLicense.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnPurchaseLicense.ForeColor = Color.White;
            this.btnPurchaseLicense.Location = new Point(55, 140);
            this.btnPurchaseLicense.Name = "btnPurchaseLicense";
            this.btnPurchaseLicense.Size = new Size(162, 40);
            this.btnPurchaseLicense.TabIndex = 5;
            this.btnPurchaseLicense.Text = "Purchase license";
            this.btnPurchaseLicense.UseVisualStyleBackColor = false;
            this.btnPurchaseLicense.Click += new EventHandler(this.btnPurchaseLicense_Click);
            // 
            // lbFreeError
            // 
            this.lbFreeError.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbFreeError.ForeColor = Color.FromArgb(255, 85, 105);
            this.lbFreeError.Location = new Point(13, 203);
            this.lbFreeError.Name = "lbFreeError";
            this.lbFreeError.Size = new Size(244, 17);
            this.lbFreeError.TabIndex = 104;
            this.lbFreeError.Text = "Error";
            this.lbFreeError.TextAlign = ContentAlignment.TopCenter;
            this.lbFreeError.Visible = false;
            // 
            // lbEmailFree
            // 
            this.lbEmailFree.AutoSize = true;
            this.lbEmailFree.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbEmailFree.ForeColor = Color.White;
            this.lbEmailFree.Location = new Point(16, 20);
            this.lbEmailFree.Name = "lbEmailFree";
            this.lbEmailFree.Size = new Size(78, 13);
            this.lbEmailFree.TabIndex = 99;
            this.lbEmailFree.Text = "Email address";
            // 
            // btnRegisterFree
            // 
            this.btnRegisterFree.BackColor = Color.FromArgb(45, 55, 80);
            this.btnRegisterFree.FlatAppearance.BorderColor = Color.FromArgb(45, 55, 80);
            this.btnRegisterFree.FlatAppearance.BorderSize = 0;
            this.btnRegisterFree.FlatAppearance.MouseDownBackColor = Color.FromArgb(69, 80, 110);
            this.btnRegisterFree.FlatAppearance.MouseOverBackColor = Color.FromArgb(69, 80, 110);
            this.btnRegisterFree.FlatStyle = FlatStyle.Flat;
            this.btnRegisterFree.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnRegisterFree.ForeColor = Color.White;
            this.btnRegisterFree.Location = new Point(55, 80);
            this.btnRegisterFree.Name = "btnRegisterFree";
            this.btnRegisterFree.Size = new Size(162, 40);
            this.btnRegisterFree.TabIndex = 4;
            this.btnRegisterFree.Text = "Register free";
            this.btnRegisterFree.UseVisualStyleBackColor = false;
            this.btnRegisterFree.Click += new EventHandler(this.btnRegisterFree_Click);
            // 
            // txtFreeEmail
            // 
            this.txtFreeEmail.BackColor = Color.FromArgb(32, 34, 46);
            this.txtFreeEmail.BorderStyle = BorderStyle.FixedSingle;
            this.txtFreeEmail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtFreeEmail.ForeColor = Color.White;
            this.txtFreeEmail.Location = new Point(16, 36);
            this.txtFreeEmail.Name = "txtFreeEmail";
            this.txtFreeEmail.Size = new Size(241, 25);
            this.txtFreeEmail.TabIndex = 3;
            this.txtFreeEmail.KeyDown += new KeyEventHandler(this.txtFreeEmail_KeyDown);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = Color.Transparent;
            this.btnExit.BackgroundImage = Properties.Resources.closelight;
            this.btnExit.BackgroundImageLayout = ImageLayout.Center;
            this.btnExit.FlatAppearance.BorderSize = 0;
            this.btnExit.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnExit.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnExit.FlatStyle = FlatStyle.Flat;
            this.btnExit.Font = new Font("Segoe UI", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnExit.Location = new Point(600, 6);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(20, 20);
            this.btnExit.TabIndex = 112;
            this.btnExit.TabStop = false;
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.btnExit.MouseEnter += new EventHandler(this.btnExit_MouseEnter);
            this.btnExit.MouseLeave += new EventHandler(this.btnExit_MouseLeave);
            // 
            // lbProRegistration
            // 
            this.lbProRegistration.BackColor = Color.Transparent;
            this.lbProRegistration.Font = new Font("Segoe UI", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbProRegistration.ForeColor = Color.White;
            this.lbProRegistration.Location = new Point(20, 60);
            this.lbProRegistration.Margin = new Padding(0);
            this.lbProRegistration.Name = "lbProRegistration";
            this.lbProRegistration.Size = new Size(273, 70);
            this.lbProRegistration.TabIndex = 110;
            this.lbProRegistration.Text = "Pro registration";
            this.lbProRegistration.TextAlign = ContentAlignment.MiddleCenter;
            this.lbProRegistration.MouseDown += new MouseEventHandler(this.lbProRegistration_MouseDown);
            this.lbProRegistration.MouseMove += new MouseEventHandler(this.lbProRegistration_MouseMove);
            this.lbProRegistration.MouseUp += new MouseEventHandler(this.lbProRegistration_MouseUp);
            // 
            // lbRegistration
            // 
            this.lbRegistration.BackColor = Color.Transparent;
            this.lbRegistration.Font = new Font("Segoe UI", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbRegistration.ForeColor = Color.White;
            this.lbRegistration.Location = new Point(333, 60);
            this.lbRegistration.Margin = new Padding(0);
            this.lbRegistration.Name = "lbRegistration";
            this.lbRegistration.Size = new Size(273, 70);
            this.lbRegistration.TabIndex = 109;
            this.lbRegistration.Text = "Free registration";
            this.lbRegistration.TextAlign = ContentAlignment.MiddleCenter;
            this.lbRegistration.MouseDown += new MouseEventHandler(this.lbRegistration_MouseDown);
            this.lbRegistration.MouseMove += new MouseEventHandler(this.lbRegistration_MouseMove);
            this.lbRegistration.MouseUp += new MouseEventHandler(this.lbRegistration_MouseUp);
            // 
            // lbInstructions
            // 
            this.lbInstructions.AutoSize = true;
            this.lbInstructions.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbInstructions.ForeColor = Color.White;
            this.lbInstructions.Location = new Point(23, 408);
            this.lbInstructions.MaximumSize = new Size(583, 0);
            this.lbInstructions.MinimumSize = new Size(583, 0);
            this.lbInstructions.Name = "lbInstructions";
            this.lbInstructions.Size = new Size(583, 20);
            this.lbInstructions.TabIndex = 111;
            this.lbInstructions.Text = "Instructions";
            // 
            // pnFreeUser
            // 
            this.pnFreeUser.BackColor = Color.FromArgb(32, 34, 46);
            this.pnFreeUser.Controls.Add(this.btnPurchaseLicense);
            this.pnFreeUser.Controls.Add(this.lbFreeError);
            this.pnFreeUser.Controls.Add(this.lbEmailFree);
            this.pnFreeUser.Controls.Add(this.btnRegisterFree);
            this.pnFreeUser.Controls.Add(this.txtFreeEmail);
            this.pnFreeUser.Location = new Point(333, 140);
            this.pnFreeUser.Margin = new Padding(2);
            this.pnFreeUser.Name = "pnFreeUser";
            this.pnFreeUser.Size = new Size(273, 246);
            this.pnFreeUser.TabIndex = 108;
            // 
            // pbFlag
            // 
            this.pbFlag.BackColor = Color.White;
            this.pbFlag.BackgroundImage = Properties.Resources.flag_en_US;
            this.pbFlag.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbFlag.BorderStyle = BorderStyle.FixedSingle;
            this.pbFlag.Location = new Point(393, 16);
            this.pbFlag.Name = "pbFlag";
            this.pbFlag.Size = new Size(47, 32);
            this.pbFlag.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbFlag.TabIndex = 179;
            this.pbFlag.TabStop = false;
            // 
            // cbbUILanguage
            // 
            this.cbbUILanguage.BackColor = Color.FromArgb(32, 34, 46);
            this.cbbUILanguage.FlatStyle = FlatStyle.Flat;
            this.cbbUILanguage.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cbbUILanguage.ForeColor = Color.White;
            this.cbbUILanguage.FormattingEnabled = true;
            this.cbbUILanguage.Items.AddRange(new object[] {
                "Bulgarian",
                "Chinese",
                "Czech",
                "Danish",
                "Dutch",
                "English",
                "Estonian",
                "Finnish",
                "French",
                "German",
                "Greek",
                "Hungarian",
                "Italian",
                "Japanese",
                "Korean",
                "Latvian",
                "Lithuanian",
                "Polish",
                "Portuguese",
                "Portuguese (Brazil)",
                "Romanian",
                "Russian",
                "Slovak",
                "Slovenian",
                "Spanish",
                "Swedish",
                "Turkish",
                "Ukrainian"});
            this.cbbUILanguage.Location = new Point(188, 15);
            this.cbbUILanguage.Name = "cbbUILanguage";
            this.cbbUILanguage.Size = new Size(200, 33);
            this.cbbUILanguage.TabIndex = 178;
            this.cbbUILanguage.TabStop = false;
            this.cbbUILanguage.Text = "English";
            this.cbbUILanguage.SelectedIndexChanged += new EventHandler(this.cbbUILanguage_SelectedIndexChanged);
            // 
            // LoginDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(27, 28, 33);
            this.ClientSize = new Size(626, 554);
            this.ControlBox = false;
            this.Controls.Add(this.pbFlag);
            this.Controls.Add(this.cbbUILanguage);
            this.Controls.Add(this.pnProUser);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lbProRegistration);
            this.Controls.Add(this.lbRegistration);
            this.Controls.Add(this.lbInstructions);
            this.Controls.Add(this.pnFreeUser);
            this.DoubleBuffered = true;
            this.ForeColor = SystemColors.Window;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginDialog";
            this.Opacity = 0D;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Registration";
            this.FormClosed += new FormClosedEventHandler(this.LoginDialog_FormClosed);
            this.Load += new EventHandler(this.LoginDialog_Load);
            this.Shown += new EventHandler(this.LoginDialog_Shown);
            this.Paint += new PaintEventHandler(this.LoginDialog_Paint);
            this.MouseDown += new MouseEventHandler(this.LoginDialog_MouseDown);
            this.MouseMove += new MouseEventHandler(this.LoginDialog_MouseMove);
            this.MouseUp += new MouseEventHandler(this.LoginDialog_MouseUp);
            this.pnProUser.ResumeLayout(false);
            this.pnProUser.PerformLayout();
            this.pnFreeUser.ResumeLayout(false);
            this.pnFreeUser.PerformLayout();
            ((ISupportInitialize)this.pbFlag).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
