using System;
using System.IO;
using System.Windows.Forms;
using CalvaVo;
using Xunit;
using static Tests.PromptDialogs;

namespace Tests
{
    // The registration dialog's jobs through its own handlers on a shown dialog. The account server refuses everything.
    [Collection("Prompts")]
    public class LoginDialogTests
    {
        private readonly PromptsFixture service;
        public LoginDialogTests(PromptsFixture service) => this.service = service;

        private static LoginDialog Shown(bool closingPrompt = false)
        {
            var dialog = new LoginDialog("", "", closingPrompt);
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        [Fact]
        public void RegisterFreeWithoutAnEmailShowsTheError()
        {
            using (LoginDialog dialog = Shown())
            {
                Answering(DialogResult.OK, () => Call(dialog, "btnRegisterFree_Click", null, EventArgs.Empty));
                Assert.True(dialog.lbFreeError.Visible);
                Assert.Equal(CurrentData.RM.GetString("Message_NoEmail"), dialog.lbFreeError.Text);
                Assert.True(dialog.btnRegisterFree.Enabled);
            }
        }

        [Fact]
        public void ProductKeyInTheEmailBoxClearsAndDisablesThePassword()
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
        }

        [Fact]
        public void ExitWithTheClosingPromptAnsweredNoDeletesTheRegistration()
        {
            File.WriteAllText("Registration.bin", "x");
            using (LoginDialog dialog = Shown(closingPrompt: true))
            {
                Assert.Single(Answering(DialogResult.No, () => Call(dialog, "btnExit_Click", null, EventArgs.Empty)));
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            }
            Assert.False(File.Exists("Registration.bin"));
        }

        [Fact]
        public void LanguageChoiceIsWrittenThroughTheService()
        {
            using (LoginDialog dialog = Shown())
                dialog.cbbUILanguage.SelectedIndex = 8;
            Assert.Equal("fr-FR", service.Host.Service.Registry.Read(@"Software\AreDvIcS", "LkjffLKJA2#cnD"));
        }
    }
}
