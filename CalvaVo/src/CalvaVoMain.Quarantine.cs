/*
 * Runs the main form's quarantine tab and its close button. Hovering swaps the close button image,
 * and clicking it cancels the whitelist audit worker and the policy update. Right-clicking a grid
 * cell selects that row and opens the context menu, whose items restore, delete or wipe
 * quarantined files. Restore and delete find the stored file by name pattern and a
 * Crypto.GetSHA256 match against the row's second cell. They then remove the record from
 * quarantine storage and reload the grid.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CalvaVo
{
	internal partial class CalvaVoMain : Form
	{
		private void btnClose_MouseEnter(object sender, EventArgs e)
		{
			this.btnClose.Image = Properties.Resources.closegrey;
		}

		private void btnClose_MouseLeave(object sender, EventArgs e)
		{
			this.btnClose.Image = Properties.Resources.closered;
		}

		private void btnClose_MouseClick(object sender, EventArgs e)
		{
			if (this.bgwAuditWhitelist.IsBusy)
			{
				this.bgwAuditWhitelist.CancelAsync();
			}
			// This runs whether or not the worker was busy, and the button is hidden rather than
			// the form closed.
			CSM.Get().CancelPolicyUpdateOperation();
			this.btnClose.Visible = false;
		}

		private void restoreFileMenuItem_Click(object sender, EventArgs e)
		{
			// Cell 0 holds the original path. SelectedRows[0] relies on a row being selected,
			// which DataGridView1_CellMouseDown does before showing the menu.
			string text = this.dgvQuarantine.SelectedRows[0].Cells[0].Value?.ToString();
			if (MessageBox.Show(CurrentData.RM.GetString("File_is_going_to_be_Restored") + Environment.NewLine + Environment.NewLine + text, CurrentData.RM.GetString("Restore_a_file"), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			try
			{
				string fileName = Path.GetFileName(text);
				string value = this.dgvQuarantine.SelectedRows[0].Cells[1].Value?.ToString();
				// For a path ending in b.exe, the search pattern is "b.exe*.quarantine", so
				// several copies of one name can coexist and the one whose hash equals cell 1 is
				// chosen. With no match, the plain name plus ".quarantine" is joined directly onto
				// QuarantinePath.
				string text2 = Array.Find(Directory.GetFiles(CurrentData.QuarantinePath, Path.GetFileName(text) + "*.quarantine"), f => Crypto.GetSHA256(f) == value) ?? CurrentData.QuarantinePath + Path.GetFileName(text) + ".quarantine";
				// When no stored file exists, the storage record is still removed below.
				if (File.Exists(text2))
				{
					CSM.Get().RestoreQuarantineFile(text2, text);
				}
				// Only the time, user, action label, name, path and hash are filled in, and every
				// other field is zero or null.
				CurrentData._quarantineStorage.RemoveItem(new ProcessItem(DateTime.Now, CurrentData.CurrentUser, "Restoring", 0, 0u, fileName, text, value, null, null, 0L, 0u, null, null, 0, 0, 0, 0.0, 0, 0, 0, null, 0, 0, 0, 0));
				this.loadQuarantineWindow();
				MessageBox.Show(CurrentData.RM.GetString("File_Restored") + Environment.NewLine + Environment.NewLine + text, CurrentData.RM.GetString("Restore_Successful"), MessageBoxButtons.OK);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error" + ex.Message + "Details" + ex.StackTrace);
			}
		}

		private void deleteFileMenuItem_Click(object sender, EventArgs e)
		{
			string text = this.dgvQuarantine.SelectedRows[0].Cells[0].Value?.ToString();
			if (MessageBox.Show(CurrentData.RM.GetString("File_is_going_to_be_Deleted") + Environment.NewLine + Environment.NewLine + text, CurrentData.RM.GetString("Delete_a_file"), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			try
			{
				string fileName = Path.GetFileName(text);
				string value = this.dgvQuarantine.SelectedRows[0].Cells[1].Value?.ToString();
				// This uses the same hash-matched lookup and fallback path as restore.
				string text2 = Array.Find(Directory.GetFiles(CurrentData.QuarantinePath, Path.GetFileName(text) + "*.quarantine"), f => Crypto.GetSHA256(f) == value) ?? CurrentData.QuarantinePath + Path.GetFileName(text) + ".quarantine";
				if (File.Exists(text2))
				{
					File.Delete(text2);
				}
				CurrentData._quarantineStorage.RemoveItem(new ProcessItem(DateTime.Now, CurrentData.CurrentUser, "Deleting", 0, 0u, fileName, text, value, null, null, 0L, 0u, null, null, 0, 0, 0, 0.0, 0, 0, 0, null, 0, 0, 0, 0));
				this.loadQuarantineWindow();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error" + ex.Message + "Details" + ex.StackTrace);
			}
		}

		private void deleteAllLocalItemMenuItem_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(CurrentData.RM.GetString("Are_you_sure_you_want_to_delete_the_following_file"), CurrentData.RM.GetString("Are_you_sure_you_want_to_delete_the_following_file"), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			try
			{
				if (Directory.Exists(CurrentData.QuarantinePath))
				{
					// Files in subfolders are included. A failed delete is logged and skipped so
					// the rest still go.
					string[] files = Directory.GetFiles(CurrentData.QuarantinePath, "*.quarantine", SearchOption.AllDirectories);
					int i = 0;
					while (i < files.Length)
					{
						string text = files[i];
						try
						{
							File.Delete(text);
						}
						catch (Exception ex)
						{
							Console.WriteLine("file=" + text + " |e=" + ex.Message);
						}
						i++;
					}
					// Directories are listed after the files. Deleting a parent recursively can
					// make later child entries fail, which the catch logs.
					string[] directories = Directory.GetDirectories(CurrentData.QuarantinePath, "*", SearchOption.AllDirectories);
					int j = 0;
					while (j < directories.Length)
					{
						string text2 = directories[j];
						try
						{
							Directory.Delete(text2, true);
						}
						catch (Exception ex2)
						{
							Console.WriteLine("file=" + text2 + " |e=" + ex2.Message);
						}
						j++;
					}
				}
				// Storage is cleared even when the folder is absent, and the empty outer catch
				// hides errors here, which also skips the reload.
				CurrentData._quarantineStorage.ClearAll();
				this.loadQuarantineWindow();
			}
			catch (Exception)
			{
			}
		}

		private void DataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A negative row or column index means a header cell was clicked, so no row is
			// selected and no menu is shown.
			if (e.RowIndex < 0)
			{
				return;
			}
			if (e.ColumnIndex < 0)
			{
				return;
			}
			this.dgvQuarantine.ClearSelection();
			this.dgvQuarantine.Rows[e.RowIndex].Selected = true;
			this.cmsQuarantine.Show(this.dgvQuarantine, this.dgvQuarantine.PointToClient(Cursor.Position));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				// CSM is closed only on an explicit dispose with a non-null component container.
				CSM.Get().Close();
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
