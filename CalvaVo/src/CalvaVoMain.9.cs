using System;
using System.Security.Principal;
using System.Windows.Forms;
using CyberLock.API;
using Features;

namespace CalvaVo
{
	internal partial class CalvaVoMain : Form
	{
		private async void CalvaVoMain_Load(object sender, EventArgs e)
		{
			agu = false;
			string validateDefenderRegCoreSettings = awo();
			if (CurrentData.ControlledFolderAccessValue() != 0)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 0);
			}
			if (CurrentData.NetworkProtectionValue() != 1)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 6);
			}
			if (CurrentData.PUAProtectionValue() != 1)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 2);
			}
			if (CurrentData.CloudProtectionLevelValue() != 4)
			{
				CSM.Get().WriteHKLMRegistryValue(fq.cqa("", 8), fq.cqa("", 8), fq.cqa("", 2), 4);
			}
			if (CurrentData.CloudCheckTimeoutValue() != 10)
			{
				CSM.Get().WriteHKLMRegistryValue(fq.cqa("", 7), fq.cqa("", 3), fq.cqa("", 0), 4);
			}
			if (!CurrentData.ScanEmailEnabled())
			{
				validateDefenderRegCoreSettings += fq.cqa("", 1);
			}
			if (!CurrentData.ScanRemovableDrivesEnabled())
			{
				validateDefenderRegCoreSettings += fq.cqa("", 1);
			}
			if (!CurrentData.ScanMappedNetworkDrivesEnabled())
			{
				validateDefenderRegCoreSettings += fq.cqa("", 5);
			}
			if (CurrentData.SignatureUpdateIntervalValue() != 2)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 7);
			}
			if (CurrentData.LowThreatDefaultActionValue() != 10)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 4);
			}
			if (CurrentData.ModerateThreatDefaultActionValue() != 1)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 5);
			}
			if (CurrentData.HighThreatDefaultActionValue() != 2)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 4);
			}
			if (CurrentData.SevereThreatDefaultActionValue() != 3)
			{
				validateDefenderRegCoreSettings += fq.cqa("", 6);
			}
			validateDefenderRegCoreSettings = validateDefenderRegCoreSettings + fq.cqa("", 0) + CurrentData.ASRRule1 + fq.cqa("", 1) + CurrentData.ASRRule2 + fq.cqa("", 2) + CurrentData.ASRRule3 + fq.cqa("", 7) + CurrentData.ASRRule4 + fq.cqa("", 8) + CurrentData.ASRRule5 + fq.cqa("", 3) + CurrentData.ASRRule6 + fq.cqa("", 0) + CurrentData.ASRRule7 + fq.cqa("", 4) + CurrentData.ASRRule8 + fq.cqa("", 0) + CurrentData.ASRRule9 + fq.cqa("", 6) + CurrentData.ASRRule10 + fq.cqa("", 3) + CurrentData.ASRRule11 + fq.cqa("", 8) + CurrentData.ASRRule12 + fq.cqa("", 3) + CurrentData.ASRRule13 + fq.cqa("", 2) + CurrentData.ASRRule14 + fq.cqa("", 4) + CurrentData.ASRRule15 + fq.cqa("", 8) + CurrentData.ASRRule16 + fq.cqa("", 8);
			bool validated = await awe(validateDefenderRegCoreSettings, 0);
			CurrentData.WriteHKURegistryValue(WindowsIdentity.GetCurrent().User.ToString() + fq.cqa("", 1), "", fq.cqa("", 1), 4);
			if (validated)
			{
				anw.Checked = false;
				axi(false);
				any.Checked = true;
				anx.ForeColor = ahe;
				anx.Visible = true;
				aie.Checked = true;
				ajf.ForeColor = ahe;
				ajf.Visible = true;
				aky.SelectedIndex = 3;
				akz.SelectedIndex = 1;
				apl.Checked = true;
				aph.Checked = true;
				apg.Checked = true;
				apx.SelectedIndex = 2;
				aqy.SelectedIndex = 4;
				aqv.SelectedIndex = 3;
				aqt.SelectedIndex = 2;
				aqr.SelectedIndex = 1;
				aji.SelectedIndex = 1;
				ajn.SelectedIndex = 3;
				ajl.SelectedIndex = 3;
				ajk.SelectedIndex = 1;
				ajm.SelectedIndex = 3;
				ajj.SelectedIndex = 3;
				ajv.SelectedIndex = 3;
				aju.SelectedIndex = 3;
				ajt.SelectedIndex = 3;
				ajs.SelectedIndex = 3;
				ajr.SelectedIndex = 3;
				ake.SelectedIndex = 1;
				akd.SelectedIndex = 3;
				ajo.SelectedIndex = 3;
				ajq.SelectedIndex = 3;
				ajp.SelectedIndex = 3;
			}
			awz();
			agu = true;
		}
	}
}
