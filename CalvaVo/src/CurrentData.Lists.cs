/*
 * Holds the application's shared state as public static fields of a partial class: UI and session
 * flags, cached shell and command details, helper handles, status counters, and lookup tables of
 * process names, file extensions and folder prefixes. None of these fields is synchronised, so any
 * thread can read or overwrite them. The private static readonly tables are built once during type
 * initialisation in textual order, and later tables are derived from earlier ones, so declaration
 * order inside this file matters. The HashSet tables compare case-insensitively, while the plain
 * string arrays carry no comparer of their own.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CyberLock.API.Entities;
using Microsoft.Win32;

namespace CalvaVo
{
    static partial class CurrentData
    {
        public static Theme CurrentUITheme;
        public static byte[] CurrentSignersBytes;
        public static bool NotificationOpen;

        /// <summary>
        /// Starts at 0, the default for an int, until some other code assigns a tab index.
        /// </summary>
        public static int CurrentTab;
        /// <summary>
        /// These strings have no initialiser, so each stays null until assigned elsewhere; string
        /// operations on them before that throw NullReferenceException.
        /// </summary>
        public static string CurrentPowerShellVersion;
        public static string CurrentCmdVersion;
        public static string CurrentShellVersion;
        public static string CurrentCommandLine;
        public static string BuildingPage;
        public static string CurrentDirectory;
        public static string CurrentProcessName;
        public static string CurrentHash;

        /// <summary>
        /// The explicit false matches the default bool value; the flag only changes when other code
        /// sets it.
        /// </summary>
        public static bool RemovingExpiredPolicy = false;



        /// <summary>
        /// Starts as IntPtr.Zero, which marks that no window handle has been stored yet.
        /// </summary>
        public static IntPtr CurrentWindowHandle = IntPtr.Zero;
        public static string CurrentTaskList;
        public static string CurrentCommandOutput;




        

        /// <summary>
        /// These public sets and arrays are declared without initialisers, so each is null until
        /// populated elsewhere; calling Contains on one before that throws NullReferenceException.
        /// </summary>
        public static HashSet<string> OfficeApplications;

        public static HashSet<string> CommonWebRuntimeApplications;

        public static HashSet<string> ScriptInterpreterApplications;

        public static HashSet<string> AdobeReader;

        public static HashSet<string> OneNoteMaliciousFiles;


        public static HashSet<string> PowershellCmdlets;

        public static HashSet<string> WMICmdlets;

        public static HashSet<string> OtherDiscoveryCmdlets1;

        public static HashSet<string> OtherDiscoveryCmdlets2;

        public static string[] CleanerProcesses;

        public static string[] LauncherProcesses;

        public static string[] NetworkAbusers;

        public static string[] Downloaders;

        public static string[] Loaders;

        public static string[] FileStagers;

        public static string[] CodeCompilers;

        public static string[] UACBypasses;

        public static string[] SensitiveProcesses;

        public static string[] WindowsUtilities;


        /// <summary>
        /// A mutable List rather than a set, so lookups scan every entry and duplicates are kept.
        /// </summary>
        public static List<string> XDRProcesses;

        public static string DalrilinRMMFileName;

        public static string _resxFile;


        /// <summary>
        /// Plain arrays keep duplicates and have no comparer: "forfiles.exe" appears here and again
        /// in moderatelyVulnerableApps. Enumerable.Contains on a string array uses ordinal,
        /// case-sensitive matching unless a comparer is passed, so "UltraVNC.exe" would not match
        /// "ultravnc.exe".
        /// </summary>
        static string[] highlyVulnerableApps = {
            "UltraVNC.exe", "msiexec.exe", "rundll32.exe", "regsvr32.exe", "cmstp.exe", "cscript.exe", "wscript.exe", "mshta.exe", "forfiles.exe", 
            "wmic.exe", "chrome.exe", "firefox.exe", "apache.exe", "tiger.exe", "w3wp.exe", "httpd.exe", "mysql.exe", "postgres.exe", "svchost.exe", 
            "sqlservr.exe", "oracle.exe", "coldfusion.exe", "tomcat8.exe", 
        };
        static string[] moderatelyVulnerableApps = { 
            "powerpnt.exe", "excel.exe", "winword.exe", "outlook.exe", "msaccess.exe", "mspub.exe", "visio.exe", "onenote.exe", "winproj.exe", "synctoyu.exe", "mobsync.exe", 
            "wab.exe", "certutil.exe", "finger.exe", "bitsadmin.exe", "ftp.exe", "telnet.exe", "nltest.exe", "schtasks.exe", "sqltoolsps.exe", 
            "odbcconf.exe", "installutil.exe", "regasm.exe", "cipher.exe", "csc.exe", "msbuild.exe", "vbc.exe", "fsi.exe", "regsvcs.exe", "forfiles.exe", "esentutl.exe",  
            "curl.exe", "reg.exe", "csi.exe", "cscript.exe", "wscript.exe", "mshta.exe", "scriptrunner.exe", "certreq.exe", "installutil.exe",
            "dnscmd.exe", "makecab.exe", "ie4uinit.exe", "explorer.exe", "pcalua.exe", "pcwrun.exe", "pester.bat", "createdump.exe", "xwizard.exe",
        };
        /// <summary>
        /// "cdb.exe" is listed twice, and "IMEWDBLD.exe" and "imewdbld.exe" are separate entries;
        /// with a case-sensitive lookup only an exact casing matches each one.
        /// </summary>
        static string[] lessVulnerableApps = { 
            "acrobat.exe", "acrord32.exe","iexplore.exe", "runscripthelper.exe", "imewdbld.exe", "cdb.exe", "jsc.exe", "svcutil.exe", "findstr.exe",
            "Powershell.exe", "pwsh.exe", "setup16.exe", "IMEWDBLD.exe", "bginfo.exe", "SyncAppvPublishingServer.vbs", "adplus.exe",
            "sqldumper.exe", "WinDbg.exe",  "kd.exe", "ntsd.exe", "cdb.exe", "changepk.exe", "cmd.exe"
        };

        /// <summary>
        /// Overlaps the arrays above ("explorer.exe", "chrome.exe", "wmic.exe") and repeats names
        /// inside itself, with "findstr.exe" present three times. It also holds non-executable
        /// names such as "cabinet.dll" and ".vbs" files, so it is not only a list of .exe images.
        /// </summary>
        static string[] additionalVulnerableApps = {
            "calc.exe", "notepad.exe", "mspaint.exe", "wordpad.exe", "taskmgr.exe", "control.exe", "eventvwr.exe", "mmc.exe",
            "services.exe", "taskeng.exe", "taskhost.exe", "dllhost.exe", "conhost.exe", "lsass.exe", "csrss.exe", "winlogon.exe",
            "explorer.exe", "iexplore.exe", "msedge.exe", "firefox.exe", "chrome.exe", "opera.exe", "safari.exe", "net.exe",
            "az.exe", "jsc.exe", "infDefaultInstall.exe", "rpcping.exe", "runonce.exe", "runscripthelper.exe", "logman.exe",
            "vsjitdebugger.exe", "tttracer.exe", "csc.exe", "fsi.exe", "cmdkey.exe", "schtasks.exe", "wmic.exe", "at.exe",
            "bash.exe", "bixustaller.exe", "cdb.exe", "cmdkey.exe", "configsecuritypolicy.exe", "controllerrun.exe",
            "crunch.exe", "datasvcutil.exe", "dbgsvr.exe", "devicecensus.exe", "devtoolslauncher.exe", "devtunnel.exe",
            "dfsvc.exe", "dnscmd.exe", "dsget.exe", "dtexec.exe", "dump64.exe", "dumpminitool.exe", "edpdll.exe",
            "effectivepowercfg.exe", "embops.exe", "esentutl.exe", "extexport.exe", "findstr.exe", "findstr.exe",
            "itunes.exe", "wmplayer.exe", "vlc.exe", "mpc-hc.exe", "mpc-hc64.exe", "wmpnetwk.exe", "wmpnscfg.exe",
            "cl.exe", "ilasm.exe", "dbgsvr.exe", "edpdll.exe", "effectivepowercfg.exe", "embops.exe", "esentutl.exe",
            "extexport.exe", "findstr.exe",
            "vmware.exe", "vmnat.exe", "vmtoolsd.exe", "vmwareservice.exe", "vboxmanage.exe", "vboxsvc.exe", "vboxtray.exe",
            "jpegcodec.exe", "spmetadatacollection.vbs",
            "oleview.exe",
            "winref.exe",
            "cabinet.dll",
            "clrhost.exe",
            "oleview.exe",
            "myFileStorage.exe",
            "jpegcodec.exe",
            "cmdl32.exe", "cmstp.exe", 
            "winman.exe", "winwatch.exe", "apackage.exe", "appvmpublish.exe", "devenv.exe", "dinotpl.exe",
            "javac.exe", "javaw.exe", "javaws.exe", "java.exe",
            "jflight.exe", "jvisualvm.exe", "jconsole.exe", "slack.exe", "teams.exe", "skype.exe", "zoom.exe",
            "docker.exe", "kubectl.exe",
            "ritscrpt.exe", "wllm.exe", "xdesproc.exe", "nxtrace.exe", "vstestconsole.exe"
        };

        static string[] otherVulnerableApps = {
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
        };

        public static string SQLConnectionInsights;


        /// <summary>
        /// The address is stored Base64-encoded and decoded as UTF-8 once, during type
        /// initialisation; a malformed literal would throw FormatException there and make the whole
        /// class unusable.
        /// </summary>
        public static string DalrilinGPTURL = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String("aHR0cHM6Ly9zaXJpdXNyZWNvdmVyeS5jb20vYXBpLw=="));

        public static string VirusTotalURL;

        /// <summary>
        /// The type here is unqualified and resolves through the enclosing namespace and the using
        /// directives, while Helper below names its type through the fully qualified Helpers
        /// namespace, so the two fields can hold different helper types.
        /// </summary>
        public static HttpHelper CyberLockHelper;
        
        public static CyberLock.API.Helpers.HttpHelper Helper;
        
        public static bool ServicesStarted { get; set; }
        
        /// <summary>
        /// A plain bool, not volatile; a write on one thread is not guaranteed to be seen promptly
        /// on another thread without a lock or memory barrier.
        /// </summary>
        public static bool CyberLockHelperInitialized;
        
        public static bool LocalMonitoringMode;
        
        public static string DalrilinAnalysisTableName = "";
        public static string DalrilinCommandLinesTableName = "";
        /// <summary>
        /// A plain int, so concurrent ++ from several threads can lose updates; shared counting
        /// needs Interlocked.Increment.
        /// </summary>
        public static int FilesUploaded = 0;



        

        
        public static bool LogginOut;
        
        public static bool TopMost;
        
        public static bool DisplayActions;

        
        /// <summary>
        /// The Mutex type is fully qualified because System.Threading is not imported; the field is
        /// null until other code creates the mutex.
        /// </summary>
        public static System.Threading.Mutex Mutex;

        public static string[] VBScriptProcesses;
        
        public static bool m_loading;
        
        /// <summary>
        /// Bitmap is IDisposable and holds a GDI+ handle, so replacing this field without disposing
        /// the old image keeps that handle alive until finalisation.
        /// </summary>
        public static Bitmap screenshot;
        
        /// <summary>
        /// Each counter starts at 0 and is a plain int; like FilesUploaded, it needs Interlocked
        /// operations if more than one thread updates it.
        /// </summary>
        public static int NodeStatusChangedToMalicious;
        public static int NodeStatusChangedToPUP;
        public static int NodeStatusChangedToPortableExecutableAnalyzed;
        public static int NodeStatusChangedToNewBehaviorDetected;
        public static int NodeStatusChangedToAnalyzedByAI;
        public static int NodeStatusChangedToVerdictDecided;
        public static int NodeDiscovery;


        /// <summary>
        /// Null until assigned elsewhere, like the other public arrays in this class.
        /// </summary>
        public static string[] BlackListedApplications;




        /// <summary>
        /// No comparer is set here, so the comparison rules depend on how the assigning code
        /// constructs the set.
        /// </summary>
        public static HashSet<string> ExtensionSet;

        /// <summary>
        /// Explicitly null until a configuration object is loaded, so readers must check for null
        /// first.
        /// </summary>
        public static CyberLock.API.Entities.LLMMessagesConfig LLMMessagesConfig = null;

        /// <summary>
        /// Entries are lowercase in a plain array, so a case-sensitive lookup needs the candidate
        /// name lowercased first; "Setup.exe" would not match "setup.exe".
        /// </summary>
        static readonly string[] installerProcessNames = new[] {
    "msiexec.exe",
    "setup.exe",
    "install.exe",
    "installer.exe",
    "update.exe",
    "squirrel.exe",
    "uninstall.exe",
};

        /// <summary>
        /// Same lowercase, case-sensitive array form as installerProcessNames.
        /// </summary>
        static readonly string[] buildToolProcessNames = new[] {
    "agent.exe",
    "buildagent.exe",
};

        /// <summary>
        /// Lowercased and given a trailing backslash, which suits a prefix comparison against a
        /// lowercased path, e.g. "c:\program files\" does not prefix "c:\program files (x86)\app".
        /// In a 32-bit process on 64-bit Windows, SpecialFolder.ProgramFiles returns the x86
        /// folder, so both fields can hold the same string.
        /// </summary>
        static readonly string programFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).ToLowerInvariant() + @"\";
        static readonly string programFilesX86Folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86).ToLowerInvariant() + @"\";

        /// <summary>
        /// Entries are lowercase and end in a backslash, the same form as programFilesFolder, so
        /// concatenating gives a full prefix such as "c:\program files\dotnet\". The "microsoft\"
        /// entry does not cover "microsoft visual studio\" because the backslash differs from the
        /// space.
        /// </summary>
        static readonly string[] trustedProductFolders = new[] {
    @"windows defender\",
    @"microsoft visual studio\",
    @"dotnet\",
    @"windows sdk\",
    @"microsoft office\",
    @"internet explorer\",
    @"microsoft\",
    @"windowsapps\",
    @"windows photo viewer\",
    @"windows media player\",
    @"microsoft sql server\",
    @"azure data studio\",
    @"sql server management studio\",
    @"vmware\",
    @"virtualbox\",
};

        static readonly string systemFolder = Environment.GetFolderPath(Environment.SpecialFolder.System).ToLowerInvariant() + @"\";         // e.g. C:\Windows\System32\
        /// <summary>
        /// On a standard install the system folder lies under the Windows folder, so a prefix test
        /// against windowsFolder also accepts every path under systemFolder.
        /// </summary>
        static readonly string windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows).ToLowerInvariant() + @"\";         // e.g. C:\Windows\

        /// <summary>
        /// OrdinalIgnoreCase makes "SVCHOST.EXE" and "svchost.exe" match the same entry;
        /// "setup.exe" also appears in installerProcessNames.
        /// </summary>
        static readonly HashSet<string> trustedSystemBinaries = new HashSet<string>(new[] {
    "svchost.exe",
    "explorer.exe",
    "rundll32.exe",
    "dwm.exe",
    "setupfile.exe",
    "setup.exe",
    "setupui.exe",
}, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Entries carry a leading dot; ".msi", ".msix" and ".appx" appear in scriptExtensions as
        /// well.
        /// </summary>
        static readonly HashSet<string> installerArtifactExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    ".msi", ".msix", ".appx", ".pkg"
};

        /// <summary>
        /// All entries except "regasm.exe" also appear in alwaysAnalyzedNames, so where both sets
        /// are consulted, the order of those checks decides the outcome for those names.
        /// </summary>
        static readonly HashSet<string> aiExcludedBinaries = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "certreq.exe",
    "certoc.exe",
    "certutil.exe",
    "msiexec.exe",
    "wmic.exe",
    "cscript.exe",
    "mshta.exe",
    "regasm.exe",
};

        /// <summary>
        /// Contains is an exact, case-insensitive match on the whole string: bare entries like
        /// ".js" only match the string ".js" itself, not "a.js", and "*" in "sTMP~*.DAT" is a
        /// literal character rather than a wildcard. Duplicates such as "vbc.exe", "certreq.exe",
        /// ".pdb" and the two casings of "SyncAppvPublishingServer.vbs" collapse silently, because
        /// the collection initializer calls Add, which returns false instead of throwing.
        /// </summary>
        static readonly HashSet<string> alwaysAnalyzedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "certreq.exe","certoc.exe","certutil.exe","msbuild.exe","msbuil~1.exe","appcert.exe","ie4uinit.exe","ie4uinit.inf","devicecredentialdeployment.exe","AtBroker.exe",
    "mavinject.exe","SyncAppvPublishingServer.vbs","Syncappvpublishingserver.vbs","schtasks.exe","wmic.exe","reg.exe","vbc.exe","vbc.exe","FSI.exe","runscripthelper.exe",
    "PresentationHost.exe","DefaultPack.EXE","msxsl.exe","rundll32.exe","regsvr32.exe","cmstp.exe","msiexec.exe","cscript.exe","mshta.exe","winhlp32.exe","hh.exe",
    "wscript.exe","HtmlHelp.exe","csc.exe","dnscmd.exe","dllhost.exe","ScriptRunner.exe","gfxdownloadwrapper.exe","ControllerRun.exe","ConfigSecurityPolicy.exe","SQLToolsPS.exe",
    "CONSENT.exe","BITSADMIN1.exe","BITSADMIN2.exe","BITSADMIN3.exe","NETSH.exe","certreq.exe","icacls.exe","dxcap.exe","WineRT.exe","wineboot.exe","UltraVNC.exe",
    "wlrmdr.exe","InstallUtil.exe", "PktMonitor.exe","sqldumper.exe",".js",".wsf",".vbs",".txt",".dat",".sct",".tlb",".pdb",".sys",".dmp",".pdb",".dll",".ocx",
    "appvpublishingserver.exe","SqlLocalDB.exe","chrome.exe","firefox.exe","msedge.exe","scrnsave.exe","findstr.exe","calc.exe","pester.bat","msedgewebview2.exe",
    "jquery.min.js","jquery.js","klist.exe","InstallUtil.exe","powershell.exe","Wmiprvse.exe","sTMP~*.DAT","dsuaserver.exe","iiscapi.dll","rcsi_compiled.dll",
    "ConfigSecurityPolicy.exe","vulkandxinfo.exe","samparse.exe","mimikatz.exe","appwizcpl.exe","ImplicitSolver.dll","itm4n.exe","rc.exe","vstscolector.exe","infdefaultinstall.exe",
    "libreadline7.dll","winsw.exe","nc.exe","aspeth.exe","plist.dll","epplus.dll","oraocci11.dll","ftp.exe","mysqld.exe","a.tmp",
};

        /// <summary>
        /// Entries include the leading dot, the form Path.GetExtension returns, so "run.PS1" yields
        /// ".PS1", which matches ".ps1" here through OrdinalIgnoreCase.
        /// </summary>
        static readonly HashSet<string> scriptExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    ".msi", ".msp", ".mst", ".msix", ".appx", ".appxbundle", ".vbs", ".vbe", ".js", ".jse", ".wsf", ".wsh", ".sct", ".bat", ".sh", ".hta",
    ".cmd", ".rdp", ".py", ".pyw", ".pyo", ".pyc", ".pyz", ".lnk", ".pif", ".ps1", ".ps1xml", ".psm1", ".psd1", ".scr", ".regsvr32",
    ".six", ".server"
};

        /// <summary>
        /// Matching is on the full file name, case-insensitive, so "reycom1.exe" and "reycom1.exe2"
        /// are distinct entries. The set mixes .exe, .dll, .vbs, .cmd and .bat names.
        /// </summary>
        static readonly HashSet<string> parsableCommandLineNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "accdicconsole.exe","accdicinfr.exe","accdicsilent.exe","accdifix.exe","accdisil.exe","accdrcopy.exe","accdvars.vbs","accessdatasvcpublishingwizard.exe",
    "aclocal.exe","adbupgrade.exe","adbupgrade15.exe","adbupgrade16.exe","addroute.vbs","addscripttask.vbs","adoaddentryingroup.vbs","adotestmssql.vbs","adoupdate.cmd",
    "agcupdater.cmd","ai.exe","alocal.exe","am.exe","aminet.exe","anynwusers.vbs","anyuserdisconnectdialog.vbs","appfixup.cmd","apport.exe","archicrypt.exe",
    "ArchiSteamFarm.exe","artask.vbs","aspnet_regiis.exe","aspnet_state.exe", "asv.exe","audioreinstall.bat","audit.exe","auditusers.vbs","autoprov_utils.exe",
    "av.exe","b2.exe","bdereglog.vbs","bdfunctionstest.vbs","beacon.exe","bginfo.exe","bitsadmin.exe","blackout.exe","blp_dumper.exe","bpcheck.exe",
    "bpdump.exe","bpdump32_64.exe","bpdump64.exe","bt4.exe","bt5.exe","c.exe","c_normalized.exe","cachestorelog.vbs","cap8i32.vbs",
    "catroot22.cmd","catroot23.cmd","cbrowser.exe","cc.exe","ccdealwith.exe","ccdebug.exe","cda2wav.exe","certcheck.exe","certutil.exe","certwrap.exe",
    "cesarmist.exe","ch.exe","changini.vbs","chatupload.exe","chntsrch.exe","chntusr.exe","chsmfills.exe","chsmftrans.exe","cidaemon.exe","cidump.exe",
    "ciplogon.exe","cisavedatesearch.vbs","cispvds.vbs","cissownr.vbs","cistmool.exe","ciwanupdatewebpart.vbs","cl.exe","cleanupenddateindex.vbs","cleantravel.bat","cleantravel.exe",
    "clean_emoji_cache.vbs","clear429.vbs","cleartempstrace.vbs","cleartracelog.cmd","cleartracelog.vbs","click_me.bat","cmstp.exe","cmw.exe","cnum.exe",
    "codeflow.exe","codepage.cmd","collect.bat","combatdummy.exe","competitive.vbs","conhost.exe","connect_mar.vbs","conti.exe","convert.vbs","cookie_update.exe",
    "copyscriptsource.vbs","correctivejumplists.cmd","cpkigetdbpath.vbs","cpqmgmt.vbs","cra.exe","crashpad_handler.exe","crudini.exe","crypt32.exe","crypto_key_import.exe","csrss.exe",
    "csys.exe","ctrl.exe","cube.exe","cur.exe","customtilesselectiondlg.vbs","d.exe","dashhost.exe","datetemplateprocessing.vbs","daveng.exe","db2.bat",
    "db2.exe","db3.exe","dcomcnfg.exe","dcomlaunchpermadj.vbs","ddump.exe","ddump1.3.3.exe","dec.bat","decode.exe","decode_top128_bot128_with_empty_files.bat","decrypt.exe",
    "delgroupcachepath.vbs","delpatchmetadatalogfile.vbs","delpatchmetadatalogfile64.vbs","deluseroperandchartsrulewithldssearchroot.vbs","deluserrowsetwithnullrecordprovider.vbs","demo_pwsh.exe","denavlaption.vbs","dfssvc.exe","dhterrorpublishtowebdialog.vbs","dhterrorsynchdialog.vbs",
    "diagnose_vpa.exe","dir.exe","dirview.exe","discord_hook.exe","dismcore.dll","dismhost.exe","dismprov.dll","dllcode.exe","dllhost.exe","dsget.exe",
    "dump.exe","dump_Config.vbs","dump_xdtv.vbs","dwmdwwm.exe","dwmprov.dll","dxcap.exe","dxcon.exe","dxdb.exe","e.exe","eapqecfg.bat",
    "easinvoker.exe","enb.exe","enc.exe","encrypt.exe","engduruno.bat","engpdb.bat","eprietjuotul.vbs","err_sbtest.vbs","errorlogcleanup.vbs","esentutl.exe",
    "evidhrevnum.vbs","execfilemacro.vbs","execsql1.vbs","execsql1000.vbs","execsql10000.vbs","execsql1_nowski.vbs","execsqlxxxxxx.vbs","execute.exe","ev.exe",
    "f.exe","fcp-ssl-analyzer.exe","fcp-ssl-analyzer.win32.exe","ffcontent.exe","ffplay.exe","ffprobe.exe","ffserver.exe","file_is_win.bat",
    "findstrinfile.vbs","finish.exe","flashupdt.exe","fldrcntlog.vbs","forfiles.exe","friendlyname.bat","frncnpp.exe","funadrtid.bat","g.exe",
    "genread.vbs","gradle.bat","gradlew.bat","handle.exe","hashinitializecache.vbs","haudsdm.exe","havccol.exe","heaputil.exe","heaputil2.exe","helpsvc.exe",
    "hesascripts.exe","hkboc.exe","hostdpi.exe","hx.exe","hxgetac.exe","i.exe","icacls.exe","icls.exe","icsunit.vbs","identify.exe",
    "idixxfix.exe","ie4uinit.exe","ifsmin.exe","ignoreunreferenceddependency.vbs","ignoreunreferenceddependency1.vbs","iissortname.vbs","ikeext.exe","impdklts.exe","importfoldercustomorder.vbs","importusersuggestkit.vbs",
    "incrementlasterrno.vbs","indexerautodelete.vbs","interim_summ.exe","interimsumm.exe","inv.exe","iranjagui.cmd","ir.exe","isedbu.vbs","j.exe","jar.exe",
    "jdb.exe","jos.exe","key_reformat.exe","l.exe","launchcodepage.vbs","lcopymain.exe","lib_recider.exe","lmencrypt.exe","loadsubscriptionxsd.vbs","lodcfg.vbs",
    "maid.exe","mail.exe","makecab.exe","makensis.exe","makezip.exe","mapihelp.exe","martau456.exe","mdecrypt.exe","menu.bat","mfc42u.dll",
    "mhtflt.exe","milndisable.exe","milndisable2.exe","milndisable3.exe","mimardp2.exe","mim.exe","miner.exe","miner2.exe","miner3.exe","mkaio.exe",
    "mkfifo.exe","mkfs.cramfs.exe","mkfs.minix.exe","mkhcmap.exe","mkkickstart.exe","mklost+found.exe","mknod.exe","mkphc.exe","mmdecode.exe","mmencode.exe",
    "mntemp.exe","mofdqueue.exe","mountvol.exe","msbuil~1.exe","msconfig.exe","msconfig-safeboot-enable.exe","mshta.exe","msiexec.exe","msobdl.exe","mspexec.exe",
    "mspros.exe","msr.exe","msxsl.exe","mt.exe","muigui.cmd","mvixx.exe","myenv.cmd","networklist.svc.exe","neusdd.exe","newui_gui.exe",
    "nice.exe","nltest.exe","notepad.exe","notepade.exe","np.exe","npviewer.exe","ntdsutil.exe","ntlmmss.exe","ntpath.exe","o.exe",
    "obk.exe","odec.bat","omnivpcharge.vbs","onenotem.exe","os.exe","p.exe","packemp.exe","pannaei.exe","password_check.exe",
    "PowerShell_ISE.exe","procdump.exe","proctune.exe","profiler.exe","proxy_i386.exe","q.exe","r.exe","rastls.dll","rcsi_validator.exe","rcve.exe",
    "readersvc.exe","rebootnode.vbs","reg.exe","relogregnotifywebitem.vbs","repadmin.exe","reset_sbtest_schema.vbs","restorecfgdiskndxsrcinfo.vbs","revup.exe","reycom1.exe","reycom1.exe2",
    "ride9.exe","rldkey.exe","rndprovider_localess.vbs","runexternalvbscript.vbs","runlag.exe","runlev2.vbs","runosql.vbs","runvbscript.vbs","s.exe",
    "saci.exe","save.exe","sbtest_end.vbs","sbtest_start.vbs","sc.exe","scompile.vbs","sdchange.vbs","sdclt.exe","se.exe","securesigningservice.exe",
    "senddrivestatus.vbs","service.exe","setup4play.exe","sfx.exe","sheepit-client.exe","sheepit-wsigner.exe","shutdown.exe","sigcheck.exe","silc.exe","silverlight.bat",
    "sip.exe","skype.exe","skypePortable.exe","smss.exe","solitaire.exe","sort.exe","spotifylauncher.exe","sqlagent.exe","sqlagent100.exe","sqlagent80.exe",
    "sqlbrowser.exe","sqlmangr.exe","sqlrvoip.exe","sqlservr.exe","sqlwriter.exe","squirrel.exe","srh.exe","st.exe","start.exe","startupcacherebuildpolicy.vbs",
    "statssqlinstancenames.vbs","str.exe","sug21.exe","sug22.exe","svchost.exe","system.exe","taskkill.exe","temporary_file.exe","themes.bat","theuniqueid.vbs",
    "threatblocker.exe","threatboxuninstall.exe","threatcrowd.exe","threatcrowd2ti.exe","threatcrowd_indicator.exe","threatexpert.exe","threatexpertcleanse.exe","threatintelligence.exe","threatmsrvc.exe","threatscanwl.exe",
    "threatstemdb.exe","threateye.exe","threatfire.exe","threatldr.exe","threatmon.exe","threatrader.exe","threatregistry.exe","threatrobot.exe",
    "threatstackdb.exe","threatsummary.exe","threatsummary_title.exe","tiacln.exe","tiagrd.exe","tiapi.exe","tiarwizard.exe","tiaserver.exe",
    "tiawdog.exe","ticircut.exe","tiddownload.exe","tidpurge.exe","timeout.exe","tnapws.exe","tneprincipal.exe","tnplaypen.exe","topgunNG.exe","transfserv.exe","trcssurv.exe",
    "tsord.exe","twebproxy.exe","twin.exe","txmdload.exe","u.exe","unbootplus.exe","unc.exe","unist.exe","unsafe.bat","uvigor.exe","v.exe",
    "vanadium.exe","vault.exe","vb.exe","verutil.exe","vulnscrapd.exe","w.exe","w32tm.exe","wab32.exe","watchfoldersincrement.vbs",
    "wbemtest.exe","wetasks.exe","wfs.exe","whm.exe","whost.exe","whost2.exe","winaccess.exe","windb.exe","windowsptd.exe","winlogon.exe"
};

        static readonly HashSet<string> portableExecutableExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "", "", "", ""
};

        static readonly HashSet<string> signatureOnlyExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "", "", "", "", ""
};

        static readonly HashSet<string> dynamicHashExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
};

        static readonly HashSet<string> riskyExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
};

        /// <summary>
        /// This initializer reads riskyExtensions, so it must stay below that field: static
        /// initializers in one file run in textual order, and moving it above would pass null to
        /// Select, throw ArgumentNullException and turn into a TypeInitializationException for the
        /// whole class. TrimStart removes every leading dot and Regex.Escape makes metacharacters
        /// literal, e.g. ".c++" becomes "c\+\+"; the escaped entries are joined with no separator.
        /// </summary>
        static readonly string riskyExtensionPattern = string.Join("", riskyExtensions.Select(ext => Regex.Escape(ext.TrimStart('.'))));

        /// <summary>
        /// Both regexes are built from riskyExtensionPattern and so must stay below it. They are
        /// compiled once at type initialisation, which adds startup cost but speeds later matches,
        /// and IgnoreCase lets extension casing vary.
        /// </summary>
        static readonly Regex quotedRiskyPathRegex = new Regex("" + riskyExtensionPattern + "", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        static readonly Regex unquotedRiskyPathRegex = new Regex("" + riskyExtensionPattern + "", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly HashSet<string> executableExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
};

        static readonly HashSet<string> penultimateExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
};

        /// <summary>
        /// Compared with OrdinalIgnoreCase like the other extension sets, so lookups ignore the
        /// casing of the candidate extension.
        /// </summary>
        static readonly HashSet<string> wdacFileExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
};
    }
}
