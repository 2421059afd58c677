/*
 * Holds process-wide state as static fields that are set up once when the class is first used:
 * identity of the machine and user, folder paths, local storage objects, policy flags, thresholds
 * and the name lists used to classify processes. The classification helpers take the file name
 * without its extension and compare it with lists that BuildWebAppsAndVulnerableAppsLists fills
 * from private arrays, so those helpers find nothing until that method has run. Most of the
 * remaining methods read one HKLM value each through CSM.Get().ReadHKLMRegistryValue and fall back
 * to a fixed default when the value is missing or cannot be parsed. SetCulture applies the stored
 * language to the current thread and to threads created later, and GetWDACStatus also updates the
 * shared WDACStatus field as it returns.
 */
using CyberLock.API.Entities;
using CalvaVo.Features.ApplicationVisibility;
using CalvaVo.Features.Transparency;
using Microsoft.Win32;
using NetFwTypeLib;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;

namespace CalvaVo
{
    internal static partial class CurrentData
    {
        // provides information about the current state of the CalvaVo application.

        // sigthumprints of vlatest calvavo exe
        internal static string NewSigThumbprint = "";
        internal static string OldSigThumbprint = "";
        /// <summary>
        /// Evaluated once, when the class is first touched; MainModule.FileName gives the full path
        /// of the running executable.
        /// </summary>
        internal static string CalvaVoPath = Process.GetCurrentProcess().MainModule.FileName;

        /// <summary>
        /// Static initializers in this file run once, in textual order, before first use; if any of
        /// them throws, the class fails with a TypeInitializationException and every later access
        /// to it fails too.
        /// </summary>
        internal static int SystemArchitecture = Utilities.GetSystemArchitecture();
        internal static string CurrentVersionNumber = Utilities.GetProductVersion();

        /// <summary>
        /// Without an initializer this stays 0 until it is assigned; GetWindowsCurrentBuild also
        /// returns 0 when the registry value is missing or not numeric, so 0 means either case.
        /// </summary>
        internal static int WindowsCurrentBuild;
        internal static string MachineName = System.Environment.MachineName;
        internal static Guid MachineId = Utilities.GetMachineGUID();
        internal static AccountData AccountInfo = new AccountData();
        /// <summary>
        /// Holds DateTime.MinValue until it is assigned, so code that compares dates should not
        /// treat that default as a real expiry.
        /// </summary>
        internal static DateTime RegExpires;
        internal static string CurrentUser = System.Environment.UserName;
        internal static string WinDrive;

        // ui settings
        internal static bool DarkMode = true;

        // local storage
        internal static string _whitelistFileName = Paths.WhitelistPath;
        /// <summary>
        /// Each storage object is built from the path field on the line before it, and textual
        /// order makes sure that path is already set; moving a storage line above its path line
        /// would pass null to the constructor.
        /// </summary>
        internal static WhitelistStorage _whitelistStorage = new WhitelistStorage(_whitelistFileName);
        internal static string _commandlineFileName = Paths.CommandLinePath;
        internal static CommandLineStorage _commandlineStorage = new CommandLineStorage(_commandlineFileName);
        internal static string _signersFileName = Paths.SignersPath;
        internal static SignersStorage _signersStorage = new SignersStorage(_signersFileName);
        internal static string _quarantineFileName = Paths.QuarantinePath;
        internal static QuarantineStorage _quarantineStorage = new QuarantineStorage(_quarantineFileName);
        internal static string _eventviewerFileName = Paths.EventViewerPath;
        internal static EventViewerStorage _eventviewerStorage = new EventViewerStorage(_eventviewerFileName);

