/*
 * Handles language selection, hover and click feedback and the modal prompt windows for the main
 * form. Picking an entry in cmbLanguage sets a flag image, stores a culture string through
 * CSM.Get().WriteHKLMRegistryValue and then calls CurrentData.SetCulture and ApplyLocalization.
 * LoadLanguageSelection goes the other way: it reads CurrentData.LanguageValue and sets the combo
 * text and flag to match. Both methods list the same 28 flags in the same order, so a language
 * added to one should be added to the other at the same position. The prompt helpers show a dialog
 * modally and copy its results back into the ProcessContainer they were given.
 */
namespace CalvaVo
{
	using CyberLock.NE;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using static IndirectBytes;

	internal partial class CalvaVoMain : Form
	{
		/// <summary>
		/// Handles a change of cmbLanguage. It does nothing while handlersEnabled is false or when
		/// nothing is selected (SelectedIndex is -1); otherwise it maps the index to a culture
		/// string and a flag, then stores the string and refreshes the form's text.
		/// </summary>
		private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.handlersEnabled || this.cmbLanguage.SelectedIndex == -1)
			{
				return;
			}

			// The same lengthOfArray variable is passed by reference to every StringDecryptor call
			// in this method, including the two in the registry write, so each call can change the
			// value that the next call receives.
			var lengthOfArray = 3;
			// Default culture string. It is written unchanged if SelectedIndex falls outside 0 to
			// 27, because no case below matches such an index and the flag image is then left as
			// it was.
			var cultstring = StringDecryptor(ref enc_0003e022, ref lengthOfArray);
			// Each case pairs a combo index with one encoded culture string and one flag resource.
			// For example, index 5 takes enc________006 and shows flag_en_US. Index order must
			// follow the item order of cmbLanguage.
			switch (this.cmbLanguage.SelectedIndex)
			{
				case 0:
					cultstring = StringDecryptor(ref enc_luanch_dll001, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_bg_BG;
					break;
				case 1:
					cultstring = StringDecryptor(ref enc________002, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_zh_CN;
					break;
				case 2:
					cultstring = StringDecryptor(ref enc________003, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_cs_CZ;
					break;
				case 3:
					cultstring = StringDecryptor(ref enc________004, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_da_DK;
					break;
				case 4:
					cultstring = StringDecryptor(ref enc________005, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_nl_NL;
					break;
				case 5:
					cultstring = StringDecryptor(ref enc________006, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_en_US;
					break;
				case 6:
					cultstring = StringDecryptor(ref enc________007, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_et_EE;
					break;
				case 7:
					cultstring = StringDecryptor(ref enc________008, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_fi_FI;
					break;
				case 8:
					cultstring = StringDecryptor(ref enc________009, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_fr_FR;
					break;
				case 9:
					cultstring = StringDecryptor(ref enc_______00a, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_de_DE;
					break;
				case 10:
					cultstring = StringDecryptor(ref enc_______00b, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_el_GR;
					break;
				case 11:
					cultstring = StringDecryptor(ref enc_________00c, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_hu_HU;
					break;
				case 12:
					cultstring = StringDecryptor(ref enc_______00d, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_it_IT;
					break;
				case 13:
					cultstring = StringDecryptor(ref enc_______00e, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ja_JP;
					break;
				case 14:
					cultstring = StringDecryptor(ref enc________00f, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ko_KR;
					break;
				case 15:
					cultstring = StringDecryptor(ref enc________00g, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_lv_LV;
					break;
				case 16:
					cultstring = StringDecryptor(ref enc_______00h, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_lt_LT;
					break;
				case 17:
					cultstring = StringDecryptor(ref enc_________00i, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_pl_PL;
					break;
				case 18:
					cultstring = StringDecryptor(ref enc_____________00j, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_pt_PT;
					break;
				case 19:
					cultstring = StringDecryptor(ref enc______________00k, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_pt_BR;
					break;
				case 20:
					cultstring = StringDecryptor(ref enc_______00l, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ro_RO;
					break;
				case 21:
					cultstring = StringDecryptor(ref enc________00m, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ru_RU;
					break;
				case 22:
					cultstring = StringDecryptor(ref enc________00n, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_sk_SK;
					break;
				case 23:
					cultstring = StringDecryptor(ref enc_______00o, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_sl_SI;
					break;
				case 24:
					cultstring = StringDecryptor(ref enc_______00p, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_es_ES;
					break;
				case 25:
					cultstring = StringDecryptor(ref enc________00q, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_sv_SE;
					break;
				case 26:
					cultstring = StringDecryptor(ref enc________00r, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_tr_TR;
					break;
				case 27:
					cultstring = StringDecryptor(ref enc________00x, ref lengthOfArray);
					this.pbFlag.Image = CalvaVo.Properties.Resources.flag_uk_UA;
					break;
			}
			// Writes the selected culture string as a registry value whose location and name also
			// come from StringDecryptor. This runs before SetCulture and ApplyLocalization.
			CSM.Get().WriteHKLMRegistryValue(StringDecryptor(ref enc_sbsdir007, ref lengthOfArray), StringDecryptor(ref enc_sbsdir008, ref lengthOfArray), cultstring, 1);
			CurrentData.SetCulture();
			this.ApplyLocalization();
		}

		/// <summary>
		/// Restores the combo text and flag from the stored language value when the form loads. It
		/// sets Texts directly instead of SelectedIndex, and it sets no culture and writes nothing.
		/// </summary>
		private void LoadLanguageSelection()
		{
			var language = CurrentData.LanguageValue();
			// Only a value exactly five characters long is looked up. Null, empty or other-length
			// values leave the combo and flag unchanged.
			if (language == null || language.Length != 5)
			{
				return;
			}

			// The stored value is compared with 28 decoded strings in turn, and the first exact,
			// case-sensitive match wins. If nothing matches, the method ends with no change to the
			// combo or flag.
			if (language == StringDecryptor(ref enc_language01))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName01);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_bg_BG;
			}
			else if (language == StringDecryptor(ref enc_language02))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName02);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_zh_CN;
			}
			else if (language == StringDecryptor(ref enc_language03))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName03);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_cs_CZ;
			}
			else if (language == StringDecryptor(ref enc_language04))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName04);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_da_DK;
			}
			else if (language == StringDecryptor(ref enc_language05))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName05);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_nl_NL;
			}
			else if (language == StringDecryptor(ref enc_language06))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName06);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_en_US;
			}
			else if (language == StringDecryptor(ref enc_language07))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName07);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_et_EE;
			}
			else if (language == StringDecryptor(ref enc_language08))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName08);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_fi_FI;
			}
			else if (language == StringDecryptor(ref enc_language09))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName09);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_fr_FR;
			}
			else if (language == StringDecryptor(ref enc_language10))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName10);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_de_DE;
			}
			else if (language == StringDecryptor(ref enc_language11))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName11);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_el_GR;
			}
			else if (language == StringDecryptor(ref enc_language12))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName12);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_hu_HU;
			}
			else if (language == StringDecryptor(ref enc_language13))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName13);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_it_IT;
			}
			else if (language == StringDecryptor(ref enc_language14))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName14);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ja_JP;
			}
			else if (language == StringDecryptor(ref enc_language15))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName15);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ko_KR;
			}
			else if (language == StringDecryptor(ref enc_language16))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName16);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_lv_LV;
			}
			else if (language == StringDecryptor(ref enc_language17))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName17);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_lt_LT;
			}
			else if (language == StringDecryptor(ref enc_language18))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName18);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_pl_PL;
			}
			else if (language == StringDecryptor(ref enc_language19))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName19);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_pt_PT;
			}
			else if (language == StringDecryptor(ref enc_language20))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName20);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_pt_BR;
			}
			else if (language == StringDecryptor(ref enc_language21))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName21);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ro_RO;
			}
			else if (language == StringDecryptor(ref enc_language22))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName22);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_ru_RU;
			}
			else if (language == StringDecryptor(ref enc_language23))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName23);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_sk_SK;
			}
			else if (language == StringDecryptor(ref enc_language24))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName24);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_sl_SI;
			}
			else if (language == StringDecryptor(ref enc_language25))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName25);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_es_ES;
			}
			else if (language == StringDecryptor(ref enc_language26))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName26);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_sv_SE;
			}
			else if (language == StringDecryptor(ref enc_language27))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName27);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_tr_TR;
			}
			else if (language == StringDecryptor(ref enc_language28))
			{
				this.cmbLanguage.Texts = StringDecryptor(ref enc_languageName28);
				this.pbFlag.Image = CalvaVo.Properties.Resources.flag_uk_UA;
			}
		}

		private void tbUrl_TextChanged(object sender, EventArgs e)
		{
			// Builds a three-line tooltip by looking up three resource keys in CurrentData.RM and
			// joining them with Environment.NewLine. It is rebuilt on every text change, so it
			// follows the current culture.
			this.toolTip.SetToolTip(this.tbUrl, CurrentData.RM.GetString(StringDecryptor(ref enc_______00s)) + Environment.NewLine + CurrentData.RM.GetString(StringDecryptor(ref enc________00t)) + Environment.NewLine + CurrentData.RM.GetString(StringDecryptor(ref enc_______00u)));
		}

		private void pbDownloadCustomProfile_MouseHover(object sender, EventArgs e)
		{
			// Each hover fetches the tooltip text from CurrentData.RM at that moment, so the text
			// follows a language change without any other update.
			this.toolTip.SetToolTip(this.pbDownloadCustomProfile, CurrentData.RM.GetString(StringDecryptor(ref enc_______00v)));
		}

		private void pbSaveCustomProfile_MouseHover(object sender, EventArgs e)
		{
			this.toolTip.SetToolTip(this.pbSaveCustomProfile, CurrentData.RM.GetString(StringDecryptor(ref enc________00w)));
		}

		private void pbSaveCustomProfile_MouerLeave(object sender, EventArgs e)
		{
			// Leaving the save icon restores its grey image. Entering shows saveicon, so the two
			// handlers together give a hover highlight.
			this.pbSaveCustomProfile.Image = CalvaVo.Properties.Resources.saveicongrey;
		}

		private void pbSaveCustomProfile_MouseEnter(object sender, EventArgs e)
		{
			this.pbSaveCustomProfile.Image = CalvaVo.Properties.Resources.saveicon;
		}

		private void pbFlag_MouseHover(object sender, EventArgs e)
		{
			// Uses the same resource key as the first line of the tbUrl tooltip.
			this.toolTip.SetToolTip(this.pbFlag, CurrentData.RM.GetString(StringDecryptor(ref enc_______00s)));
		}

		/// <summary>
		/// Ignored while handlersEnabled is false. Otherwise the download icon is enabled only when
		/// tbUrl holds exactly five characters; any other length, empty included, shows the
		/// disabled image.
		/// </summary>
		private void tbUrl_MouseLeave(object sender, EventArgs e)
		{
			if (!this.handlersEnabled)
			{
				return;
			}
			if (this.tbUrl.Text.Length == 5)
			{
				this.pbDownloadCustomProfile.Image = CalvaVo.Properties.Resources.downloadicon;
			}
			else
			{
				this.pbDownloadCustomProfile.Image = CalvaVo.Properties.Resources.downloadicondisabled;
			}
		}

		private void btnCloseNotify_MouseLeave(object sender, EventArgs e)
		{
			// Leaving always restores the grey close image, whatever the theme.
			this.btnCloseNotify.Image = CalvaVo.Properties.Resources.closegrey;
		}

		private void btnCloseNotify_MouseEnter(object sender, EventArgs e)
		{
			// The hover image depends on the theme: closelight in dark mode, closedark otherwise.
			if (CurrentData.DarkMode)
			{
				this.btnCloseNotify.Image = CalvaVo.Properties.Resources.closelight;
			}
			else
			{
				this.btnCloseNotify.Image = CalvaVo.Properties.Resources.closedark;
			}
		}

		private void btnCloseNotify_Click(object sender, EventArgs e)
		{
			// Hides the notification panel by moving it behind its sibling controls; the panel
			// itself stays in the form.
			this.pnlNotify.SendToBack();
		}

		private void lbl2faHelpLink_MouseEnter(object sender, EventArgs e)
		{
			// Builds a new Font from the current one with bold plus underline for the hover state.
			// MouseLeave builds one with bold only, so the underline acts as the hover cue.
			this.lbl2faHelpLink.Font = new Font(this.lbl2faHelpLink.Font, FontStyle.Bold | FontStyle.Underline);
		}

		private void lbl2faHelpLink_MouseLeave(object sender, EventArgs e)
		{
			this.lbl2faHelpLink.Font = new Font(this.lbl2faHelpLink.Font, FontStyle.Bold);
		}

		private void lbl2faHelpLink_Click(object sender, EventArgs e)
		{
			// The notification panel is pushed back before the help action runs.
			this.pnlNotify.SendToBack();
			this.execute2FaHelpLink(1);
		}

		private void lblMoreInfo_MouseEnter(object sender, EventArgs e)
		{
			this.lblMoreInfo.Font = new Font(this.lblMoreInfo.Font, FontStyle.Bold | FontStyle.Underline);
		}

		private void lblMoreInfo_MouseLeave(object sender, EventArgs e)
		{
			this.lblMoreInfo.Font = new Font(this.lblMoreInfo.Font, FontStyle.Bold);
		}

		/// <summary>
		/// Only hides the notification panel; no other action follows.
		/// </summary>
		private void lblMoreInfo_Click(object sender, EventArgs e)
		{
			this.pnlNotify.SendToBack();
		}

		private void btnOpenNotify_MouseEnter(object sender, EventArgs e)
		{
			// Sets the tooltip text from the same resource key used for pbFlag, but assigns it to
			// btnClose.
			this.toolTip.SetToolTip(this.btnClose, CurrentData.RM.GetString(StringDecryptor(ref enc_______00s)));
		}

		/// <summary>
		/// Scans Application.OpenForms and returns true at the first SimpleMiniPrompt it finds. It
		/// returns false when none is open, including when no forms are open at all.
		/// </summary>
		internal bool IsSimpleMiniPromptOpen()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form is SimpleMiniPrompt)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shows a SimpleMiniPrompt for VC and blocks until the user closes it. It then copies the
		/// user's answers into VC and VC.newProcess and refreshes the token label and quarantine
		/// notice.
		/// </summary>
		internal void OpenSimpleMiniPrompt(ProcessContainer VC)
		{
			try
			{
				using (SimpleMiniPrompt smp = new SimpleMiniPrompt(VC))
				{
					// ShowDialog is modal, so the reads below run only after the prompt closes,
					// and they run inside the using block, before the prompt is disposed.
					smp.ShowDialog();
					VC.allows = smp.AllowsValue;
					VC.newProcess.UserManuallyAllowed = smp.UserManuallyAllowedValue;
					VC.newProcess.UserFalsePositive = smp.UserFalsePositiveValue;
					// Shows a prefix followed by CurrentData.CurrentTokens formatted with a format
					// string that also comes from StringDecryptor.
					this.lblCurrentTokens.Text = StringDecryptor(ref enc_c03e028) + CurrentData.CurrentTokens.ToString(StringDecryptor(ref enc_020416029));
					// Right-aligns the label so its right edge sits at x = 728. For example, a
					// label 100 px wide gets Left = 628, and the next line places avn 16 px to its
					// left, at 612.
					this.lblCurrentTokens.Left = 728 - this.lblCurrentTokens.Width;
					this.avn.Left = this.lblCurrentTokens.Left - 16;
				}
				// After the prompt, the quarantine notice is set only if the quarantine log table
				// has at least one row. An empty table leaves the notice alone.
				if (CurrentData._quarantineStorage.GetQuarantineLogTable().Rows.Count > 0)
				{
					this.setQuarantineNoti();
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Shows a MicroPrompt modally and copies its allows value into VC and its sandbox choice
		/// into RunInSandbox. If an exception is thrown first, RunInSandbox keeps the value the
		/// caller passed in.
		/// </summary>
		internal void OpenMicroPrompt(ProcessContainer VC, ref bool RunInSandbox)
		{
			try
			{
				using (MicroPrompt microPrompt = new MicroPrompt(VC))
				{
					microPrompt.ShowDialog();
					VC.allows = microPrompt.allowsValue;
					// RunInSandbox is a ref parameter, so the choice goes straight back into the
					// caller's variable.
					RunInSandbox = microPrompt.runinsandboxValue;
				}
			}
			catch (Exception ex)
			{
			}
		}
	}
}
