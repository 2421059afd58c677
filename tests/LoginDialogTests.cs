using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalvaVo;
using Xunit;
using static Tests.PromptDialogs;

namespace Tests
{
    // The registration dialog's jobs through its own handlers on a shown dialog. The account server refuses everything.
    [Collection("Service")]
    public class LoginDialogTests
    {
        private readonly ServiceFixture service;
        public LoginDialogTests(ServiceFixture service) => this.service = service;

        private static LoginDialog Shown(bool closingPrompt = false)
        {
            var dialog = new LoginDialog("", "", closingPrompt);
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        [Fact]
        public void RegisterWithoutAConnectionShowsTheMessageAndTheDialogStays() => Ui.Run(() =>
        {
            using (LoginDialog dialog = Shown())
            {
                // this machine reaches no outside host, so the connection check answers first
                Assert.Single(Answering(DialogResult.OK, () => Call(dialog, "btnRegisterFree_Click", null, EventArgs.Empty)));
                Assert.True(dialog.lbFreeError.Visible);
                Assert.Equal(CurrentData.RM.GetString("Message_NoEmail"), dialog.lbFreeError.Text);

                // Enter in the password box registers Pro
                Answering(DialogResult.OK, () => Call(dialog, "txtProPassword_KeyDown", null, new KeyEventArgs(Keys.Return)));
                Assert.True(dialog.lbProError.Visible);
                Assert.True(dialog.btnRegisterPro.Enabled);
                Assert.True(dialog.Visible);
            }
        });

        [Fact]
        public void PurchaseOpensTheStorePageThroughTheHost() => Ui.Run(() =>
        {
            string home = Environment.CurrentDirectory, dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calvavologin" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.CurrentDirectory = dir;
            try
            {
                // Mono runs a link as a file of that relative name: the opener stand-in (stubs/host/open)
                Directory.CreateDirectory("http:/www.product-store.example");
                Process.Start("cp", $"'{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "open")}' 'http:/www.product-store.example/purchase'").WaitForExit();
                using (LoginDialog dialog = Shown())
                    Call(dialog, "btnPurchaseLicense_Click", null, EventArgs.Empty);
                Assert.True(Until(() => File.Exists("opened.txt")));
                Assert.Contains("www.product-store.example/purchase", File.ReadAllText("opened.txt"));
            }
            finally
            {
                Environment.CurrentDirectory = home;
                Directory.Delete(dir, true);
            }
        });

        [Fact]
        public void DraggingMovesTheBorderlessWindow() => Ui.Run(() =>
        {
            using (LoginDialog dialog = Shown())
            {
                int left = dialog.Left, top = dialog.Top;
                Cursor.Position = new Point(300, 300);
                Call(dialog, "LoginDialog_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Cursor.Position = new Point(340, 320);
                Call(dialog, "LoginDialog_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
                Call(dialog, "LoginDialog_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Cursor.Position = new Point(400, 400);
                Call(dialog, "LoginDialog_MouseMove", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
                Assert.Equal((left + 40, top + 20), (dialog.Left, dialog.Top));
            }
        });

        [Fact]
        public void ProductKeyInTheEmailBoxClearsAndDisablesThePassword() => Ui.Run(() =>
        {
            using (LoginDialog dialog = Shown())
            {
                dialog.txtProPassword.Text = "secret";
                dialog.txtProEmail.Text = " ABCDE.FGHIJ.KLMNO.PQRST.UVWXY ";
                Call(dialog, "txtProEmail_Leave", null, EventArgs.Empty);
                Assert.Equal("", dialog.txtProPassword.Text);
                Assert.False(dialog.txtProPassword.Enabled);

                dialog.txtProEmail.Text = "me@example.org";
                Call(dialog, "txtProEmail_Leave", null, EventArgs.Empty);
                Assert.True(dialog.txtProPassword.Enabled);
            }
        });

        [Fact]
        public void ExitWithTheClosingPromptAnsweredNoDeletesTheRegistration() => Ui.Run(() =>
        {
            File.WriteAllText("Registration.bin", "x");
            using (LoginDialog dialog = Shown(closingPrompt: true))
            {
                Assert.Single(Answering(DialogResult.No, () => Call(dialog, "btnExit_Click", null, EventArgs.Empty)));
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            }
            Assert.False(File.Exists("Registration.bin"));
        });

        [Fact]
        public void LanguageChoiceIsWrittenThroughTheService() => Ui.Run(() =>
        {
            using (LoginDialog dialog = Shown())
                dialog.cbbUILanguage.SelectedIndex = 8;
            Assert.Equal("fr-FR", service.Host.Service.Registry.Read(@"Software\AreDvIcS", "LkjffLKJA2#cnD"));
        });
    }
}