        // operational security policies and/or postures
        internal static bool KernelLockdown;
        internal static bool ContextualEngine;
        internal static bool ScanAndAllow;
        internal static bool AllowByDigitalSignature;
        internal static bool DynamicSecurityPostures;
        /// <summary>
        /// These fields have no initializer and stay at false or 0 until they are assigned, for
        /// example from the matching *Value getters further down.
        /// </summary>
        internal static int EmailClientLinks; // Scan and Allow, Always Prompt. Always Allow, Always Block
        internal static int PreferRule; // bool user rules are preferred over AI rules
        internal static int Assistant = 0; // Manual = 0, Automatic = 1
        internal static int UserSkillLevel = 1; // Standard = 0, Advanced = 1, Pro = 2, Hardcore = 3, Expert = 4
        internal static int AnalysisType = 1; // Contextual = 0, Static = 1, Dynamic = 2
        internal static int PromptMode = 1; // Application = 0, System = 1, All = 2
        internal static int VerdictType = 1;// Local = 0, Cloud = 1 LLM = 2
        internal static int ScheduledScan = 2;
        internal static bool EnableWDACUserPrompts;

        // wdac operational status
        internal static int WDACStatus; // 0 - Not Enforced, 1- Enforced, 2 - Audit Mode, 3 - Audit Mode & Enforced

        // wdac status
        internal static bool WDACPolicyUpdating = false;
        /// <summary>
        /// These flags are plain static bools with no locking, so any thread sees whatever value
        /// was written last.
        /// </summary>
        internal static bool BuildingWDACPolicy = false;
        internal static string BasePolicy = "";
        internal static string SupplementalPolicy = "";

        // wdac paths
        internal static string CodeIntegrityActiveFolder = "";
        internal static string AuditFolder = "";
        internal static string EnforcedFolder = "";

        // user storage
        internal static string UserPoliciesFolder = "";
        internal static string UserAuditFolder = "";
        internal static string UserEnforcedFolder = "";

        // binaries
        internal static string TempPolicyPath = Path.Combine(UserEnforcedFolder, "");
        /// <summary>
        /// This path and TempPolicyPath above are built once, from whatever UserEnforcedFolder
        /// holds at initialization; setting UserEnforcedFolder later does not change them.
        /// </summary>
        internal static string MergedPolicyPath = Path.Combine(UserEnforcedFolder, "");
        /// <summary>
        /// GetFullPath makes the result absolute, resolving a relative path against the working
        /// directory at initialization, and the appended separator means the result always ends
        /// with a directory separator.
        /// </summary>
        internal static string QuarantinePath = Path.GetFullPath(Path.Combine(Paths.UtilityPath, "") + Path.DirectorySeparatorChar);

