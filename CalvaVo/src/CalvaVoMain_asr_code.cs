using System;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;

namespace CalvaVo
{
    internal partial class CalvaVoMain : Form
    {
        private async void tbnProtectWithDefenderClick(object sender, EventArgs e)
        {
            agu = false;
            string command = awo();

            #region Configure Settings

            if (CurrentData.ControlledFolderAccessValue() != 1)
            {
                command += "";
            }
            if (CurrentData.NetworkProtectionValue() != 1)
            {
                command += "";
            }
            if (CurrentData.PUAProtectionValue() != 1)
            {
                command += "";
            }
            if (CurrentData.CloudProtectionLevelValue() != 6)
            {
                CSM.Get().WriteHKLMRegistryValue("", "", "", 4);
            }
            if (CurrentData.CloudCheckTimeoutValue() != 50)
            {
                CSM.Get().WriteHKLMRegistryValue("", "", "", 4);
            }
            if (!CurrentData.ScanEmailEnabled())
            {
                command += "";
            }
            if (!CurrentData.ScanRemovableDrivesEnabled())
            {
                command += "";
            }
            if (!CurrentData.ScanMappedNetworkDrivesEnabled())
            {
                command += "";
            }
            if (CurrentData.SignatureUpdateIntervalValue() != 2)
            {
                command += "";
            }
            if (CurrentData.LowThreatDefaultActionValue() != 2)
            {
                command += "";
            }
            if (CurrentData.ModerateThreatDefaultActionValue() != 2)
            {
                command += "";
            }
            if (CurrentData.HighThreatDefaultActionValue() != 3)
            {
                command += "";
            }
            if (CurrentData.SevereThreatDefaultActionValue() != 3)
            {
                command += "";
            }
            command = command + "" + CurrentData.ASRRule1 + "" + CurrentData.ASRRule2 + "" + CurrentData.ASRRule3 + "" + CurrentData.ASRRule4 + "" + CurrentData.ASRRule5 +
                "" + CurrentData.ASRRule6 + "" + CurrentData.ASRRule7 + "" + CurrentData.ASRRule8 + "" + CurrentData.ASRRule9 + "" + CurrentData.ASRRule10 +
                "" + CurrentData.ASRRule11 + "" + CurrentData.ASRRule12 + "" + CurrentData.ASRRule13 + "" + CurrentData.ASRRule14 + "" + CurrentData.ASRRule15 +
                "" + CurrentData.ASRRule16 + "";

            bool win7Toggle = await awe(command, 0);
            CurrentData.WriteHKURegistryValue(WindowsIdentity.GetCurrent().User + "", "", "", 4);

            #endregion Configure Settings

            if (win7Toggle)
            {
                anw.Checked = true;

                aoc.ForeColor = ahe;
                aob.ForeColor = ahe;

                axi(true);
                any.Checked = true;
                anx.ForeColor = ahe;
                anx.Visible = true;
                aie.Checked = true;
                ajf.ForeColor = ahe;
                ajf.Visible = true;

                aky.SelectedIndex = 4;
                akz.SelectedIndex = 5;
                apl.Checked = true;
                aph.Checked = true;
                apg.Checked = true;
                apx.SelectedIndex = 2;
                aqy.SelectedIndex = 2;
                aqv.SelectedIndex = 2;
                aqt.SelectedIndex = 1;
                aqr.SelectedIndex = 1;

                #region Advanced Tweaks

                aji.SelectedIndex = 1;
                ajn.SelectedIndex = 1;
                ajl.SelectedIndex = 1;
                ajk.SelectedIndex = 1;
                ajm.SelectedIndex = 1;
                ajj.SelectedIndex = 1;
                ajv.SelectedIndex = 1;
                aju.SelectedIndex = 1;
                ajt.SelectedIndex = 1;
                ajs.SelectedIndex = 1;
                ajr.SelectedIndex = 1;
                ake.SelectedIndex = 1;
                akd.SelectedIndex = 1;
                ajo.SelectedIndex = 1;
                ajq.SelectedIndex = 1;
                ajp.SelectedIndex = 1;

                #endregion Advanced Tweaks
            }

            awz();
            agu = true;
        }
    }
}
