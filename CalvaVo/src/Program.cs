using System;
using System.Windows.Forms;

namespace CalvaVo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (CalvaVoMain main = Start())
            {
                // the driver's process reports need the main window (NewProcessHandler looks it up in OpenForms)
                main.Shown += (s, e) => SrvRequestDispatcher.GetInstance();
                Application.Run(main);
            }
        }

        // Culture, the policy fields and lists the verdict code reads, then the main window.
        internal static CalvaVoMain Start()
        {
            CurrentData.SetCulture();
            CurrentData.BuildWebAppsAndVulnerableAppsLists();
            CurrentData.KernelLockdown = CurrentData.KernelLockdownValue() > 0;
            CurrentData.ContextualEngine = CurrentData.ContextualEngineValue() > 0;
            CurrentData.ScanAndAllow = CurrentData.ScanAndAllowValue() > 0;
            CurrentData.AllowByDigitalSignature = CurrentData.AllowByDigitalSignatureValue() > 0;
            CurrentData.DynamicSecurityPostures = CurrentData.DynamicSecurityPosturesValue() > 0;
            CurrentData.EmailClientLinks = CurrentData.EmailClientLinksValue();
            CurrentData.PreferRule = CurrentData.PreferRuleValue();
            CurrentData.EnableWDACUserPrompts = CurrentData.EnableWDACUserPromptsValue() > 0;
            CurrentData.WindowsSandboxIsInstalled = WindowsSandbox.isWindowsSandboxInstalled();
            return new CalvaVoMain();
        }
    }
}
