/*
 * Fills the form's settings combo boxes with fixed choice lists. One method empties the Items
 * collection of each box, and the other appends a fixed list to each of the same thirty-six boxes.
 * AddRange appends rather than replaces, so calling the clear first keeps a refill from doubling
 * every list. Each entry is the object returned by fq.cqa for one Resources value and one integer.
 * An entry's index in its box equals its position in the array literal here.
 */
using System.Windows.Forms;
using CalvaVo.Properties;
using System.Data.SQLite;
using System.Collections.Generic;
using CyberLock.API;

namespace CalvaVo
{
	internal partial class CalvaVoMain : Form
	{
		/// <summary>
		/// Clears the boxes one by one with no condition. An already empty box is cleared without
		/// error, so the call can be repeated safely before any refill.
		/// </summary>
		private void DefenderListToComboListBox()
		{
			this.cmbEmailClientLinks.Items.Clear();
			this.anm.Items.Clear();
			this.arf.Items.Clear();
			this.cmbCloudProtectionLevel.Items.Clear();
			this.cmbCloudCheckTimeout.Items.Clear();
			this.cmbSmartScreen.Items.Clear();
			this.cmbAverageCpuLoad.Items.Clear();
			this.cmbSignatureUpdateInterval.Items.Clear();
			this.cmbLowThreatAction.Items.Clear();
			this.cmbModerateThreatAction.Items.Clear();
			this.cmbHighThreatAction.Items.Clear();
			this.cmbSevereThreatAction.Items.Clear();
			this.cmbAsrRule1.Items.Clear();
			this.cmbAsrRule2.Items.Clear();
			this.cmbAsrRule3.Items.Clear();
			this.cmbAsrRule4.Items.Clear();
			this.cmbAsrRule5.Items.Clear();
			this.cmbAsrRule6.Items.Clear();
			this.cmbAsrRule7.Items.Clear();
			this.cmbAsrRule8.Items.Clear();
			this.cmbAsrRule9.Items.Clear();
			this.cmbAsrRule10.Items.Clear();
			this.cmbAsrRule11.Items.Clear();
			this.cmbAsrRule12.Items.Clear();
			this.cmbAsrRule13.Items.Clear();
			this.cmbAsrRule14.Items.Clear();
			// Rule 16 comes before rule 15 here and in the fill. Each box is cleared and filled on
			// its own, so this order has no effect on the result.
			this.cmbAsrRule16.Items.Clear();
			this.cmbAsrRule15.Items.Clear();
			this.cmbRealtimeProtectionReactivation.Items.Clear();
			this.cmbCloudDeliveredProtectionReactivation.Items.Clear();
			this.cmbWindowsFirewallReactivation.Items.Clear();
			this.cmbPreferRule.Items.Clear();
			this.cmbWdacLockdown.Items.Clear();
			this.cmbWdacPolicyUpdate.Items.Clear();
			this.cmbScanLocation.Items.Clear();
			this.cmbAuditPeriod.Items.Clear();
		}

