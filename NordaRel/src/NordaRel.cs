using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace NordaRel
{
    /// <summary>
    /// CalvaVo's Main application instance. Inside the Windows Sandbox environment it launches Microsoft Edge; outside it checks that the sandbox and CalvaVo are available.
    /// </summary>
    public partial class NordaRel : Form
    {
        /// <inheritdoc/>
        public NordaRel()
        {
            // The designer sets Opacity to 0 and hides the taskbar entry, so the form never shows;
            // all the work happens in Load, which ends by closing it.
            InitializeComponent();
        }

        /// <summary>
        /// The load event of the form, triggered as soon as the application has launched and the GUI is initialized.
        /// </summary>
        private void NordaRel_Load(object sender, EventArgs e)
        {
            // Launched from the sandbox (WDAGUtilityAccount)
            if (AppDomain.CurrentDomain.BaseDirectory.Equals("C:\\Users\\WDAGUtilityAccount\\Downloads\\"))
            {
                // Resolve the Edge executable across common install locations.
                string[] edgeCandidates = new string[] {
                    "C:\\Program Files (x86)\\Microsoft\\Edge\\Application\\msedge.exe",
                    "C:\\Program Files\\Microsoft\\Edge\\Application\\msedge.exe"
                };

                // Candidates are tried in array order, so the x86 path wins when both exist; Find
                // returns null when neither does.
                string edgePath = Array.Find(edgeCandidates, File.Exists);

                if (edgePath != null)
                {
                    // With UseShellExecute false the executable is run directly and the switches
                    // are passed on its command line.
                    Process.Start(new ProcessStartInfo()
                    {
                        FileName = edgePath,
                        Arguments = "--start-maximized https://www.google.com/",
                        UseShellExecute = false
                    });
                }
                else
                {
                    MessageBox.Show("Microsoft Edge wasn't found in this Sandbox session. " +
                        "This is a known Windows Sandbox issue on some builds. " +
                        "Make sure Windows is fully updated, or try disabling/re-enabling the Windows Sandbox feature and rebooting.",
                        "CalvaVo Safe Browser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // Is Windows Sandbox installed?
                if (!File.Exists("C:\\Windows\\System32\\WindowsSandbox.exe"))
                {
                    // Reached only when the sandbox executable is missing; a No answer goes
                    // straight to Close without the CalvaVo checks.
                    if (MessageBox.Show("To enable the CalvaVo Windows Sandbox feature, please ensure virtualization capabilities are enabled in the BIOS and the Windows Sandbox feature is enabled." +
                        Environment.NewLine + Environment.NewLine + "Would you like further instructions on how to enable the CalvaVo Windows Sandbox feature?", "CalvaVo Windows Sandbox", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // A URL works as the file name because this Process.Start overload goes
                        // through the shell, which opens the default browser.
                        Process.Start("https://www.freecodecamp.org/news/how-to-enable-sandbox-on-windows/");
                    }
                }
                // Check if CalvaVo is installed in the 64-bit filesystem path
                else if (File.Exists("C:\\Program Files\\CalvaVo\\CalvaVo.exe"))
                {
                    // Check if CalvaVo is running
                    if (Process.GetProcessesByName("CalvaVo").Length == 0 && MessageBox.Show("CalvaVo must be running to start the CalvaVo Protected Windows Sandbox." +
                        Environment.NewLine + Environment.NewLine + "Would you like to start CalvaVo now?", "CalvaVo Windows Sandbox", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // Start CalvaVo
                        try
                        {
                            // Any start failure is swallowed and the form still closes, so the
                            // user sees no error.
                            Process.Start("C:\\Program Files\\CalvaVo\\CalvaVo.exe");
                        }
                        catch
                        {
                            // Ignored
                        }
                    }
                }
                // Download CalvaVo
                else if (MessageBox.Show("CalvaVo must be installed to start the CalvaVo Protected Windows Sandbox." +
                        Environment.NewLine + Environment.NewLine + "Would you like to download CalvaVo now?", "CalvaVo Windows Sandbox", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Only reached when the sandbox exists but CalvaVo.exe is not at its 64-bit
                    // Program Files path.
                    Process.Start("https://www.CalvaVo.global/#download");
                }
            }

            // Exit CalvaVo Protected Windows Sandbox
            Close();
        }
    }
}
