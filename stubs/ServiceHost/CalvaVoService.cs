// Stand-in for CalvaVo's privileged Windows service (contract ICalvaVo). It does the work it can do here:
// registry values (RegistryStore), the event log (eventlog.txt), quarantine moves, file hash/size/name,
// process owners. Host programs (PowerShell, cmd, Defender, WDAC, firewall, driver installation) are not
// run: each request is recorded in requests.txt and answered as done.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Threading.Tasks;
using CalvaVo.CalvaVoService;

namespace ServiceStandIn
{
    /// <summary>
    /// One instance answers all calls, several at once, so its state is shared: the data folder's
    /// text files, the registry.xml store and the DriverService whose held ids GetUserByProcessID
    /// checks before reading /proc and /etc/passwd. Writes to requests.txt and eventlog.txt go
    /// through Append under a lock on the instance, and a failed quarantine or restore move is
    /// logged there as an Error entry with id 100. WDACLockdown stores the mode in wdac.txt for
    /// GetWDACStatus, which gives 0 before any call. Each Async method wraps its synchronous twin;
    /// those built with Task.FromResult do the work before returning.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CalvaVoService : ICalvaVo
    {
        private const string Defender = @"SOFTWARE\Microsoft\Windows Defender\";
        private const string ExploitGuard = Defender + @"Windows Defender Exploit Guard\";
        private readonly string dataFolder;
        private readonly DriverService driver;
        public RegistryStore Registry { get; }

        public CalvaVoService(string dataFolder, DriverService driver)
        {
            this.dataFolder = dataFolder;
            this.driver = driver;
            Registry = new RegistryStore(Path.Combine(dataFolder, "registry.xml"));
        }

        private void Append(string file, string text)
        {
            lock (this)
                File.AppendAllText(Path.Combine(dataFolder, file), DateTime.Now.ToString("o") + "\t" + text + Environment.NewLine);
        }

        // A request for a host program: recorded, answered as done.
        private bool Record(string operation, params object[] args)
        {
            Append("requests.txt", operation + "(" + string.Join(", ", args.Select(a => a is string[] list ? "[" + string.Join(", ", list) + "]" : Convert.ToString(a))) + ")");
            return true;
        }

        private void Move(string operation, string source, string destination)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                File.Move(source, destination);
            }
            catch (Exception ex)
            {
                WriteEventLogEntry("CalvaVoService", operation + " " + source + " -> " + destination + ": " + ex.Message, 1, 100);
            }
        }

        internal static string Sha256(string path)
        {
            using (var stream = File.OpenRead(path))
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty).ToLower();
        }

        internal static string Signer(string path)
        {
            try
            {
                return X509Certificate.CreateFromSignedFile(path).Subject;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public bool IsDriverInstalled() => true;
        public bool IsDriverStarted() => true;
        public bool InstallDriver() => Record(nameof(InstallDriver));
        public bool StartDriverService() => Record(nameof(StartDriverService));

        // DOMAIN\user owning the process: a process the driver stand-in holds for a verdict will run as this user.
        public string GetUserByProcessID(int processId)
        {
            if (driver.IsPending((uint)processId))
                return Environment.UserDomainName + "\\" + Environment.UserName;
            try
            {
                string uid = File.ReadLines("/proc/" + processId + "/status").First(l => l.StartsWith("Uid:")).Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
                return Environment.UserDomainName + "\\" + File.ReadLines("/etc/passwd").Select(l => l.Split(':')).First(f => f.Length > 2 && f[2] == uid)[0];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public void UserExited(bool Exited) => Record(nameof(UserExited), Exited);
        public bool ClearProtectionHistory() => Record(nameof(ClearProtectionHistory));
        public bool RunPS(string args, int timeout) => Record(nameof(RunPS), args, timeout);
        public bool RunCMD(string args, int timeout) => Record(nameof(RunCMD), args, timeout);
        public void QuarantineFile(string Source, string Destination) => Move(nameof(QuarantineFile), Source, Destination);
        public void RestoreQuarantineFile(string Source, string Destination) => Move(nameof(RestoreQuarantineFile), Source, Destination);
        public string FixFilePathCasing(string FilePath) => FilePath; // the file system here keeps the exact case
        public string[] GetPathExclusions() => Registry.ValueNames(Defender + @"Exclusions\Paths");
        public string[] GetFileTypeExclusions() => Registry.ValueNames(Defender + @"Exclusions\Extensions");
        public string[] GetProcessExclusions() => Registry.ValueNames(Defender + @"Exclusions\Processes");
        public string[] GetASRExclusions() => Registry.ValueNames(ExploitGuard + @"ASR\ASROnlyExclusions");
        public string[] GetCFAProtectedFolders() => Registry.ValueNames(ExploitGuard + @"Controlled Folder Access\ProtectedFolders");
        public string[] GetCFAAllowedApps() => Registry.ValueNames(ExploitGuard + @"Controlled Folder Access\AllowedApplications");
        public object ReadHKLMRegistryValue(string subkey, string value, int valuekind) => Registry.Read(subkey, value);
        public bool WriteHKLMRegistryValue(string subkey, string name, object value, int valuekind) => Registry.Write(subkey, name, value, valuekind);
        public bool CreateHKLMRegistryValue(string subkey, string name, object value, int valuekind) => Registry.Write(subkey, name, value, valuekind);
        public bool CreateHKLMRegistryBinaryValue(string subkey, string name, byte[] value) => Registry.Write(subkey, name, value, 3);
        public bool DeleteHKLMRegistryValue(string subkey, string name) => Registry.Delete(subkey, name);

        public bool WriteEventLogEntry(string source, string message, int entrytype, int eventID)
        {
            Append("eventlog.txt", (EventLogEntryType)entrytype + "\t" + eventID + "\t" + source + Environment.NewLine + message);
            return true;
        }

        // The WDAC mode last applied is the status reported.
        public int WDACLockdown(int Mode)
        {
            Record(nameof(WDACLockdown), Mode);
            File.WriteAllText(Path.Combine(dataFolder, "wdac.txt"), Mode.ToString());
            return Mode;
        }

        public int GetWDACStatus() => File.Exists(Path.Combine(dataFolder, "wdac.txt")) ? int.Parse(File.ReadAllText(Path.Combine(dataFolder, "wdac.txt"))) : 0;
        public bool ConvertXMLtoCIP(string PolicyFolder, string CIPPolicyName, string XMLFilePath) => Record(nameof(ConvertXMLtoCIP), PolicyFolder, CIPPolicyName, XMLFilePath);
        public bool RemoveBasePolicyRule(string RuleToRemove) => Record(nameof(RemoveBasePolicyRule), RuleToRemove);
        public bool RemoveMultipleBasePolicyRules(string[] RulesToRemove) => Record(nameof(RemoveMultipleBasePolicyRules), RulesToRemove);
        public bool CreateOneSignerRule(string FilePath) => Record(nameof(CreateOneSignerRule), FilePath);
        public bool CreateMultipleSignerRules(string[] FilePaths) => Record(nameof(CreateMultipleSignerRules), FilePaths);
        public bool AutoBuildPolicy(string[] ScanPaths, int PreferRule) => Record(nameof(AutoBuildPolicy), ScanPaths, PreferRule);
        public void CancelPolicyUpdateOperation() => Record(nameof(CancelPolicyUpdateOperation));

        public int GetRuleType(string FilePath, int PreferRule)
        {
            Record(nameof(GetRuleType), FilePath, PreferRule);
            return PreferRule;
        }

        public bool ChangeEventLogSize(long NewSizeInKB) => Record(nameof(ChangeEventLogSize), NewSizeInKB);
        public void EnableWindowsFirewall(bool Enabled) => Record(nameof(EnableWindowsFirewall), Enabled);
        public bool CheckAddFirewallRule(string processPath) => Record(nameof(CheckAddFirewallRule), processPath);
        public bool CheckRemoveFirewallRule(string processPath) => Record(nameof(CheckRemoveFirewallRule), processPath);
        public bool ClearRules() => Record(nameof(ClearRules));

        // The version resource's description, else its product name, else the file name.
        public string GetApplicationName(string ProcessPath)
        {
            var info = File.Exists(ProcessPath) ? FileVersionInfo.GetVersionInfo(ProcessPath) : null;
            return !string.IsNullOrWhiteSpace(info?.FileDescription) ? info.FileDescription
                : !string.IsNullOrWhiteSpace(info?.ProductName) ? info.ProductName : Path.GetFileNameWithoutExtension(ProcessPath);
        }

        public string GetGUIProcessHash(string processPath) => File.Exists(processPath) ? Sha256(processPath) : string.Empty;
        public bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner) => false; // no security catalogs here
        public string GetGUIDigitalSignature(string processPath) => Signer(processPath);
        public long GetGUIFileSize(string processPath) => File.Exists(processPath) ? new FileInfo(processPath).Length : 0;

        public Task<bool> IsDriverInstalledAsync() => Task.FromResult(IsDriverInstalled());
        public Task<bool> IsDriverStartedAsync() => Task.FromResult(IsDriverStarted());
        public Task<bool> InstallDriverAsync() => Task.FromResult(InstallDriver());
        public Task<bool> StartDriverServiceAsync() => Task.FromResult(StartDriverService());
        public Task<string> GetUserByProcessIDAsync(int processId) => Task.FromResult(GetUserByProcessID(processId));
        public Task UserExitedAsync(bool Exited) => Task.Run(() => UserExited(Exited));
        public Task<bool> ClearProtectionHistoryAsync() => Task.FromResult(ClearProtectionHistory());
        public Task<bool> RunPSAsync(string args, int timeout) => Task.FromResult(RunPS(args, timeout));
        public Task<bool> RunCMDAsync(string args, int timeout) => Task.FromResult(RunCMD(args, timeout));
        public Task QuarantineFileAsync(string Source, string Destination) => Task.Run(() => QuarantineFile(Source, Destination));
        public Task RestoreQuarantineFileAsync(string Source, string Destination) => Task.Run(() => RestoreQuarantineFile(Source, Destination));
        public Task<string> FixFilePathCasingAsync(string FilePath) => Task.FromResult(FixFilePathCasing(FilePath));
        public Task<string[]> GetPathExclusionsAsync() => Task.FromResult(GetPathExclusions());
        public Task<string[]> GetFileTypeExclusionsAsync() => Task.FromResult(GetFileTypeExclusions());
        public Task<string[]> GetProcessExclusionsAsync() => Task.FromResult(GetProcessExclusions());
        public Task<string[]> GetASRExclusionsAsync() => Task.FromResult(GetASRExclusions());
        public Task<string[]> GetCFAProtectedFoldersAsync() => Task.FromResult(GetCFAProtectedFolders());
        public Task<string[]> GetCFAAllowedAppsAsync() => Task.FromResult(GetCFAAllowedApps());
        public Task<object> ReadHKLMRegistryValueAsync(string subkey, string value, int valuekind) => Task.FromResult(ReadHKLMRegistryValue(subkey, value, valuekind));
        public Task<bool> WriteHKLMRegistryValueAsync(string subkey, string name, object value, int valuekind) => Task.FromResult(WriteHKLMRegistryValue(subkey, name, value, valuekind));
        public Task<bool> CreateHKLMRegistryValueAsync(string subkey, string name, object value, int valuekind) => Task.FromResult(CreateHKLMRegistryValue(subkey, name, value, valuekind));
        public Task<bool> CreateHKLMRegistryBinaryValueAsync(string subkey, string name, byte[] value) => Task.FromResult(CreateHKLMRegistryBinaryValue(subkey, name, value));
        public Task<bool> DeleteHKLMRegistryValueAsync(string subkey, string name) => Task.FromResult(DeleteHKLMRegistryValue(subkey, name));
        public Task<bool> WriteEventLogEntryAsync(string source, string message, int entrytype, int eventID) => Task.FromResult(WriteEventLogEntry(source, message, entrytype, eventID));
        public Task<int> WDACLockdownAsync(int Mode) => Task.FromResult(WDACLockdown(Mode));
        public Task<int> GetWDACStatusAsync() => Task.FromResult(GetWDACStatus());
        public Task<bool> ConvertXMLtoCIPAsync(string PolicyFolder, string CIPPolicyName, string XMLFilePath) => Task.FromResult(ConvertXMLtoCIP(PolicyFolder, CIPPolicyName, XMLFilePath));
        public Task<bool> RemoveBasePolicyRuleAsync(string RuleToRemove) => Task.FromResult(RemoveBasePolicyRule(RuleToRemove));
        public Task<bool> RemoveMultipleBasePolicyRulesAsync(string[] RulesToRemove) => Task.FromResult(RemoveMultipleBasePolicyRules(RulesToRemove));
        public Task<bool> CreateOneSignerRuleAsync(string FilePath) => Task.FromResult(CreateOneSignerRule(FilePath));
        public Task<bool> CreateMultipleSignerRulesAsync(string[] FilePaths) => Task.FromResult(CreateMultipleSignerRules(FilePaths));
        public Task<bool> AutoBuildPolicyAsync(string[] ScanPaths, int PreferRule) => Task.FromResult(AutoBuildPolicy(ScanPaths, PreferRule));
        public Task CancelPolicyUpdateOperationAsync() => Task.Run(() => CancelPolicyUpdateOperation());
        public Task<int> GetRuleTypeAsync(string FilePath, int PreferRule) => Task.FromResult(GetRuleType(FilePath, PreferRule));
        public Task<bool> ChangeEventLogSizeAsync(long NewSizeInKB) => Task.FromResult(ChangeEventLogSize(NewSizeInKB));
        public Task EnableWindowsFirewallAsync(bool Enabled) => Task.Run(() => EnableWindowsFirewall(Enabled));
        public Task<bool> CheckAddFirewallRuleAsync(string processPath) => Task.FromResult(CheckAddFirewallRule(processPath));
        public Task<bool> CheckRemoveFirewallRuleAsync(string processPath) => Task.FromResult(CheckRemoveFirewallRule(processPath));
        public Task<bool> ClearRulesAsync() => Task.FromResult(ClearRules());
        public Task<string> GetApplicationNameAsync(string ProcessPath) => Task.FromResult(GetApplicationName(ProcessPath));
        public Task<string> GetGUIProcessHashAsync(string processPath) => Task.FromResult(GetGUIProcessHash(processPath));
        public Task<bool> HasValidCatalogSignatureAsync(string filePath, bool requireMicrosoftSigner) => Task.FromResult(HasValidCatalogSignature(filePath, requireMicrosoftSigner));
        public Task<string> GetGUIDigitalSignatureAsync(string processPath) => Task.FromResult(GetGUIDigitalSignature(processPath));
        public Task<long> GetGUIFileSizeAsync(string processPath) => Task.FromResult(GetGUIFileSize(processPath));
    }
}
