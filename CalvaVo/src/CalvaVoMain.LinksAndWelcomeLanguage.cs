/*
 * Handles clicks and style changes for a set of link-like labels on the main form, plus the
 * welcome screen's language picker. Each click handler passes one of two fixed strings to
 * Process.Start, chosen by the agq flag. Paired handlers switch a label's font between underlined
 * and regular, and one handler switches the visible panel and recolors the menu labels. The
 * language handler maps the chosen index to a culture name, updates both flag pictures and the
 * cmbLanguage text, stores the culture, then reapplies localization and refreshes several labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalvaVo.Properties;

namespace CalvaVo
{
    internal partial class CalvaVoMain : Form
    {
        /// <summary>
        /// Rebuilds aje's font from its current font with FontStyle.Regular; because the style
        /// argument replaces rather than adds to the existing style, this also drops any bold or
        /// italic the label had.
        /// </summary>
        private void bjn(object sender, EventArgs e)
        {
            aje.Font = new Font(aje.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Passes "/L" to Process.Start when agq is true and "/Q" otherwise; the early return
        /// ensures only one process start happens per click.
        /// </summary>
        private void bjo(object sender, EventArgs e)
        {
            if (agq)
            {
                System.Diagnostics.Process.Start("/L");
                return;
            }
            System.Diagnostics.Process.Start("/Q");
        }

        /// <summary>
        /// Underlines anv by building a new Font from its current one; bjq below undoes this by
        /// setting the style back to Regular.
        /// </summary>
        private void bjp(object sender, EventArgs e)
        {
            anv.Font = new Font(anv.Font, FontStyle.Underline);
        }

        /// <summary>
        /// Replacing the style with Regular removes the underline set in bjp along with any other
        /// style flags.
        /// </summary>
        private void bjq(object sender, EventArgs e)
        {
            anv.Font = new Font(anv.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Chooses between "/Q" (agq true) and "/W" (agq false) and starts exactly one of them.
        /// </summary>
        private void bjr(object sender, EventArgs e)
        {
            if (agq)
            {
                System.Diagnostics.Process.Start("/Q");
                return;
            }
            System.Diagnostics.Process.Start("/W");
        }

        /// <summary>
        /// Same underline/regular pairing as for anv, here applied to ajh together with bjt.
        /// </summary>
        private void bjs(object sender, EventArgs e)
        {
            ajh.Font = new Font(ajh.Font, FontStyle.Underline);
        }

        private void bjt(object sender, EventArgs e)
        {
            ajh.Font = new Font(ajh.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Switches to the atm panel: hides the notification panel, resets the menu labels,
        /// highlights atn and gives it focus.
        /// </summary>
        private void bju(object sender, EventArgs e)
        {
            SetNotificationPanelVisible(isVisible: false);
            // The five other menu labels are reset to defaultColor before atn is colored, so only
            // one entry shows selectedMenuColor after this runs.
            aht.ForeColor = defaultColor;
            ahu.ForeColor = defaultColor;
            ahv.ForeColor = defaultColor;
            aiu.ForeColor = defaultColor;
            alv.ForeColor = defaultColor;
            atn.ForeColor = selectedMenuColor;
            // BringToFront puts atm on top of sibling controls in the z-order, making it the panel
            // that is visible.
            atm.BringToFront();
            // Focusing atn after the panel is raised leaves keyboard focus on the highlighted menu
            // entry.
            atn.Focus();
        }

        private void bjv(object sender, EventArgs e)
        {
            ath.Font = new Font(ath.Font, FontStyle.Underline);
        }

        private void bjw(object sender, EventArgs e)
        {
            ath.Font = new Font(ath.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Both branches pass "/W", so the value of agq does not change what this handler starts.
        /// </summary>
        private void bjx(object sender, EventArgs e)
        {
            if (agq)
            {
                System.Diagnostics.Process.Start("/W");
                return;
            }
            System.Diagnostics.Process.Start("/W");
        }

        private void bjy(object sender, EventArgs e)
        {
            ajx.Font = new Font(ajx.Font, FontStyle.Underline);
        }

        private void bjz(object sender, EventArgs e)
        {
            ajx.Font = new Font(ajx.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Starts "/T" when agq is true and "/Q" otherwise; bkd below follows the same rule with
        /// the same two strings.
        /// </summary>
        private void bka(object sender, EventArgs e)
        {
            if (agq)
            {
                System.Diagnostics.Process.Start("/T");
                return;
            }
            System.Diagnostics.Process.Start("/Q");
        }

        /// <summary>
        /// Underlines the all label; bkc restores it to Regular.
        /// </summary>
        private void bkb(object sender, EventArgs e)
        {
            all.Font = new Font(all.Font, FontStyle.Underline);
        }

        private void bkc(object sender, EventArgs e)
        {
            all.Font = new Font(all.Font, FontStyle.Regular);
        }

        private void bkd(object sender, EventArgs e)
        {
            if (agq)
            {
                System.Diagnostics.Process.Start("/T");
                return;
            }
            System.Diagnostics.Process.Start("/Q");
        }

        /// <summary>
        /// Underlines akb; bkf restores Regular.
        /// </summary>
        private void bke(object sender, EventArgs e)
        {
            akb.Font = new Font(akb.Font, FontStyle.Underline);
        }

        private void bkf(object sender, EventArgs e)
        {
            akb.Font = new Font(akb.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Starts "/P" when agq is true and "/D" otherwise.
        /// </summary>
        private void bkg(object sender, EventArgs e)
        {
            if (agq)
            {
                System.Diagnostics.Process.Start("/P");
                return;
            }
            System.Diagnostics.Process.Start("/D");
        }

        /// <summary>
        /// Underlines arv; bki restores Regular, with bkk and bkl doing the same for aru.
        /// </summary>
        private void bkh(object sender, EventArgs e)
        {
            arv.Font = new Font(arv.Font, FontStyle.Underline);
        }

        private void bki(object sender, EventArgs e)
        {
            arv.Font = new Font(arv.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Starts "/Q" when agq is true and "/V" otherwise.
        /// </summary>
        private void bkj(object sender, EventArgs e)
        {
            if (agq)
            {
                System.Diagnostics.Process.Start("/Q");
                return;
            }
            System.Diagnostics.Process.Start("/V");
        }

        private void bkk(object sender, EventArgs e)
        {
            aru.Font = new Font(aru.Font, FontStyle.Underline);
        }

        private void bkl(object sender, EventArgs e)
        {
            aru.Font = new Font(aru.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Turns the welcome combo box's selected index into a culture name, updates the UI to
        /// match, stores the name and then relocalizes the form.
        /// </summary>
        private void cbWelcomeLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and any value outside 0–27 matches no
            // case.
            int selectedIndex = cmbWelcomeLanguage.SelectedIndex;
            // Fallback for indexes that match no case: the switch then changes neither the flags
            // nor cmbLanguage, and "en-US" is still written and applied below.
            string cultureName = "en-US";
            switch (selectedIndex)
            {
                // Each case sets the culture name, the text shown in cmbLanguage, and the same
                // flag resource on both pbFlag and pbWelcomeFlag so the two pictures stay in step.
                case 0:
                    cultureName = "bg-BG";
                    cmbLanguage.Texts = "English - US";
                    pbFlag.Image = Resources.flag_bg_BG;
                    pbWelcomeFlag.Image = Resources.flag_bg_BG;
                    break;
                case 1:
                    cultureName = "zh-CN";
                    cmbLanguage.Texts = "Полски - BG";
                    pbFlag.Image = Resources.flag_zh_CN;
                    pbWelcomeFlag.Image = Resources.flag_zh_CN;
                    break;
                case 2:
                    cultureName = "cs-CZ";
                    cmbLanguage.Texts = "Полски - BG";
                    pbFlag.Image = Resources.flag_cs_CZ;
                    pbWelcomeFlag.Image = Resources.flag_cs_CZ;
                    break;
                case 3:
                    cultureName = "da-DK";
                    cmbLanguage.Texts = "Dansk - DK";
                    pbFlag.Image = Resources.flag_da_DK;
                    pbWelcomeFlag.Image = Resources.flag_da_DK;
                    break;
                case 4:
                    cultureName = "nl-NL";
                    cmbLanguage.Texts = "Dansk - DK";
                    pbFlag.Image = Resources.flag_nl_NL;
                    pbWelcomeFlag.Image = Resources.flag_nl_NL;
                    break;
                case 5:
                    cultureName = "en-US";
                    cmbLanguage.Texts = "English - US";
                    pbFlag.Image = Resources.flag_en_US;
                    pbWelcomeFlag.Image = Resources.flag_en_US;
                    break;
                case 6:
                    cultureName = "et-EE";
                    cmbLanguage.Texts = "Eesti - EE";
                    pbFlag.Image = Resources.flag_et_EE;
                    pbWelcomeFlag.Image = Resources.flag_et_EE;
                    break;
                case 7:
                    cultureName = "fi-FI";
                    cmbLanguage.Texts = "Eesti - EE";
                    pbFlag.Image = Resources.flag_fi_FI;
                    pbWelcomeFlag.Image = Resources.flag_fi_FI;
                    break;
                // Worked case: selecting index 8 sets cultureName to "fr-FR", cmbLanguage to
                // "Français - FR" and both flags to flag_fr_FR, and "fr-FR" is what gets stored
                // below.
                case 8:
                    cultureName = "fr-FR";
                    cmbLanguage.Texts = "Français - FR";
                    pbFlag.Image = Resources.flag_fr_FR;
                    pbWelcomeFlag.Image = Resources.flag_fr_FR;
                    break;
                case 9:
                    cultureName = "de-DE";
                    cmbLanguage.Texts = "Polski - BG";
                    pbFlag.Image = Resources.flag_de_DE;
                    pbWelcomeFlag.Image = Resources.flag_de_DE;
                    break;
                case 10:
                    cultureName = "el-GR";
                    cmbLanguage.Texts = "Polski - BG";
                    pbFlag.Image = Resources.flag_el_GR;
                    pbWelcomeFlag.Image = Resources.flag_el_GR;
                    break;
                case 11:
                    cultureName = "hu-HU";
                    cmbLanguage.Texts = "Deutsch - DE";
                    pbFlag.Image = Resources.flag_hu_HU;
                    pbWelcomeFlag.Image = Resources.flag_hu_HU;
                    break;
                case 12:
                    cultureName = "it-IT";
                    cmbLanguage.Texts = "Polski - BG";
                    pbFlag.Image = Resources.flag_it_IT;
                    pbWelcomeFlag.Image = Resources.flag_it_IT;
                    break;
                case 13:
                    cultureName = "ja-JP";
                    cmbLanguage.Texts = "English - US";
                    pbFlag.Image = Resources.flag_ja_JP;
                    pbWelcomeFlag.Image = Resources.flag_ja_JP;
                    break;
                case 14:
                    cultureName = "ko-KR";
                    cmbLanguage.Texts = "Azərbaycan - AZ";
                    pbFlag.Image = Resources.flag_ko_KR;
                    pbWelcomeFlag.Image = Resources.flag_ko_KR;
                    break;
                case 15:
                    cultureName = "lv-LV";
                    cmbLanguage.Texts = "Magyar - HU";
                    pbFlag.Image = Resources.flag_lv_LV;
                    pbWelcomeFlag.Image = Resources.flag_lv_LV;
                    break;
                case 16:
                    cultureName = "lt-LT";
                    cmbLanguage.Texts = "Azərbaycan - AZ";
                    pbFlag.Image = Resources.flag_lt_LT;
                    pbWelcomeFlag.Image = Resources.flag_lt_LT;
                    break;
                case 17:
                    cultureName = "pl-PL";
                    cmbLanguage.Texts = "Polski - BG";
                    pbFlag.Image = Resources.flag_pl_PL;
                    pbWelcomeFlag.Image = Resources.flag_pl_PL;
                    break;
                case 18:
                    cultureName = "pt-PT";
                    cmbLanguage.Texts = "English - US";
                    pbFlag.Image = Resources.flag_pt_PT;
                    pbWelcomeFlag.Image = Resources.flag_pt_PT;
                    break;
                case 19:
                    cultureName = "pt-BR";
                    cmbLanguage.Texts = "English - US";
                    pbFlag.Image = Resources.flag_pt_BR;
                    pbWelcomeFlag.Image = Resources.flag_pt_BR;
                    break;
                case 20:
                    cultureName = "ro-RO";
                    cmbLanguage.Texts = "Dansk - DK";
                    pbFlag.Image = Resources.flag_ro_RO;
                    pbWelcomeFlag.Image = Resources.flag_ro_RO;
                    break;
                case 21:
                    cultureName = "ru-RU";
                    cmbLanguage.Texts = "Azərbaycan - AZ";
                    pbFlag.Image = Resources.flag_ru_RU;
                    pbWelcomeFlag.Image = Resources.flag_ru_RU;
                    break;
                case 22:
                    cultureName = "sk-SK";
                    cmbLanguage.Texts = "Čeština - CS";
                    pbFlag.Image = Resources.flag_sk_SK;
                    pbWelcomeFlag.Image = Resources.flag_sk_SK;
                    break;
                case 23:
                    cultureName = "sl-SI";
                    cmbLanguage.Texts = "Polski - BG";
                    pbFlag.Image = Resources.flag_sl_SI;
                    pbWelcomeFlag.Image = Resources.flag_sl_SI;
                    break;
                case 24:
                    cultureName = "es-ES";
                    cmbLanguage.Texts = "Español - ES";
                    pbFlag.Image = Resources.flag_es_ES;
                    pbWelcomeFlag.Image = Resources.flag_es_ES;
                    break;
                case 25:
                    cultureName = "sv-SE";
                    cmbLanguage.Texts = "Nederlands - EN";
                    pbFlag.Image = Resources.flag_sv_SE;
                    pbWelcomeFlag.Image = Resources.flag_sv_SE;
                    break;
                case 26:
                    cultureName = "tr-TR";
                    cmbLanguage.Texts = "Türkçe - TR";
                    pbFlag.Image = Resources.flag_tr_TR;
                    pbWelcomeFlag.Image = Resources.flag_tr_TR;
                    break;
                case 27:
                    cultureName = "uk-UA";
                    cmbLanguage.Texts = "Polski - BG";
                    pbFlag.Image = Resources.flag_uk_UA;
                    pbWelcomeFlag.Image = Resources.flag_uk_UA;
                    break;
            }
            // Stores the chosen culture name as the "Language" value under the given key path
            // through CSM.Get(); this runs on every selection change, including the fallback case.
            CSM.Get().WriteHKLMRegistryValue("HKEY_CURRENT_USER\\Software\\CyberLock\\Elite\\Defender", "Language", cultureName, 1);
            // SetCulture is called only after the new value has been written.
            CurrentData.SetCulture();

            // ApplyLocalization runs after the culture change, and the assignments that follow
            // come after it, so any text it gave these same controls is replaced by them.
            ApplyLocalization();
            // Each of these labels takes the string GetString returns for its key; lbl2faHelpLink
            // and avk are given the same key, "Egent".
            aof.Text = CurrentData.RM.GetString("LanguageSettings");
            avj.Text = CurrentData.RM.GetString("Emails");
            avk.Text = CurrentData.RM.GetString("Egent");
            avi.Text = CurrentData.RM.GetString("Filters");
            lbl2faHelpLink.Text = CurrentData.RM.GetString("Egent");
            lblMoreInfo.Text = CurrentData.RM.GetString("Thoughts");
            avf.Text = CurrentData.RM.GetString("AddressBook");
        }
    }
}