		/// <summary>
		/// Keeps whatever is already in each box's Items and adds after it, so call it only on
		/// empty boxes, for example right after DefenderListToComboListBox. Every fq.cqa call runs
		/// again on each call of this method, so the lists are rebuilt from Resources each time
		/// rather than reused.
		/// </summary>
		private void ProgramsBreakList()
		{
			// Example of the index mapping: these five entries take indices 0 to 4 in order, so
			// the one built from Resources.fayy is index 4. Code that selects by SelectedIndex
			// reaches an entry only through this position.
			this.cmbEmailClientLinks.Items.AddRange(new object[] {
			fq.cqa(Resources.fayu, 7),
			fq.cqa(Resources.fayv, 7),
			fq.cqa(Resources.fayw, 1),
			fq.cqa(Resources.fayx, 7),
			fq.cqa(Resources.fayy, 5)});
			this.anm.Items.AddRange(new object[] {
			fq.cqa(Resources.fayz, 4),
			fq.cqa(Resources.fazb, 8),
			fq.cqa(Resources.fazc, 5),
			fq.cqa(Resources.fazd, 1)});
			this.arf.Items.AddRange(new object[] {
			fq.cqa(Resources.faze, 8),
			fq.cqa(Resources.fazf, 8),
			fq.cqa(Resources.fazg, 6),
			fq.cqa(Resources.fazh, 6)});
			this.cmbCloudProtectionLevel.Items.AddRange(new object[] {
			fq.cqa(Resources.fazi, 6),
			fq.cqa(Resources.fazj, 0),
			fq.cqa(Resources.fazk, 6),
			fq.cqa(Resources.fazl, 7),
			fq.cqa(Resources.fazm, 7)});
			this.cmbCloudCheckTimeout.Items.AddRange(new object[] {
			fq.cqa(Resources.fazn, 8),
			fq.cqa(Resources.fazo, 4),
			fq.cqa(Resources.fazp, 7),
			fq.cqa(Resources.fazq, 7),
			fq.cqa(Resources.fazr, 7),
			fq.cqa(Resources.fazs, 3)});
			this.cmbSmartScreen.Items.AddRange(new object[] {
			fq.cqa(Resources.fazu, 7),
			fq.cqa(Resources.fazv, 1),
			fq.cqa(Resources.fazw, 3),
			fq.cqa(Resources.fazx, 0)});
			this.cmbAverageCpuLoad.Items.AddRange(new object[] {
			fq.cqa(Resources.fazy, 0),
			fq.cqa(Resources.fbab, 6),
			fq.cqa(Resources.fbac, 1),
			fq.cqa(Resources.fbad, 4),
			fq.cqa(Resources.fbae, 6),
			fq.cqa(Resources.fbaf, 6),
			fq.cqa(Resources.fbag, 3),
			fq.cqa(Resources.fbah, 5)});
			// Nine entries, indices 0 to 8. Inserting one in the middle moves every later entry up
			// by one index.
			this.cmbSignatureUpdateInterval.Items.AddRange(new object[] {
			fq.cqa(Resources.fbai, 2),
			fq.cqa(Resources.fbaj, 8),
			fq.cqa(Resources.fbak, 7),
			fq.cqa(Resources.fbal, 1),
			fq.cqa(Resources.fbam, 7),
			fq.cqa(Resources.fban, 2),
			fq.cqa(Resources.fbao, 4),
			fq.cqa(Resources.fbap, 0),
			fq.cqa(Resources.fbaq, 3)});
			// The four threat-action boxes do not share one list. Low and moderate take seven
			// entries each, while high and severe take five each. An index such as 6 is valid in
			// the first two but out of range in the last two.
			this.cmbLowThreatAction.Items.AddRange(new object[] {
			fq.cqa(Resources.fbar, 6),
			fq.cqa(Resources.fbas, 0),
			fq.cqa(Resources.fbat, 7),
			fq.cqa(Resources.fbau, 0),
			fq.cqa(Resources.fbav, 7),
			fq.cqa(Resources.fbaw, 2),
			fq.cqa(Resources.fbax, 7)});
			this.cmbModerateThreatAction.Items.AddRange(new object[] {
			fq.cqa(Resources.fbay, 3),
			fq.cqa(Resources.fbaz, 6),
			fq.cqa(Resources.fbbb, 3),
			fq.cqa(Resources.fbbc, 0),
			fq.cqa(Resources.fbbd, 8),
			fq.cqa(Resources.fbbe, 6),
			fq.cqa(Resources.fbbf, 8)});
			this.cmbHighThreatAction.Items.AddRange(new object[] {
			fq.cqa(Resources.fbbg, 4),
			fq.cqa(Resources.fbbh, 0),
			fq.cqa(Resources.fbbi, 7),
			fq.cqa(Resources.fbbj, 5),
			fq.cqa(Resources.fbbk, 4)});
			this.cmbSevereThreatAction.Items.AddRange(new object[] {
			fq.cqa(Resources.fbbl, 7),
			fq.cqa(Resources.fbbm, 3),
			fq.cqa(Resources.fbbn, 8),
			fq.cqa(Resources.fbbo, 8),
			fq.cqa(Resources.fbbp, 2)});
			// Rule boxes differ in length: rules 1, 4 and 12 get three entries and the other
			// thirteen get four. So index 3 exists only in the four-entry boxes, and adding an
			// entry to one rule changes only that box.
			this.cmbAsrRule1.Items.AddRange(new object[] {
			fq.cqa(Resources.fbbq, 3),
			fq.cqa(Resources.fbbr, 3),
			fq.cqa(Resources.fbbs, 7)});
			this.cmbAsrRule2.Items.AddRange(new object[] {
			fq.cqa(Resources.fbbt, 8),
			fq.cqa(Resources.fbbu, 7),
			fq.cqa(Resources.fbbv, 5),
			fq.cqa(Resources.fbbw, 5)});
			this.cmbAsrRule3.Items.AddRange(new object[] {
			fq.cqa(Resources.fbbx, 3),
			fq.cqa(Resources.fbby, 7),
			fq.cqa(Resources.fbbz, 0),
			fq.cqa(Resources.fbca, 1)});
			this.cmbAsrRule4.Items.AddRange(new object[] {
			fq.cqa(Resources.fbcb, 0),
			fq.cqa(Resources.fbcc, 5),
			fq.cqa(Resources.fbcd, 0)});
			this.cmbAsrRule5.Items.AddRange(new object[] {
			fq.cqa(Resources.fbce, 1),
			fq.cqa(Resources.fbcf, 4),
			fq.cqa(Resources.fbcg, 2),
			fq.cqa(Resources.fbch, 1)});
			this.cmbAsrRule6.Items.AddRange(new object[] {
			fq.cqa(Resources.fbci, 0),
			fq.cqa(Resources.fbcj, 3),
			fq.cqa(Resources.fbck, 3),
			fq.cqa(Resources.fbcl, 5)});
			this.cmbAsrRule7.Items.AddRange(new object[] {
			fq.cqa(Resources.fbcm, 5),
			fq.cqa(Resources.fbcn, 8),
			fq.cqa(Resources.fbco, 3),
			fq.cqa(Resources.fbcp, 1)});
			this.cmbAsrRule8.Items.AddRange(new object[] {
			fq.cqa(Resources.fbcq, 8),
			fq.cqa(Resources.fbcr, 6),
			fq.cqa(Resources.fbcs, 0),
			fq.cqa(Resources.fbct, 2)});
			this.cmbAsrRule9.Items.AddRange(new object[] {
			fq.cqa(Resources.fbcu, 8),
			fq.cqa(Resources.fbcv, 7),
			fq.cqa(Resources.fbcw, 0),
			fq.cqa(Resources.fbcx, 4)});
			this.cmbAsrRule10.Items.AddRange(new object[] {
			fq.cqa(Resources.fbcy, 6),
			fq.cqa(Resources.fbcz, 3),
			fq.cqa(Resources.fbda, 3),
			fq.cqa(Resources.fbdb, 8)});
			this.cmbAsrRule11.Items.AddRange(new object[] {
			fq.cqa(Resources.fbdc, 4),
			fq.cqa(Resources.fbdd, 0),
			fq.cqa(Resources.fbde, 6),
			fq.cqa(Resources.fbdf, 6)});
			this.cmbAsrRule12.Items.AddRange(new object[] {
			fq.cqa(Resources.fbdg, 1),
			fq.cqa(Resources.fbdh, 6),
			fq.cqa(Resources.fbdi, 7)});
			this.cmbAsrRule13.Items.AddRange(new object[] {
			fq.cqa(Resources.fbdj, 3),
			fq.cqa(Resources.fbdk, 3),
			fq.cqa(Resources.fbdl, 7),
			fq.cqa(Resources.fbdm, 3)});
			this.cmbAsrRule14.Items.AddRange(new object[] {
			fq.cqa(Resources.fbdn, 0),
			fq.cqa(Resources.fbdo, 4),
			fq.cqa(Resources.fbdp, 2),
			fq.cqa(Resources.fbdq, 8)});
			// Filled before cmbAsrRule15, matching the clear order. Its four entries come from
			// their own Resources values, not from those of rule 15.
			this.cmbAsrRule16.Items.AddRange(new object[] {
			fq.cqa(Resources.fbdr, 5),
			fq.cqa(Resources.fbds, 8),
			fq.cqa(Resources.fbdt, 7),
			fq.cqa(Resources.fbdu, 7)});
			this.cmbAsrRule15.Items.AddRange(new object[] {
			fq.cqa(Resources.fbdv, 8),
			fq.cqa(Resources.fbdw, 4),
			fq.cqa(Resources.fbdx, 6),
			fq.cqa(Resources.fbdy, 6)});
			// Each of the three reactivation boxes takes nine entries, indices 0 to 8. Every entry
			// is built from its own Resources value, so equal positions across the three boxes are
			// separate objects.
			this.cmbRealtimeProtectionReactivation.Items.AddRange(new object[] {
			fq.cqa(Resources.fbdz, 8),
			fq.cqa(Resources.fbea, 3),
			fq.cqa(Resources.fbeb, 4),
			fq.cqa(Resources.fbec, 0),
			fq.cqa(Resources.fbed, 2),
			fq.cqa(Resources.fbee, 0),
			fq.cqa(Resources.fbef, 0),
			fq.cqa(Resources.fbeg, 2),
			fq.cqa(Resources.fbeh, 6)});
			this.cmbCloudDeliveredProtectionReactivation.Items.AddRange(new object[] {
			fq.cqa(Resources.fbei, 0),
			fq.cqa(Resources.fbej, 2),
			fq.cqa(Resources.fbek, 5),
			fq.cqa(Resources.fbel, 8),
			fq.cqa(Resources.fbem, 6),
			fq.cqa(Resources.fbfa, 5),
			fq.cqa(Resources.fbfb, 3),
			fq.cqa(Resources.fbfc, 8),
			fq.cqa(Resources.fbfd, 1)});
			this.cmbWindowsFirewallReactivation.Items.AddRange(new object[] {
			fq.cqa(Resources.fbfe, 0),
			fq.cqa(Resources.fbff, 6),
			fq.cqa(Resources.fbfg, 1),
			fq.cqa(Resources.fbfh, 2),
			fq.cqa(Resources.fbfi, 8),
			fq.cqa(Resources.fbfj, 6),
			fq.cqa(Resources.fbfk, 6),
			fq.cqa(Resources.fbfl, 8),
			fq.cqa(Resources.fbfm, 4)});
			// Only three entries, indices 0 to 2. This is among the shortest lists filled here.
			this.cmbPreferRule.Items.AddRange(new object[] {
			fq.cqa(Resources.fbfn, 5),
			fq.cqa(Resources.fbfo, 7),
			fq.cqa(Resources.fbfp, 5)});
			this.cmbWdacLockdown.Items.AddRange(new object[] {
			fq.cqa(Resources.fbfq, 4),
			fq.cqa(Resources.fbfr, 3),
			fq.cqa(Resources.fbfs, 6),
			fq.cqa(Resources.fbft, 3)});
			this.cmbWdacPolicyUpdate.Items.AddRange(new object[] {
			fq.cqa(Resources.fbfu, 6),
			fq.cqa(Resources.fbfv, 3),
			fq.cqa(Resources.fbfw, 5)});
			// Six entries, indices 0 to 5. The different brace layout changes nothing, since it is
			// the same single AddRange call.
			this.cmbScanLocation.Items.AddRange(new object[] {
				fq.cqa(Resources.fbfx, 5),
				fq.cqa(Resources.fbfy, 4),
				fq.cqa(Resources.fbfz, 3),
				fq.cqa(Resources.fbga, 3),
				fq.cqa(Resources.fbgb, 4),
				fq.cqa(Resources.fbgc, 5)
			});
			// The last box filled, with four entries ending at index 3. A new box added to this
			// method also needs a matching Items.Clear in DefenderListToComboListBox, or repeated
			// fills will stack its entries.
			this.cmbAuditPeriod.Items.AddRange(new object[] {
			fq.cqa(Resources.fbgd, 8),
			fq.cqa(Resources.fbge, 2),
			fq.cqa(Resources.fbgf, 6),
			fq.cqa(Resources.fbgg, 0)});
		}
	}
}
