namespace CalvaVo.CalvaVoService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CalvaVoService.ICalvaVo")]
    public interface ICalvaVo {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/IsDriverInstalled", ReplyAction="http://tempuri.org/ICalvaVo/IsDriverInstalledResponse")]
        bool IsDriverInstalled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/IsDriverInstalled", ReplyAction="http://tempuri.org/ICalvaVo/IsDriverInstalledResponse")]
        System.Threading.Tasks.Task<bool> IsDriverInstalledAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/IsDriverStarted", ReplyAction="http://tempuri.org/ICalvaVo/IsDriverStartedResponse")]
        bool IsDriverStarted();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/IsDriverStarted", ReplyAction="http://tempuri.org/ICalvaVo/IsDriverStartedResponse")]
        System.Threading.Tasks.Task<bool> IsDriverStartedAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/InstallDriver", ReplyAction="http://tempuri.org/ICalvaVo/InstallDriverResponse")]
        bool InstallDriver();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/InstallDriver", ReplyAction="http://tempuri.org/ICalvaVo/InstallDriverResponse")]
        System.Threading.Tasks.Task<bool> InstallDriverAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/StartDriverService", ReplyAction="http://tempuri.org/ICalvaVo/StartDriverServiceResponse")]
        bool StartDriverService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/StartDriverService", ReplyAction="http://tempuri.org/ICalvaVo/StartDriverServiceResponse")]
        System.Threading.Tasks.Task<bool> StartDriverServiceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetUserByProcessID", ReplyAction="http://tempuri.org/ICalvaVo/GetUserByProcessIDResponse")]
        string GetUserByProcessID(int processId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetUserByProcessID", ReplyAction="http://tempuri.org/ICalvaVo/GetUserByProcessIDResponse")]
        System.Threading.Tasks.Task<string> GetUserByProcessIDAsync(int processId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/UserExited", ReplyAction="http://tempuri.org/ICalvaVo/UserExitedResponse")]
        void UserExited(bool Exited);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/UserExited", ReplyAction="http://tempuri.org/ICalvaVo/UserExitedResponse")]
        System.Threading.Tasks.Task UserExitedAsync(bool Exited);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ClearProtectionHistory", ReplyAction="http://tempuri.org/ICalvaVo/ClearProtectionHistoryResponse")]
        bool ClearProtectionHistory();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ClearProtectionHistory", ReplyAction="http://tempuri.org/ICalvaVo/ClearProtectionHistoryResponse")]
        System.Threading.Tasks.Task<bool> ClearProtectionHistoryAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RunPS", ReplyAction="http://tempuri.org/ICalvaVo/RunPSResponse")]
        bool RunPS(string args, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RunPS", ReplyAction="http://tempuri.org/ICalvaVo/RunPSResponse")]
        System.Threading.Tasks.Task<bool> RunPSAsync(string args, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RunCMD", ReplyAction="http://tempuri.org/ICalvaVo/RunCMDResponse")]
        bool RunCMD(string args, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RunCMD", ReplyAction="http://tempuri.org/ICalvaVo/RunCMDResponse")]
        System.Threading.Tasks.Task<bool> RunCMDAsync(string args, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/QuarantineFile", ReplyAction="http://tempuri.org/ICalvaVo/QuarantineFileResponse")]
        void QuarantineFile(string Source, string Destination);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/QuarantineFile", ReplyAction="http://tempuri.org/ICalvaVo/QuarantineFileResponse")]
        System.Threading.Tasks.Task QuarantineFileAsync(string Source, string Destination);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RestoreQuarantineFile", ReplyAction="http://tempuri.org/ICalvaVo/RestoreQuarantineFileResponse")]
        void RestoreQuarantineFile(string Source, string Destination);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RestoreQuarantineFile", ReplyAction="http://tempuri.org/ICalvaVo/RestoreQuarantineFileResponse")]
        System.Threading.Tasks.Task RestoreQuarantineFileAsync(string Source, string Destination);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/FixFilePathCasing", ReplyAction="http://tempuri.org/ICalvaVo/FixFilePathCasingResponse")]
        string FixFilePathCasing(string FilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/FixFilePathCasing", ReplyAction="http://tempuri.org/ICalvaVo/FixFilePathCasingResponse")]
        System.Threading.Tasks.Task<string> FixFilePathCasingAsync(string FilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetPathExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetPathExclusionsResponse")]
        string[] GetPathExclusions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetPathExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetPathExclusionsResponse")]
        System.Threading.Tasks.Task<string[]> GetPathExclusionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetFileTypeExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetFileTypeExclusionsResponse")]
        string[] GetFileTypeExclusions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetFileTypeExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetFileTypeExclusionsResponse")]
        System.Threading.Tasks.Task<string[]> GetFileTypeExclusionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetProcessExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetProcessExclusionsResponse")]
        string[] GetProcessExclusions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetProcessExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetProcessExclusionsResponse")]
        System.Threading.Tasks.Task<string[]> GetProcessExclusionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetASRExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetASRExclusionsResponse")]
        string[] GetASRExclusions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetASRExclusions", ReplyAction="http://tempuri.org/ICalvaVo/GetASRExclusionsResponse")]
        System.Threading.Tasks.Task<string[]> GetASRExclusionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetCFAProtectedFolders", ReplyAction="http://tempuri.org/ICalvaVo/GetCFAProtectedFoldersResponse")]
        string[] GetCFAProtectedFolders();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetCFAProtectedFolders", ReplyAction="http://tempuri.org/ICalvaVo/GetCFAProtectedFoldersResponse")]
        System.Threading.Tasks.Task<string[]> GetCFAProtectedFoldersAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetCFAAllowedApps", ReplyAction="http://tempuri.org/ICalvaVo/GetCFAAllowedAppsResponse")]
        string[] GetCFAAllowedApps();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetCFAAllowedApps", ReplyAction="http://tempuri.org/ICalvaVo/GetCFAAllowedAppsResponse")]
        System.Threading.Tasks.Task<string[]> GetCFAAllowedAppsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ReadHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/ReadHKLMRegistryValueResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        object ReadHKLMRegistryValue(string subkey, string value, int valuekind);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ReadHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/ReadHKLMRegistryValueResponse")]
        System.Threading.Tasks.Task<object> ReadHKLMRegistryValueAsync(string subkey, string value, int valuekind);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/WriteHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/WriteHKLMRegistryValueResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        bool WriteHKLMRegistryValue(string subkey, string name, object value, int valuekind);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/WriteHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/WriteHKLMRegistryValueResponse")]
        System.Threading.Tasks.Task<bool> WriteHKLMRegistryValueAsync(string subkey, string name, object value, int valuekind);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/CreateHKLMRegistryValueResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        bool CreateHKLMRegistryValue(string subkey, string name, object value, int valuekind);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/CreateHKLMRegistryValueResponse")]
        System.Threading.Tasks.Task<bool> CreateHKLMRegistryValueAsync(string subkey, string name, object value, int valuekind);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateHKLMRegistryBinaryValue", ReplyAction="http://tempuri.org/ICalvaVo/CreateHKLMRegistryBinaryValueResponse")]
        bool CreateHKLMRegistryBinaryValue(string subkey, string name, byte[] value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateHKLMRegistryBinaryValue", ReplyAction="http://tempuri.org/ICalvaVo/CreateHKLMRegistryBinaryValueResponse")]
        System.Threading.Tasks.Task<bool> CreateHKLMRegistryBinaryValueAsync(string subkey, string name, byte[] value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/DeleteHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/DeleteHKLMRegistryValueResponse")]
        bool DeleteHKLMRegistryValue(string subkey, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/DeleteHKLMRegistryValue", ReplyAction="http://tempuri.org/ICalvaVo/DeleteHKLMRegistryValueResponse")]
        System.Threading.Tasks.Task<bool> DeleteHKLMRegistryValueAsync(string subkey, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/WriteEventLogEntry", ReplyAction="http://tempuri.org/ICalvaVo/WriteEventLogEntryResponse")]
        bool WriteEventLogEntry(string source, string message, int entrytype, int eventID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/WriteEventLogEntry", ReplyAction="http://tempuri.org/ICalvaVo/WriteEventLogEntryResponse")]
        System.Threading.Tasks.Task<bool> WriteEventLogEntryAsync(string source, string message, int entrytype, int eventID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/WDACLockdown", ReplyAction="http://tempuri.org/ICalvaVo/WDACLockdownResponse")]
        int WDACLockdown(int Mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/WDACLockdown", ReplyAction="http://tempuri.org/ICalvaVo/WDACLockdownResponse")]
        System.Threading.Tasks.Task<int> WDACLockdownAsync(int Mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetWDACStatus", ReplyAction="http://tempuri.org/ICalvaVo/GetWDACStatusResponse")]
        int GetWDACStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetWDACStatus", ReplyAction="http://tempuri.org/ICalvaVo/GetWDACStatusResponse")]
        System.Threading.Tasks.Task<int> GetWDACStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ConvertXMLtoCIP", ReplyAction="http://tempuri.org/ICalvaVo/ConvertXMLtoCIPResponse")]
        bool ConvertXMLtoCIP(string PolicyFolder, string CIPPolicyName, string XMLFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ConvertXMLtoCIP", ReplyAction="http://tempuri.org/ICalvaVo/ConvertXMLtoCIPResponse")]
        System.Threading.Tasks.Task<bool> ConvertXMLtoCIPAsync(string PolicyFolder, string CIPPolicyName, string XMLFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RemoveBasePolicyRule", ReplyAction="http://tempuri.org/ICalvaVo/RemoveBasePolicyRuleResponse")]
        bool RemoveBasePolicyRule(string RuleToRemove);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RemoveBasePolicyRule", ReplyAction="http://tempuri.org/ICalvaVo/RemoveBasePolicyRuleResponse")]
        System.Threading.Tasks.Task<bool> RemoveBasePolicyRuleAsync(string RuleToRemove);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RemoveMultipleBasePolicyRules", ReplyAction="http://tempuri.org/ICalvaVo/RemoveMultipleBasePolicyRulesResponse")]
        bool RemoveMultipleBasePolicyRules(string[] RulesToRemove);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/RemoveMultipleBasePolicyRules", ReplyAction="http://tempuri.org/ICalvaVo/RemoveMultipleBasePolicyRulesResponse")]
        System.Threading.Tasks.Task<bool> RemoveMultipleBasePolicyRulesAsync(string[] RulesToRemove);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateOneSignerRule", ReplyAction="http://tempuri.org/ICalvaVo/CreateOneSignerRuleResponse")]
        bool CreateOneSignerRule(string FilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateOneSignerRule", ReplyAction="http://tempuri.org/ICalvaVo/CreateOneSignerRuleResponse")]
        System.Threading.Tasks.Task<bool> CreateOneSignerRuleAsync(string FilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateMultipleSignerRules", ReplyAction="http://tempuri.org/ICalvaVo/CreateMultipleSignerRulesResponse")]
        bool CreateMultipleSignerRules(string[] FilePaths);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CreateMultipleSignerRules", ReplyAction="http://tempuri.org/ICalvaVo/CreateMultipleSignerRulesResponse")]
        System.Threading.Tasks.Task<bool> CreateMultipleSignerRulesAsync(string[] FilePaths);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/AutoBuildPolicy", ReplyAction="http://tempuri.org/ICalvaVo/AutoBuildPolicyResponse")]
        bool AutoBuildPolicy(string[] ScanPaths, int PreferRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/AutoBuildPolicy", ReplyAction="http://tempuri.org/ICalvaVo/AutoBuildPolicyResponse")]
        System.Threading.Tasks.Task<bool> AutoBuildPolicyAsync(string[] ScanPaths, int PreferRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CancelPolicyUpdateOperation", ReplyAction="http://tempuri.org/ICalvaVo/CancelPolicyUpdateOperationResponse")]
        void CancelPolicyUpdateOperation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CancelPolicyUpdateOperation", ReplyAction="http://tempuri.org/ICalvaVo/CancelPolicyUpdateOperationResponse")]
        System.Threading.Tasks.Task CancelPolicyUpdateOperationAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetRuleType", ReplyAction="http://tempuri.org/ICalvaVo/GetRuleTypeResponse")]
        int GetRuleType(string FilePath, int PreferRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetRuleType", ReplyAction="http://tempuri.org/ICalvaVo/GetRuleTypeResponse")]
        System.Threading.Tasks.Task<int> GetRuleTypeAsync(string FilePath, int PreferRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ChangeEventLogSize", ReplyAction="http://tempuri.org/ICalvaVo/ChangeEventLogSizeResponse")]
        bool ChangeEventLogSize(long NewSizeInKB);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ChangeEventLogSize", ReplyAction="http://tempuri.org/ICalvaVo/ChangeEventLogSizeResponse")]
        System.Threading.Tasks.Task<bool> ChangeEventLogSizeAsync(long NewSizeInKB);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/EnableWindowsFirewall", ReplyAction="http://tempuri.org/ICalvaVo/EnableWindowsFirewallResponse")]
        void EnableWindowsFirewall(bool Enabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/EnableWindowsFirewall", ReplyAction="http://tempuri.org/ICalvaVo/EnableWindowsFirewallResponse")]
        System.Threading.Tasks.Task EnableWindowsFirewallAsync(bool Enabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CheckAddFirewallRule", ReplyAction="http://tempuri.org/ICalvaVo/CheckAddFirewallRuleResponse")]
        bool CheckAddFirewallRule(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CheckAddFirewallRule", ReplyAction="http://tempuri.org/ICalvaVo/CheckAddFirewallRuleResponse")]
        System.Threading.Tasks.Task<bool> CheckAddFirewallRuleAsync(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CheckRemoveFirewallRule", ReplyAction="http://tempuri.org/ICalvaVo/CheckRemoveFirewallRuleResponse")]
        bool CheckRemoveFirewallRule(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/CheckRemoveFirewallRule", ReplyAction="http://tempuri.org/ICalvaVo/CheckRemoveFirewallRuleResponse")]
        System.Threading.Tasks.Task<bool> CheckRemoveFirewallRuleAsync(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ClearRules", ReplyAction="http://tempuri.org/ICalvaVo/ClearRulesResponse")]
        bool ClearRules();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/ClearRules", ReplyAction="http://tempuri.org/ICalvaVo/ClearRulesResponse")]
        System.Threading.Tasks.Task<bool> ClearRulesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetApplicationName", ReplyAction="http://tempuri.org/ICalvaVo/GetApplicationNameResponse")]
        string GetApplicationName(string ProcessPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetApplicationName", ReplyAction="http://tempuri.org/ICalvaVo/GetApplicationNameResponse")]
        System.Threading.Tasks.Task<string> GetApplicationNameAsync(string ProcessPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetGUIProcessHash", ReplyAction="http://tempuri.org/ICalvaVo/GetGUIProcessHashResponse")]
        string GetGUIProcessHash(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetGUIProcessHash", ReplyAction="http://tempuri.org/ICalvaVo/GetGUIProcessHashResponse")]
        System.Threading.Tasks.Task<string> GetGUIProcessHashAsync(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/HasValidCatalogSignature", ReplyAction="http://tempuri.org/ICalvaVo/HasValidCatalogSignatureResponse")]
        bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/HasValidCatalogSignature", ReplyAction="http://tempuri.org/ICalvaVo/HasValidCatalogSignatureResponse")]
        System.Threading.Tasks.Task<bool> HasValidCatalogSignatureAsync(string filePath, bool requireMicrosoftSigner);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetGUIDigitalSignature", ReplyAction="http://tempuri.org/ICalvaVo/GetGUIDigitalSignatureResponse")]
        string GetGUIDigitalSignature(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetGUIDigitalSignature", ReplyAction="http://tempuri.org/ICalvaVo/GetGUIDigitalSignatureResponse")]
        System.Threading.Tasks.Task<string> GetGUIDigitalSignatureAsync(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetGUIFileSize", ReplyAction="http://tempuri.org/ICalvaVo/GetGUIFileSizeResponse")]
        long GetGUIFileSize(string processPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICalvaVo/GetGUIFileSize", ReplyAction="http://tempuri.org/ICalvaVo/GetGUIFileSizeResponse")]
        System.Threading.Tasks.Task<long> GetGUIFileSizeAsync(string processPath);
    }
}

namespace CalvaVo.DriverCommService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProcessCreationCtx", Namespace="http://schemas.datacontract.org/2004/07/CalvaVo.DriverCommService")]
    public partial class ProcessCreationCtx : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ulong Id { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CalvaVo.DriverCommService.ProcessCreationInfo Info { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProcessCreationInfo", Namespace="http://schemas.datacontract.org/2004/07/CalvaVo.DriverCommService")]
    public partial class ProcessCreationInfo : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FileType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint ProcessID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessPath { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessHash { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProcessPublisher { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CommandLine { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileSize { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint ParentProcessID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentProcessName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentProcessPath { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DriverCommService.IDriverCommunicationService", CallbackContract=typeof(CalvaVo.DriverCommService.IDriverCommunicationServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IDriverCommunicationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDriverCommunicationService/Connect", ReplyAction="http://tempuri.org/IDriverCommunicationService/ConnectResponse")]
        bool Connect(int threads);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDriverCommunicationService/Connect", ReplyAction="http://tempuri.org/IDriverCommunicationService/ConnectResponse")]
        System.Threading.Tasks.Task<bool> ConnectAsync(int threads);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/CompleteProcess")]
        void CompleteProcess(ulong ctxId, bool allow);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/CompleteProcess")]
        System.Threading.Tasks.Task CompleteProcessAsync(ulong ctxId, bool allow);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/Disconnect")]
        void Disconnect();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/Disconnect")]
        System.Threading.Tasks.Task DisconnectAsync();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDriverCommunicationServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/OnProcessCreation")]
        void OnProcessCreation(CalvaVo.DriverCommService.ProcessCreationCtx context);
    }
}
