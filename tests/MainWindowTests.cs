/*
 * Checks that Program.Start returns a main window that shows and picks up a setting the test first
 * writes to the machine registry through CSM. The whole test runs inside Ui.Run, and the finally
 * block writes the setting back to "0" even if an assertion fails.
 */
using System.Reflection;
using System.Windows.Forms;
using CalvaVo;
using Xunit;

namespace Tests
{
    [Collection("Service")]
    public class MainWindowTests
    {
        private readonly ServiceFixture service;
        public MainWindowTests(ServiceFixture service) => this.service = service;

        [Fact]
        public void StartShowsMainWindowWithSettingFromService() => Ui.Run(() =>
        {
            Assert.True(CSM.Get().WriteHKLMRegistryValue(CSM.registryFolder, "PreferRule", "1", 1));
            CalvaVoMain main = Program.Start();
            try
            {
                main.Show();
                Application.DoEvents();
                Assert.True(main.Visible);
                // cmbPreferRule is private, so reflection reads it; index 1 matches the value 1
                // written above.
                var preferRule = (ComboBox)typeof(CalvaVoMain).GetField("cmbPreferRule", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                Assert.Equal(1, preferRule.SelectedIndex);
            }
            finally
            {
                main.Close();
                CSM.Get().WriteHKLMRegistryValue(CSM.registryFolder, "PreferRule", "0", 1);
            }
        });
    }
}