        // known folders
        internal static string allUsersProfile;
        /// <summary>
        /// Only this folder is lowercased; the other known folders keep the case GetFolderPath
        /// returns, so case-sensitive comparisons must account for the difference.
        /// </summary>
        internal static string userLocalApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData).ToLower();
        internal static string userProfileAppData;
        /// <summary>
        /// GetFolderPath returns an empty string for a special folder that does not exist on this
        /// machine or account.
        /// </summary>
        internal static string UserDesktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        internal static string UserDocuments = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        internal static string UserFavorites = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);
        internal static string UserMusic = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
        internal static string UserPictures = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
        internal static string UserVideos = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyVideos);
        internal static string PublicDocuments = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments);
        internal static string PublicMusic = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonMusic);
        internal static string PublicPictures = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonPictures);
        internal static string PublicVideos = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonVideos);

        // version number, last updated
        internal static string VersionCreatedOnValue;
        internal static string LastUpdateValue;
        internal static string LatestVersionValue;
        internal static string SecurityIntelligenceVersionValue;

        // attack surface reduction rules  
        internal static string ASRRule1 = "";
        internal static string ASRRule2 = "";
        internal static string ASRRule3 = "";
        internal static string ASRRule4 = "";
        internal static string ASRRule5 = "";
        internal static string ASRRule6 = "";
        internal static string ASRRule7 = "";
        internal static string ASRRule8 = "";
        internal static string ASRRule9 = "";
        internal static string ASRRule10 = "";
        internal static string ASRRule11 = "";
        internal static string ASRRule12 = "";
        internal static string ASRRule13 = "";
        internal static string ASRRule14 = "";
        internal static string ASRRule15 = "";
        internal static string ASRRule16 = "";


        // list of web applications
        internal static List<string> WebAppsList = new List<string>();
        // list of known, vulnerable apps
        internal static List<string> VulnerableAppsList = new List<string>();
        // known, vulnerable windows apps excluded from the VulnerableAppsList which begin with this criteria
        internal static List<string> WindowsExludedVulnerableAppsList = new List<string>();

        // list of common web application
        private readonly static string[] WebApps =new string[] { "nfmsvc","httpd", "tomcat", "certlsrv", "privilegedproxyservice", "w3wp", "iis", "ngiflib", "nginx", "apache", "samp", "whm", "lighttpd", "mono", "nodejs", "ruby", "perl", "php", "python", "java", "wildfly", "caddy", "resin", "zend", "ngiflib", "uwsgi", "gunicorn", "passenger", "unicorn", "puma", "thin", "yaws", "webfs", "winstone" };

        // list of known vulnerable windows services or applications
        private readonly static string[] VulnerableApps = new string[] { "kvmdocker", "certsrv", "powershell", "wscript","wscript.exe", "mshta", "regsvr32", "wmic", "psexec", "svc", "java", "xampp", "mysql", "mariadb", "heidisql", "sqlbuddy", "wampserver", "winscp", "docker", "notebook", "calculator", "excel", "onedrive", "teams", "ms-teams", "onenote", "onenote.* " };

        // known vulnerabled windows services or applications which begin with C:\Windows\ or EXCLUDED from the VulnerableAppsList
        private readonly static string[] WindowsExludedVulnerableApps = new string[]
        {
            "c:\\windows\\system32\\wscript.exe",
            "c:\\windows\\system32\\mshta.exe",
            "c:\\windows\\system32\\regsvr32.exe",
            "c:\\windows\\system32\\wbem\\wmic.exe",
            "c:\\windows\\system32\\psexec.exe",
            "c:\\windows\\system32\\svc.exe",
            "c:\\windows\\system32\\java.exe"
        };

        private static readonly string[] EmailClients = new string[]
        {
            // email client applications (do not include web clients),
            "outlook",
            "thebat",
            "icedove",
            "thunderbird"
        };

        // browsers
        private static readonly string[] WebBrowsers = new string[]
        {
            "chrome",
            "microsoftedgeupdate",
            "msedge",
            "iexplorer",
            "opera_gx",
            "opera",
            "firefox",
            "brave",
            "vivaldi",
            "vivaldi.exe",
            "tor"
        };

        /// <summary>
        /// A ConcurrentDictionary lets several threads add and look up process nodes by key without
        /// a separate lock.
        /// </summary>
        internal static ConcurrentDictionary<string, ProcessNode> AttackChainNodes = new ConcurrentDictionary<string, ProcessNode>();
        // How long after a verdict a node gets to produce a child before its
        // chain is considered complete. Process creation events arrive seconds
        // after the verdict, so this must be generous but finite.
        internal static readonly TimeSpan AttackChainIdleWindow = TimeSpan.FromMinutes(60);

        // cyberlock cloud
        internal static string CyberLockURL = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String("aHR0cHM6Ly9hdXRoLnN1cGFiYXNlLmNvLw=="));
        internal static string SiriusGPTURL;
        internal static bool InternetIsActive = false;

        // mySql
        internal static string SQLConnectionString = "";
        internal static int CommandTimeout = 5;
        internal static string TrialTableName = "";
        internal static string QuadaTecProductsTableName = "";
        internal static string SiriusAnalysisTableName;
        internal static string SiriusCommandLinesTableName;
        internal static string SignersVerifiedTableName = "";
        internal static string CustomProfileTableName = "";

        // thresholds
        internal static int LLMResultThreshold = 90;
        /// <summary>
        /// GetBestSiriusLLMResult compares the absolute value of each stored prediction with
        /// LLMResultThreshold above, so for example both 95 and -95 pass the value 90.
        /// </summary>
        internal static int LLMResultNegativeThreshold = -70;
        internal static int CurrentTokens = 0;
        internal static int AggressivePostureThreshold = 90;
        internal static int ModeratePostureThreshold = 80;
        internal static int RelaxedPostureThreshold = 70;

        internal static bool WindowsSandboxIsInstalled = false;
        internal static ResourceManager RM = new ResourceManager("", System.Reflection.Assembly.GetExecutingAssembly());

        // pwsh.exe -NonInteractive -ExecutionPolicy Bypass -WindowStyle Hidden -StandardInput file.ps1
        // "OneDriveStandaloneUpdater.exe" /BACKGROUND
        private static string[] SuspiciousCommandLines = new string[]
        {
            "-executionpolicy", // execution policy set
            "-ep" // wildcard for -ExecutionPolicy
       };

        // list of known host nodes that are often attacked
        private static readonly string[] ProxyCapableLolbins = new[]
        {
            // Windows System utilities
            "certutil",
            "cscript",
            "curl",
            "csc",
            "control",
            "InstallUtil" ,
            "wmic" ,
            "RegAsm",
            "RegSvcs",
            "regsvr32",
            "wscript",
            "msiexec",
            "msxsl",
            "mshta",
            "msbuild",
            "msdt",
            "msconfig",
            "msdt",
            "sdclt",
            "forfiles",
            "powershell",
            "pwsh",
            "conhost",            
            "at",
            "nohup",
            "bitsadmin",
            "install",
            "javaw",
            "java",
            "wget",

            // Signed Linux binaries
            "zypper",
            "yum",
            "tcpdump",
            "sftp",
            "tmux",
            "gdb",
            "ssh",
            "bash",
            "su",
            "sudo",
            "tee",
            "awk",
            "man",
            "mysql",
            "apt-key",
            "scp",
            "tclsh",
            "git",
            "rpm",
            "env"
        };

        // browsers which behave like web apps
        private static readonly string[] BrowserLikeApps = new string[]
        {
            // electron
            "discord",
            "slack"
        };

        /// <summary>
        /// Used as a StartsWith prefix in the parent checks; the match is case-sensitive and
        /// culture-based, so a name beginning with "Windows" does not match.
        /// </summary>
        private static readonly string WindowsProcess = "windows"; // parent process

        /// <summary>
        /// With no try block, an unknown language name from the registry makes
        /// CreateSpecificCulture throw CultureNotFoundException, which then reaches the caller.
        /// </summary>
        internal static void SetCulture()
        {
            // LanguageValue falls back to "en" only when the registry value is missing or is not a
            // string.
            string setLanguage = LanguageValue();
            CultureInfo ciSetLanguage = CultureInfo.CreateSpecificCulture(setLanguage);
            CultureInfo ciS = CultureInfo.CurrentCulture;

            // Only when both the stored language and the current culture name are empty is the
            // current formatting culture kept; in every other case formatting and UI both switch
            // to the stored language.
            if (setLanguage == "" && ciS.Name == "")
            {
                // The DefaultThread* properties apply to threads created after this call, while
                // the Thread.CurrentThread ones change only the calling thread, so both are set.
                CultureInfo.DefaultThreadCurrentCulture = ciS;
                CultureInfo.DefaultThreadCurrentUICulture = ciSetLanguage;
                Thread.CurrentThread.CurrentCulture = ciS;
                Thread.CurrentThread.CurrentUICulture = ciSetLanguage;
            }
            else
            {
                CultureInfo.DefaultThreadCurrentCulture = ciSetLanguage;
                CultureInfo.DefaultThreadCurrentUICulture = ciSetLanguage;
                Thread.CurrentThread.CurrentCulture = ciSetLanguage;
                Thread.CurrentThread.CurrentUICulture = ciSetLanguage;
            }
        }

        /// <summary>
        /// Equals here is an exact ordinal comparison, so callers must pass an already lowercased
        /// path: "C:\Windows\explorer.exe" returns false. A null path throws
        /// NullReferenceException.
        /// </summary>
        internal static bool IsWindowsExplorer(string ProcessPath)
        {
            if (ProcessPath.Equals("c:\\windows\\explorer.exe") || ProcessPath.Equals("c:\\windows\\syswow64\\explorer.exe"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The file name is taken without its extension and lowercased before the lookup, so
        /// "C:\Apache\bin\HTTPD.exe" becomes "httpd" and returns 1. The result is 0 while
        /// WebAppsList is still empty.
        /// </summary>
        internal static int IsWebApp(string ProcessPath)
        {
            if (WebAppsList.Contains(System.IO.Path.GetFileNameWithoutExtension(ProcessPath).ToLower()))
            {
                return 1;                
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Uses the private arrays directly, not the lists, so it works before
        /// BuildWebAppsAndVulnerableAppsLists runs. For example, parent "OUTLOOK.EXE" becomes
        /// "outlook" and child "chrome.exe" becomes "chrome", which returns true.
        /// </summary>
        internal static bool IsParentEmailClientAndChildWebBrowser(ProcessContainer VC)
        {
            // is the parent an email client?
            if (EmailClients.Contains(System.IO.Path.GetFileNameWithoutExtension(VC.newProcess.ParentProcessName).ToLower()))
            {
                if (WebBrowsers.Contains(System.IO.Path.GetFileNameWithoutExtension(VC.newProcess.ProcessName).ToLower()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Matching is by substring on the lowercased line, so "pwsh -ExecutionPolicy Bypass"
        /// matches the first entry and returns at once. A null CommandLine throws
        /// NullReferenceException.
        /// </summary>
        internal static bool IsSuspiciousCommandLine(string CommandLine)
        {
            foreach (string c in SuspiciousCommandLines)
            {
              if (CommandLine.ToLower().Contains(c))
                {
                    return true;
                }
               
            }

            return false;

        }

        /// <summary>
        /// Returns 0 when the lowercased file name is not listed, and 1 when it is listed and the
        /// path is outside c:\windows\system32. For a listed name inside system32, the full
        /// lowercased path decides: it returns -2 if the path is in the exclusion list and 1
        /// otherwise.
        /// </summary>
        internal static int IsVulnerableApp(string ProcessPath)
        {
            if (!VulnerableAppsList.Contains(System.IO.Path.GetFileNameWithoutExtension(ProcessPath).ToLower()))
            {
                return 0;
            }
            else
            {
                if (ProcessPath.ToLower().StartsWith("c:\\windows\\system32"))
                {
                    // chekc for vulnerability
                }
                else
                {
                    return 1;
                }

            }
            // For example, "C:\Windows\System32\mshta.exe" lowercases to an entry of the exclusion
            // list and gives -2, while "C:\Windows\SysWOW64\mshta.exe" already returned 1 above
            // because it is not under system32.
            if (WindowsExludedVulnerableAppsList.Contains(ProcessPath.ToLower()))
            {
                return -2;
            }

            return 1;
        }


        // is the parent process one of the predefined web apps or vulnerable apps
        internal static bool IsParentAWebOrVulnerableApp(ProcessItem NewProcess)
        {

            // Unlike IsWebApp, these names are not lowercased, so "W3WP.exe" becomes "W3WP" and
            // matches no list entry.
            string child = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ProcessName);
            string parent = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ParentProcessName);


            // True when the parent is a web app and the child is not. For parent "w3wp.exe" and
            // child "cmd.exe", "w3wp" is listed and "cmd" is not, so the method returns true; a
            // child that is itself a web app skips this branch.
            if (WebAppsList.Contains(parent))
            {
                if (!WebAppsList.Contains(child))
                {
                    return true;
                }
            }

            if (VulnerableAppsList.Contains(parent))
            {
                if (!VulnerableAppsList.Contains(child))
                {
                    return true;
                }
            }

            // This check uses the full names with their extensions and a case-sensitive prefix,
            // unlike the list checks above, which strip the extension.
            if (NewProcess.ParentProcessName.StartsWith(WindowsProcess))
            {
                if (!NewProcess.ProcessName.StartsWith(WindowsProcess))
                {
                    return true;
                }
            }
            return false;
        }

        // is the parent process a system process, or one of the web or vulnerable apps
        internal static bool IsParentAWindowsSystemOrWebAppOrVulnerableApp(ProcessItem NewProcess)
        {
            // Same as IsParentAWebOrVulnerableApp, except that the parent's path is tested first
            // with IsSystemProcess, and a match returns true whatever the child is.
            string child = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ProcessName);
            string parent = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ParentProcessName);


            if (IsSystemProcess(NewProcess.ParentProcessPath))
            {
                return true;
            }

            if (WebAppsList.Contains(parent))
            {
                if (!WebAppsList.Contains(child))
                {
                    return true;
                }
            }

            if (VulnerableAppsList.Contains(parent))
            {
                if (!VulnerableAppsList.Contains(child))
                {
                    return true;
                }
            }

            if (NewProcess.ParentProcessName.StartsWith(WindowsProcess))
            {
                if (!NewProcess.ProcessName.StartsWith(WindowsProcess))
                {
                    return true;
                }
            }

            return false;
        }

        // is this process one of the predefined web apps or vulnerable apps
        internal static bool IsAWebAppOrVulnerableApp(string ProcessPath)
        {
            // The file name is not lowercased, and the exclusion check uses the path exactly as
            // passed. So "c:\windows\system32\mshta.exe" returns false, but
            // "C:\Windows\System32\mshta.exe" matches "mshta" without matching the exclusion entry
            // and returns true.
            try
            {
                string ProcessName = System.IO.Path.GetFileNameWithoutExtension(ProcessPath);

                // A web-app name returns true before the vulnerable-app and exclusion checks, so
                // the exclusion list never applies to web-app names.
                if (WebAppsList.Contains(ProcessName))                
                {
                    return true;                   
                }
                if (VulnerableAppsList.Contains(ProcessName))
                {
                    // but is it excluded within the windows path
                    if (WindowsExludedVulnerableAppsList.Contains(ProcessPath))
                    {
                        return false;
                    }
                    return true;
                }

            }
            catch (Exception ex)
            {
                // Any exception from path parsing or the lookups gives false, the same result as
                // an unlisted process.
                return false;
            }

            return false;
        }

        // list of web applications
        internal static void BuildWebAppsAndVulnerableAppsLists()
        {
            // List of known defenitions
            WebAppsList.Clear();
            // Each list is cleared before it is filled, so calling this method again resets the
            // lists to the array contents instead of adding duplicates.
            WebAppsList.AddRange(WebApps);
            VulnerableAppsList.Clear();
            VulnerableAppsList.AddRange(VulnerableApps);
            WindowsExludedVulnerableAppsList.Clear();
            WindowsExludedVulnerableAppsList.AddRange(WindowsExludedVulnerableApps);
        }

        internal static int GetWindowsCurrentBuild()
        {
            // CurrentBuild is read as a string; "22631" parses to 22631, while a missing value
            // (null after ?.) or text that is not a number returns 0.
            string regWindowsCurrentBuild = CSM.Get().ReadHKLMRegistryValue(CSM.windowsNTCurrentVersionPath, "CurrentBuild", RegistryValueKind.String)?.ToString();
            int num;

            if (!int.TryParse(regWindowsCurrentBuild, out num))
            {
                return 0;
            }

            return num;
        }

        // Windows Defender Smart App Control settings
        // Smart App Control regstate 7 - 3, 7 - on, 9 - evaluation, 12 - off
        // default no user notifications
       internal static int GetSmartAppControlStatus()
       {
            string regPath = @"SYSTEM\CurrentControlSet\Control\CI\Policy";
            string valueName = "VerifiedAndReputablePolicyState";

            // Returns the stored DWORD only when the read yields a boxed int; a missing value or
            // one of any other type gives -1.
            object value = CSM.Get().ReadHKLMRegistryValue(regPath, valueName, RegistryValueKind.DWord);

            if (value is int state) return state;

            return -1;
        }

        // Any of these conditions are SUFFICIENT on their own:
        // Windows Defender Antivirus is the configured default antivirus (WSC_ANTIVIRUS_PRODUCT_STATE = AV_ON)
        internal static bool MicrosoftDefenderIsDefaultSecurityProvider() 
        {
            // Only an exact match with this one value counts; a missing or non-int value becomes
            // 0, and any other number also gives false.
            object value = CSM.Get().ReadHKLMRegistryValue(@"Software\Microsoft\Windows Defender", "DefaultAVProductState", RegistryValueKind.DWord);
            int avProductState = (value is int dw) ? dw : 0;
            if (avProductState == 0x00061100)
                return true;
            return false;
        }

        // Just CalvaVo
        internal static bool RealtimeProtectionEnabled()
        {
            // A missing or non-int value counts as 0, so only a stored value of exactly 1 makes
            // this return false.
            int disabled = CSM.Get().ReadHKLMRegistryValue(@"SOFTWARE\Microsoft\Windows Defender\Real-Time Protection", "DisableRealtimeMonitoring", RegistryValueKind.DWord) as int? ?? 0;
            return disabled != 1;
        }

        // Any of these conditions are SUFFICIENT on their own:

        // Tamper Protection is on.
        // Tamper Protection is the single most security-relevant setting — it prevents malware from disabling Defender programmatically. Cmd+F "Tamper Protection: On".
        internal static bool TamperProtectionEnabled()
        {
            // Only a stored value of exactly 4 gives false; any other value, including a missing
            // one read as 0, gives true.
            int tamperProtectionState = CSM.Get().ReadHKLMRegistryValue(@"SOFTWARE\Microsoft\Windows Defender\Features", "TamperProtection", RegistryValueKind.DWord) as int? ?? 0;
            return tamperProtectionState != 4;
        }
 
        // Real-Time Protection is on.
        // Cmd+F "Real-Time Protection: On" in either context.

        // Cloud-Delivered Protection is on.
        // This is a strong signal — it means Defender is both engaged and participating in the cloud detection network. Cmd+F "MAPS Reporting: Advanced" (or the cloud-protection status shows enabled).
        internal static bool CloudDeliveredProtectionEnabled()
        {
            // A missing value reads as 0, so only a stored 2 returns true.
            int level = CSM.Get().ReadHKLMRegistryValue(@"SOFTWARE\Microsoft\Windows Defender\Spynet", "SpynetReporting", RegistryValueKind.DWord) as int? ?? 0;
            return level == 2; // advanced, 1 for basic or 0 for disabled
        }

        // Windows Defender Firewall is enabled.
        internal static bool WindowsFirewallEnabled()
        {
            // The service check comes first, so the COM firewall manager is created only while the
            // service is running; if the ProgID were not registered, GetTypeFromProgID would
            // return null and CreateInstance would throw.
            if (Utilities.isWindowsDefenderFirewallServiceIsRunning() == false)
            {
                return false;
            }


            INetFwMgr fwMgr = (INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
            // Only the currently active firewall profile is checked, not every profile.
            if (fwMgr.LocalPolicy.CurrentProfile.FirewallEnabled)
            {
                return true;
            }
            return false;
        }




        internal static string CustomProfileNameValue()
        {
            // Returns an empty string when the value is missing or is not a string; the same
            // pattern in CustomProfileValue reads a different key folder.
            var regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "CustomProfileName", RegistryValueKind.String);
            return (regCondition as string) ?? string.Empty;
        }

        internal static string CustomProfileValue()
        {
            var regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.registryFolder, CSM.CustomProfileValueName, RegistryValueKind.String);
            return (regCondition as string) ?? string.Empty;
        }

        internal static string LanguageValue()
        {
            var regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "Language", RegistryValueKind.String);
            return (regCondition as string) ?? "en";
        }

        /// <summary>
        /// The int getters share one pattern: ?.ToString() turns a missing value into null,
        /// TryParse rejects it, and the fallback after the colon is returned. Here the fallback is
        /// -1, which callers can tell apart from any stored non-negative number.
        /// </summary>
        internal static int FirstRunValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "FirstRun", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : -1;
        }

        internal static int ModeBeforeUpdatingValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.SysKeyFolder, "ModeBeforeUpdating", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : -1;
        }

        internal static int StartWithWindowsValue()
        {
            int num;
            // Each getter names its own key folder, and they differ: this one and FormLeftValue
            // read CSM.StartupRegistryKeyFolder, while FormTopValue reads CSM.x64_CalvaVo_RegPath.
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.StartupRegistryKeyFolder, CSM.StartupRegistryKeyName, RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : -1;
        }

        internal static int FormLeftValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.StartupRegistryKeyFolder, "FormLeft", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : -1;
        }

        internal static int FormTopValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "FormTop", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : -1;
        }

        internal static int DarkModeValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "DarkMode", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : -1;
        }

        internal static int TransparencyValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "Transparency", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : -1;
        }

        internal static string PasswordValue()
        {
            // The "as string" cast yields null for a missing or non-string value, and null is
            // replaced by an empty string.
            string regValue = CSM.Get().ReadHKLMRegistryValue(CSM.TrialKeyFolder, "Password", RegistryValueKind.String) as string;

            if (regValue != null)
            {
                return regValue;
            }

            return string.Empty;
        }

        internal static string HintValue()
        {
            string regValue = CSM.Get().ReadHKLMRegistryValue(CSM.generalRegPath, "PasswordHint", RegistryValueKind.String) as string;

            if (regValue != null)
            {
                return regValue;
            }
            
            return string.Empty;
        }

        internal static string VersionNumberValue()
        {
            string regValue = CSM.Get().ReadHKLMRegistryValue(CSM.registryFolder, CSM.VersionNumberName, RegistryValueKind.String) as string;

            if (regValue != null)
            {
                return regValue;
            }

            return string.Empty;
        }

        internal static int KernelLockdownValue()
        {
            int num;
            // The fallback here is 1, not -1, so a missing or unparsable value reads as switched
            // on; ContextualEngine, ScanAndAllow, AllowByDigitalSignature,
            // DynamicSecurityPostures, EmailClientLinks and EnableWDACUserPrompts follow the same
            // rule.
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "KernelLockdown", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : 1;
        }

        internal static int ContextualEngineValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "ContextualEngine", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : 1;
        }

        internal static int ScanAndAllowValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "ScanAndAllow", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : 1; // default is scan and allow action
        }

        internal static int AllowByDigitalSignatureValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "AllowByDigitalSignature", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : 1;
        }

        internal static int DynamicSecurityPosturesValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.registryFolder, "DynamicSecurityPostures", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : 1;
        }

        internal static int EmailClientLinksValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "EmailClientLinks", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : 1; // default is scan and allow action
        }
        internal static int EnableWDACUserPromptsValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.registryFolder, "EnableWDACUserPrompts", RegistryValueKind.String)?.ToString();

            return int.TryParse(regCondition, out num) ? num : 1;
        }

        internal static int PreferRuleValue()
        {
            int num;
            string regCondition = CSM.Get().ReadHKLMRegistryValue(CSM.registryFolder, "PreferRule", RegistryValueKind.String)?.ToString();

            // Unlike the settings above, PreferRule falls back to 0 when the value is missing or
            // unparsable.
            return int.TryParse(regCondition, out num) ? num : 0; // default is off
        }

        internal static int GetWDACStatus()
        {
            // If the base policy file is not in the active folder, CSM is not asked at all and the
            // status is 0. In both branches the shared WDACStatus field is overwritten before the
            // value is returned.
            if (System.IO.File.Exists(System.IO.Path.Combine(CodeIntegrityActiveFolder, BasePolicy)))
            {
                WDACStatus = CSM.Get().GetWDACStatus();
                return WDACStatus;
            }
            WDACStatus = 0;
            return 0;
        }

        internal static bool GetWDACTrainingModeStatus()
        {
            int num;
            string wdacStatus = CSM.Get().ReadHKLMRegistryValue(CSM.x64_CalvaVo_RegPath, "WDACTrainingMode", RegistryValueKind.String)?.ToString();
            // True only for a stored value that parses to exactly 1; a missing value, other text
            // or any other number gives false.
            return int.TryParse(wdacStatus, out num) && num == 1;
        }

    }
}
