/*
 * Translates and re-lays-out the main window for the language currently chosen. ApplyLocalization
 * does nothing unless CurrentData.RM is set. Otherwise it first calls LoadLanguageSelection,
 * UpdateProtectionStatus and RefreshStatus. It then picks font sizes, combo widths and label
 * positions from the three-letter code returned by CurrentData.LanguageValue, fills control texts
 * from RM by string key, and finally repositions controls using their widths after the new texts.
 * Any exception ends the run silently, so steps already done stay applied and later ones are
 * skipped.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Data.SQLite;
using System.ServiceModel;
using Features;
using System.Net.Sockets;
using System.Text;
using System.Net.NetworkInformation;
using CyberLock.API;
namespace CalvaVo
{
    partial class CalvaVoMain : Form
    {
        /// <summary>
        /// Meant to be called whenever RM or the language changes. It assumes every combo box it
        /// reads has a selected item, because each one's SelectedItem text is used as a lookup key.
        /// </summary>
        private void ApplyLocalization()
        {
            string language;
            // Holds ako.Width once, so the right-alignment block near the end measures every label
            // against the same panel edge.
            int panelWidth;
            // The empty catch swallows every exception, including a null SelectedItem or a failing
            // lookup. The method stops at the failing line, and controls handled before it keep
            // their new text and layout.
            try
            {
                // With no RM loaded there is nothing to look texts up in, so the whole method is a
                // no-op.
                if (CurrentData.RM != null)
                {
                    // These three calls run before any text is assigned, so the texts and layout
                    // set below are applied after anything they change.
                    LoadLanguageSelection();
                    UpdateProtectionStatus();
                    RefreshStatus();
                    // The code is compared by exact, case-sensitive string equality throughout. A
                    // code that matches none of the lists gets the default sizes and positions in
                    // every else branch.
                    language = CurrentData.LanguageValue();
                    // Three size tiers for amy: "ger" and "ukr" get 8.25, "com", "pol", "kor",
                    // "nor", "ita", "rus" and "spa" get 9, and every other code gets 9.75. Each
                    // new Font keeps only the old family, so a size change drops any style the old
                    // font had.
                    if (language == "ger" || language == "ukr")
                        amy.Font = new Font(amy.Font.FontFamily, 8.25f);
                    else if (language == "com" || language == "pol" || language == "com" || language == "kor" || language == "ukr" || language == "ger" || language == "nor" || language == "ita" || language == "ita" || language == "nor" || language == "ger" || language == "rus" || language == "ukr" || language == "ger" || language == "kor" || language == "spa" || language == "kor" || language == "nor" || language == "ukr")
                        amy.Font = new Font(amy.Font.FontFamily, 9f);
                    else
                        amy.Font = new Font(amy.Font.FontFamily, 9.75f);
                    // Only four controls are handled by this test. They share one tier: "spa",
                    // "kor", "com", "ita", "pol", "rus", "ger" and "ukr" give 9 for all four, and
                    // any other code gives 9.75. Keep the four together, because they also get
                    // matching two-paragraph texts further down.
                    if (language == "spa" || language == "kor" || language == "com" || language == "ita" || language == "com" || language == "pol" || language == "rus" || language == "ita" || language == "ger" || language == "spa" || language == "ukr" || language == "rus" || language == "com" || language == "pol")
                    {
                        aos.Font = new Font(aos.Font.FontFamily, 9f);
                        aor.Font = new Font(aor.Font.FontFamily, 9f);
                        aoq.Font = new Font(aoq.Font.FontFamily, 9f);
                        aop.Font = new Font(aop.Font.FontFamily, 9f);
                    }
                    else
                    {
                        aos.Font = new Font(aos.Font.FontFamily, 9.75f);
                        aor.Font = new Font(aor.Font.FontFamily, 9.75f);
                        aoq.Font = new Font(aoq.Font.FontFamily, 9.75f);
                        aop.Font = new Font(aop.Font.FontFamily, 9.75f);
                    }
                    // asv is moved 20 pixels lower, to Top 70 instead of 50, for "spa", "swe",
                    // "tur" and "pol".
                    if (language == "spa" || language == "swe" || language == "spa" || language == "tur" || language == "pol" || language == "tur")
                        asv.Top = 70;
                    else
                        asv.Top = 50;
                    // anh uses 9 for "tur", "pol", "ita", "kor", "com", "spa", "cze" and "srp",
                    // and 9.75 otherwise. anh later gets a five-paragraph text.
                    if (language == "tur" || language == "tur" || language == "pol" || language == "ita" || language == "kor" || language == "com" || language == "spa" || language == "kor" || language == "ita" || language == "com" || language == "cze" || language == "srp")
                        anh.Font = new Font(anh.Font.FontFamily, 9f);
                    else
                        anh.Font = new Font(anh.Font.FontFamily, 9.75f);
                    // aqj uses 9 for "com", "ita", "cze", "tur", "pol", "spa", "rus", "kor" and
                    // "ger", and 9.75 otherwise.
                    if (language == "com" || language == "ita" || language == "cze" || language == "tur" || language == "pol" || language == "spa" || language == "cze" || language == "rus" || language == "rus" || language == "cze" || language == "spa" || language == "kor" || language == "kor" || language == "ita" || language == "cze" || language == "ger" || language == "ger" || language == "ger" || language == "tur" || language == "rus")
                        aqj.Font = new Font(aqj.Font.FontFamily, 9f);
                    else
                        aqj.Font = new Font(aqj.Font.FontFamily, 9.75f);
                    // For "ger" and "tur" the three reactivation combos grow from 110 to 120
                    // pixels. amk, aml and amm move from Left 130 to 140, so the extra 10 pixels
                    // of combo width is matched by the same 10-pixel shift of those three labels.
                    if (language == "ger" || language == "tur")
                    {
                        cmbRealtimeProtectionReactivation.Width = 120;
                        cmbCloudDeliveredProtectionReactivation.Width = 120;
                        cmbWindowsFirewallReactivation.Width = 120;
                        amk.Left = 140;
                        aml.Left = 140;
                        amm.Left = 140;
                    }
                    else
                    {
                        cmbRealtimeProtectionReactivation.Width = 110;
                        cmbCloudDeliveredProtectionReactivation.Width = 110;
                        cmbWindowsFirewallReactivation.Width = 110;
                        amk.Left = 130;
                        aml.Left = 130;
                        amm.Left = 130;
                    }
                    // From here on each control's text is looked up in RM by a fixed string key.
                    // Several controls share a key and so show the same string. Changing a key
                    // here changes only that control's text.
                    aht.Text = CurrentData.RM.GetString("18");
                    ahu.Text = CurrentData.RM.GetString("10");
                    ahv.Text = CurrentData.RM.GetString("8");
                    aiu.Text = CurrentData.RM.GetString("6");
                    alv.Text = CurrentData.RM.GetString("7");
                    atn.Text = CurrentData.RM.GetString("19");
                    ajc.Text = CurrentData.RM.GetString("19");
                    aje.Text = CurrentData.RM.GetString("19");
                    ajh.Text = CurrentData.RM.GetString("19");
                    ath.Text = CurrentData.RM.GetString("3");
                    ajx.Text = CurrentData.RM.GetString("19");
                    amr.Text = CurrentData.RM.GetString("7");
                    ast.Text = CurrentData.RM.GetString("6");
                    // Some controls are set through a Texts property instead of Text. They are a
                    // different control type, and their text must go through that property.
                    anm.Texts = CurrentData.RM.GetString("10");
                    ann.Text = CurrentData.RM.GetString("5");
                    ano.Text = CurrentData.RM.GetString("6");
                    ana.Text = CurrentData.RM.GetString("5");
                    aoy.Text = CurrentData.RM.GetString("6");
                    aot.Text = CurrentData.RM.GetString("8");
                    aox.Text = CurrentData.RM.GetString("6");
                    aou.Text = CurrentData.RM.GetString("5");
                    // loadQuarantineWindow runs in the middle of the text assignments. Anything it
                    // sets can be overwritten by the assignments that follow, and it cannot see
                    // their new values.
                    loadQuarantineWindow();
                    all.Text = CurrentData.RM.GetString("8");
                    arf.Texts = CurrentData.RM.GetString("8");
                    aka.Text = CurrentData.RM.GetString("5");
                    asq.Text = CurrentData.RM.GetString("10");
                    asc.Text = CurrentData.RM.GetString("10");
                    asi.Text = CurrentData.RM.GetString("7");
                    asj.Text = CurrentData.RM.GetString("10");
                    ard.Text = CurrentData.RM.GetString("5");
                    ajz.Text = CurrentData.RM.GetString("5");
                    akq.Text = CurrentData.RM.GetString("5");
                    arh.Text = CurrentData.RM.GetString("8");
                    ark.Text = CurrentData.RM.GetString("9");
                    arn.Text = CurrentData.RM.GetString("12");
                    arl.Text = CurrentData.RM.GetString("5");
                    arm.Text = CurrentData.RM.GetString("5");
                    aro.Text = CurrentData.RM.GetString("6");
                    ari.Text = CurrentData.RM.GetString("10");
                    akb.Text = CurrentData.RM.GetString("5");
                    ali.Text = CurrentData.RM.GetString("6");
                    alc.Text = CurrentData.RM.GetString("6");
                    ava.Text = CurrentData.RM.GetString("5");
                    alb.Text = CurrentData.RM.GetString("5");
                    anv.Text = CurrentData.RM.GetString("7");
                    lblControlledFolderAccessAuditMode.Text = CurrentData.RM.GetString("11");
                    lblControlledFolderAccessBlockDiskModification.Text = CurrentData.RM.GetString("15");
                    anu.Text = CurrentData.RM.GetString("9");
                    ant.Text = CurrentData.RM.GetString("10");
                    anz.Text = CurrentData.RM.GetString("12");
                    lblNetworkProtectionAuditMode.Text = CurrentData.RM.GetString("5");
                    ahx.Text = CurrentData.RM.GetString("9");
                    aif.Text = CurrentData.RM.GetString("7");
                    lblPuaProtectionAuditMode.Text = CurrentData.RM.GetString("7");
                    aia.Text = CurrentData.RM.GetString("10");
                    // For combo boxes the key is the selected item's ToString(), so each item's
                    // value must also exist as a key in RM. With nothing selected, SelectedItem is
                    // null, and this line throws into the empty catch.
                    cmbCloudProtectionLevel.Texts = CurrentData.RM.GetString(cmbCloudProtectionLevel.SelectedItem.ToString());
                    akw.Text = CurrentData.RM.GetString("8");
                    cmbCloudCheckTimeout.Texts = CurrentData.RM.GetString(cmbCloudCheckTimeout.SelectedItem.ToString());
                    akx.Text = CurrentData.RM.GetString("9");
                    cmbSmartScreen.Texts = CurrentData.RM.GetString(cmbSmartScreen.SelectedItem.ToString());
                    asg.Text = CurrentData.RM.GetString("5");
                    aso.Text = CurrentData.RM.GetString("9");
                    asp.Text = CurrentData.RM.GetString("5");
                    ass.Text = CurrentData.RM.GetString("13");
                    asr.Text = CurrentData.RM.GetString("15");
                    akv.Text = CurrentData.RM.GetString("5");
                    ahq.Text = CurrentData.RM.GetString("9");
                    aic.Text = CurrentData.RM.GetString("6");
                    aib.Text = CurrentData.RM.GetString("10");
                    aid.Text = CurrentData.RM.GetString("8");
                    aqe.Text = CurrentData.RM.GetString("7");
                    apq.Text = CurrentData.RM.GetString("7");
                    aqh.Text = CurrentData.RM.GetString("10");
                    arv.Text = CurrentData.RM.GetString("9");
                    arx.Text = CurrentData.RM.GetString("10");
                    ary.Text = CurrentData.RM.GetString("6");
                    arr.Text = CurrentData.RM.GetString("5");
                    aru.Text = CurrentData.RM.GetString("7");
                    ape.Text = CurrentData.RM.GetString("11");
                    aqc.Text = CurrentData.RM.GetString("7");
                    aqa.Text = CurrentData.RM.GetString("6");
                    apa.Text = CurrentData.RM.GetString("8");
                    apj.Text = CurrentData.RM.GetString("9");
                    api.Text = CurrentData.RM.GetString("8");
                    apf.Text = CurrentData.RM.GetString("10");
                    apm.Text = CurrentData.RM.GetString("8");
                    apu.Text = CurrentData.RM.GetString("6");
                    cmbAverageCpuLoad.Texts = CurrentData.RM.GetString(cmbAverageCpuLoad.SelectedItem.ToString());
                    apy.Text = CurrentData.RM.GetString("11");
                    cmbSignatureUpdateInterval.Texts = CurrentData.RM.GetString(cmbSignatureUpdateInterval.SelectedItem.ToString());
                    apw.Text = CurrentData.RM.GetString("10");
                    apd.Text = CurrentData.RM.GetString("6");
                    cmbLowThreatAction.Texts = CurrentData.RM.GetString(cmbLowThreatAction.SelectedItem.ToString());
                    aqx.Text = CurrentData.RM.GetString("9");
                    cmbModerateThreatAction.Texts = CurrentData.RM.GetString(cmbModerateThreatAction.SelectedItem.ToString());
                    aqu.Text = CurrentData.RM.GetString("8");
                    cmbHighThreatAction.Texts = CurrentData.RM.GetString(cmbHighThreatAction.SelectedItem.ToString());
                    aqs.Text = CurrentData.RM.GetString("6");
                    cmbSevereThreatAction.Texts = CurrentData.RM.GetString(cmbSevereThreatAction.SelectedItem.ToString());
                    aqq.Text = CurrentData.RM.GetString("8");
                    aqw.Text = CurrentData.RM.GetString("9");
                    cmbAsrRule1.Texts = CurrentData.RM.GetString(cmbAsrRule1.SelectedItem.ToString());
                    cmbAsrRule2.Texts = CurrentData.RM.GetString(cmbAsrRule2.SelectedItem.ToString());
                    ait.Text = CurrentData.RM.GetString("5");
                    ais.Text = CurrentData.RM.GetString("5");
                    akp.Text = CurrentData.RM.GetString("7");
                    cmbAsrRule3.Texts = CurrentData.RM.GetString(cmbAsrRule3.SelectedItem.ToString());
                    cmbAsrRule4.Texts = CurrentData.RM.GetString(cmbAsrRule4.SelectedItem.ToString());
                    aiq.Text = CurrentData.RM.GetString("7");
                    aip.Text = CurrentData.RM.GetString("5");
                    akn.Text = CurrentData.RM.GetString("7");
                    cmbAsrRule5.Texts = CurrentData.RM.GetString(cmbAsrRule5.SelectedItem.ToString());
                    cmbAsrRule6.Texts = CurrentData.RM.GetString(cmbAsrRule6.SelectedItem.ToString());
                    cmbAsrRule7.Texts = CurrentData.RM.GetString(cmbAsrRule7.SelectedItem.ToString());
                    cmbAsrRule8.Texts = CurrentData.RM.GetString(cmbAsrRule8.SelectedItem.ToString());
                    cmbAsrRule9.Texts = CurrentData.RM.GetString(cmbAsrRule9.SelectedItem.ToString());
                    cmbAsrRule10.Texts = CurrentData.RM.GetString(cmbAsrRule10.SelectedItem.ToString());
                    cmbAsrRule11.Texts = CurrentData.RM.GetString(cmbAsrRule11.SelectedItem.ToString());
                    air.Text = CurrentData.RM.GetString("8");
                    aio.Text = CurrentData.RM.GetString("8");
                    ain.Text = CurrentData.RM.GetString("0");
                    aim.Text = CurrentData.RM.GetString("3");
                    ail.Text = CurrentData.RM.GetString("8");
                    aik.Text = CurrentData.RM.GetString("9");
                    aij.Text = CurrentData.RM.GetString("8");
                    akj.Text = CurrentData.RM.GetString("7");
                    cmbAsrRule12.Texts = CurrentData.RM.GetString(cmbAsrRule12.SelectedItem.ToString());
                    cmbAsrRule13.Texts = CurrentData.RM.GetString(cmbAsrRule13.SelectedItem.ToString());
                    akg.Text = CurrentData.RM.GetString("10");
                    akf.Text = CurrentData.RM.GetString("9");
                    akh.Text = CurrentData.RM.GetString("6");
                    cmbAsrRule14.Texts = CurrentData.RM.GetString(cmbAsrRule14.SelectedItem.ToString());
                    cmbAsrRule16.Texts = CurrentData.RM.GetString(cmbAsrRule16.SelectedItem.ToString());
                    cmbAsrRule15.Texts = CurrentData.RM.GetString(cmbAsrRule15.SelectedItem.ToString());
                    aig.Text = CurrentData.RM.GetString("5");
                    aii.Text = CurrentData.RM.GetString("15");
                    aih.Text = CurrentData.RM.GetString("8");
                    akl.Text = CurrentData.RM.GetString("7");
                    ama.Text = CurrentData.RM.GetString("8");
                    amb.Text = CurrentData.RM.GetString("12");
                    amc.Text = CurrentData.RM.GetString("7");
                    alz.Text = CurrentData.RM.GetString("16");
                    // The three reactivation combos get translated selections here, after their
                    // widths were chosen by language near the top of the method.
                    cmbRealtimeProtectionReactivation.Texts = CurrentData.RM.GetString(cmbRealtimeProtectionReactivation.SelectedItem.ToString());
                    cmbCloudDeliveredProtectionReactivation.Texts = CurrentData.RM.GetString(cmbCloudDeliveredProtectionReactivation.SelectedItem.ToString());
                    cmbWindowsFirewallReactivation.Texts = CurrentData.RM.GetString(cmbWindowsFirewallReactivation.SelectedItem.ToString());
                    amk.Text = CurrentData.RM.GetString("9");
                    aml.Text = CurrentData.RM.GetString("10");
                    amm.Text = CurrentData.RM.GetString("6");
                    amj.Text = CurrentData.RM.GetString("9");
                    aty.Text = CurrentData.RM.GetString("8");
                    atz.Text = CurrentData.RM.GetString("6");
                    ats.Text = CurrentData.RM.GetString("8");
                    aua.Text = CurrentData.RM.GetString("7");
                    att.Text = CurrentData.RM.GetString("7");
                    aun.Text = CurrentData.RM.GetString("7");
                    cmbPreferRule.Texts = CurrentData.RM.GetString(cmbPreferRule.SelectedItem.ToString());
                    aub.Text = CurrentData.RM.GetString("6");
                    auv.Text = CurrentData.RM.GetString("5");
                    // UpdateWdacStatusDisplay runs before the three combos below get their
                    // fixed-key texts, so those texts replace whatever it put in them.
                    UpdateWdacStatusDisplay();
                    // These three combos use fixed keys rather than their selection, so they show
                    // the same text whatever item is selected.
                    cmbWdacPolicyUpdate.Texts = CurrentData.RM.GetString("7");
                    cmbScanLocation.Texts = CurrentData.RM.GetString("7");
                    cmbAuditPeriod.Texts = CurrentData.RM.GetString("6");
                    auu.Text = CurrentData.RM.GetString("7");
                    aui.Text = CurrentData.RM.GetString("5");
                    asf.Text = CurrentData.RM.GetString("7");
                    aoe.Text = CurrentData.RM.GetString("5");
                    aof.Text = CurrentData.RM.GetString("6");
                    aol.Text = CurrentData.RM.GetString("5");
                    aoj.Text = CurrentData.RM.GetString("5");
                    aoh.Text = CurrentData.RM.GetString("6");
                    aon.Text = CurrentData.RM.GetString("6");
                    // Each of these four controls gets two looked-up strings separated by a blank
                    // line, made of two Environment.NewLine. They are the same four whose font
                    // size was chosen together above.
                    aos.Text = CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("5");
                    aor.Text = CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("5");
                    aoq.Text = CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("5");
                    aop.Text = CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("8");
                    // amy's multi-paragraph text is built by concatenation in a fixed order.
                    // Inserting or moving a piece changes the order of the paragraphs shown.
                    amy.Text = CurrentData.RM.GetString("6") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("7") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("6") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("6") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("6") + CurrentData.RM.GetString("10") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("7") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("6");
                    anc.Text = CurrentData.RM.GetString("7") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("9") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("3") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("4") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("9");
                    anh.Text = CurrentData.RM.GetString("8") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("7") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("4") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("3");
                    aqj.Text = CurrentData.RM.GetString("4") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("3");
                    asb.Text = CurrentData.RM.GetString("8");
                    aqm.Text = CurrentData.RM.GetString("8") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("6") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("5") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("6");
                    ara.Text = CurrentData.RM.GetString("6") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("8");
                    anj.Text = CurrentData.RM.GetString("9");
                    anl.Text = CurrentData.RM.GetString("10");
                    aud.Text = CurrentData.RM.GetString("9") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("3") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("8") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("8") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("7");
                    auf.Text = CurrentData.RM.GetString("6") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("4") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("9") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("8") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("9");
                    // LoadLanguageSelection is called a second time, now after all texts are
                    // assigned, and UpdateWdacDisplay follows it. Whatever these two change is
                    // applied on top of the new texts and before the layout pass.
                    LoadLanguageSelection();
                    UpdateWdacDisplay();
                    // The layout pass comes after every text assignment, so any width change a
                    // control makes for its new text is taken into account. Here aox is centred in
                    // amz. For example, amz 400 wide and aox 120 wide gives Left 200 - 60 = 140.
                    aox.Left = amz.Width / 2 - aox.Width / 2;
                    // aou is right-aligned with an 11-pixel margin. For example, amz 400 wide and
                    // aou 80 wide gives Left 309.
                    aou.Left = amz.Width - aou.Width - 11;
                    // These six controls are each centred horizontally in anb, using the same
                    // half-width subtraction as aox.
                    asj.Left = anb.Width / 2 - asj.Width / 2;
                    aro.Left = anb.Width / 2 - aro.Width / 2;
                    arh.Left = anb.Width / 2 - arh.Width / 2;
                    arn.Left = anb.Width / 2 - arn.Width / 2;
                    arm.Left = anb.Width / 2 - arm.Width / 2;
                    ari.Left = anb.Width / 2 - ari.Width / 2;
                    // This starts a right-to-left chain. atn's right edge is placed 4 pixels
                    // inside ajw.Left + aiw.Width. For example, ajw.Left 10, aiw.Width 500 and atn
                    // 60 wide gives Left 446.
                    atn.Left = ajw.Left + aiw.Width - atn.Width - 4;
                    // Each of the following labels sits 5 pixels left of the one placed before it.
                    // Continuing the example, alv 50 wide gives 446 - 50 - 5 = 391. The order of
                    // these lines must follow the chain.
                    alv.Left = atn.Left - alv.Width - 5;
                    aiu.Left = alv.Left - aiu.Width - 5;
                    ahv.Left = aiu.Left - ahv.Width - 5;
                    ahu.Left = ahv.Left - ahu.Width - 5;
                    aht.Left = ahu.Left - aht.Width - 5;
                    // This is a left-to-right chain: each control starts 5 pixels after the right
                    // edge of the previous one, beginning from
                    // lblControlledFolderAccessAuditMode's current position. Swapping two lines
                    // would place a control from a stale neighbour position.
                    lblControlledFolderAccessBlockDiskModification.Left = lblControlledFolderAccessAuditMode.Left + lblControlledFolderAccessAuditMode.Width + 5;
                    aoa.Left = lblControlledFolderAccessBlockDiskModification.Left + lblControlledFolderAccessBlockDiskModification.Width + 5;
                    anu.Left = aoa.Left + aoa.Width + 5;
                    ant.Left = anu.Left + anu.Width + 5;
                    // Same 5-pixel left-to-right chain for aib and aid, anchored on aic.
                    aib.Left = aic.Left + aic.Width + 5;
                    aid.Left = aib.Left + aib.Width + 5;
                    // ako's width is the right edge that the next five labels align against.
                    panelWidth = ako.Width;
                    // AutoSize is switched on before Width is read, so the width follows the new
                    // text. Each label is then right-aligned 6 pixels inside the panel. For
                    // example, panelWidth 600 and a label 90 wide gives Left 504.
                    akp.AutoSize = true;
                    akp.Left = panelWidth - akp.Width - 6;
                    akn.AutoSize = true;
                    akn.Left = panelWidth - akn.Width - 6;
                    akj.AutoSize = true;
                    akj.Left = panelWidth - akj.Width - 6;
                    akh.AutoSize = true;
                    akh.Left = panelWidth - akh.Width - 6;
                    akl.AutoSize = true;
                    akl.Left = panelWidth - akl.Width - 6;
                    // AutoSize is turned off so that the explicit Width assignment below holds
                    // instead of being recalculated from the text.
                    ais.AutoSize = false;
                    // The expression reduces to asu.Left - ais.Left - 5, so ais stretches to end 5
                    // pixels before asu. For example, ais.Left 20 and asu.Left 300 gives Width
                    // 275. A result of zero or less happens when asu is not to the right of ais.
                    ais.Width = panelWidth - ais.Left - (panelWidth - asu.Left) - 5;
                    aig.AutoSize = false;
                    // aig likewise ends 5 pixels before akl. It relies on akl having just been
                    // right-aligned above, so this line must stay after that block.
                    aig.Width = panelWidth - aig.Left - (panelWidth - akl.Left) - 5;
                }
            }
            catch (Exception) { }
        }
    }
}
