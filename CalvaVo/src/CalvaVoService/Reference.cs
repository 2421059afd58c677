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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ICalvaVoChannel : ICalvaVo, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CalvaVoClient : System.ServiceModel.ClientBase<ICalvaVo>, ICalvaVo {
        
        public CalvaVoClient() {
        }
        
        public CalvaVoClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CalvaVoClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CalvaVoClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CalvaVoClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool IsDriverInstalled() {
            return base.Channel.IsDriverInstalled();
        }
        
        public System.Threading.Tasks.Task<bool> IsDriverInstalledAsync() {
            return base.Channel.IsDriverInstalledAsync();
        }
        
        public bool IsDriverStarted() {
            return base.Channel.IsDriverStarted();
        }
        
        public System.Threading.Tasks.Task<bool> IsDriverStartedAsync() {
            return base.Channel.IsDriverStartedAsync();
        }
        
        public bool InstallDriver() {
            return base.Channel.InstallDriver();
        }
        
        public System.Threading.Tasks.Task<bool> InstallDriverAsync() {
            return base.Channel.InstallDriverAsync();
        }
        
        public bool StartDriverService() {
            return base.Channel.StartDriverService();
        }
        
        public System.Threading.Tasks.Task<bool> StartDriverServiceAsync() {
            return base.Channel.StartDriverServiceAsync();
        }
        
        public string GetUserByProcessID(int processId) {
            return base.Channel.GetUserByProcessID(processId);
        }
        
        public System.Threading.Tasks.Task<string> GetUserByProcessIDAsync(int processId) {
            return base.Channel.GetUserByProcessIDAsync(processId);
        }
        
        public void UserExited(bool Exited) {
            base.Channel.UserExited(Exited);
        }
        
        public System.Threading.Tasks.Task UserExitedAsync(bool Exited) {
            return base.Channel.UserExitedAsync(Exited);
        }
        
        public bool ClearProtectionHistory() {
            return base.Channel.ClearProtectionHistory();
        }
        
        public System.Threading.Tasks.Task<bool> ClearProtectionHistoryAsync() {
            return base.Channel.ClearProtectionHistoryAsync();
        }
        
        public bool RunPS(string args, int timeout) {
            return base.Channel.RunPS(args, timeout);
        }
        
        public System.Threading.Tasks.Task<bool> RunPSAsync(string args, int timeout) {
            return base.Channel.RunPSAsync(args, timeout);
        }
        
        public bool RunCMD(string args, int timeout) {
            return base.Channel.RunCMD(args, timeout);
        }
        
        public System.Threading.Tasks.Task<bool> RunCMDAsync(string args, int timeout) {
            return base.Channel.RunCMDAsync(args, timeout);
        }
        
        public void QuarantineFile(string Source, string Destination) {
            base.Channel.QuarantineFile(Source, Destination);
        }
        
        public System.Threading.Tasks.Task QuarantineFileAsync(string Source, string Destination) {
            return base.Channel.QuarantineFileAsync(Source, Destination);
        }
        
        public void RestoreQuarantineFile(string Source, string Destination) {
            base.Channel.RestoreQuarantineFile(Source, Destination);
        }
        
        public System.Threading.Tasks.Task RestoreQuarantineFileAsync(string Source, string Destination) {
            return base.Channel.RestoreQuarantineFileAsync(Source, Destination);
        }
        
        public string FixFilePathCasing(string FilePath) {
            return base.Channel.FixFilePathCasing(FilePath);
        }
        
        public System.Threading.Tasks.Task<string> FixFilePathCasingAsync(string FilePath) {
            return base.Channel.FixFilePathCasingAsync(FilePath);
        }
        
        public string[] GetPathExclusions() {
            return base.Channel.GetPathExclusions();
        }
        
        public System.Threading.Tasks.Task<string[]> GetPathExclusionsAsync() {
            return base.Channel.GetPathExclusionsAsync();
        }
        
        public string[] GetFileTypeExclusions() {
            return base.Channel.GetFileTypeExclusions();
        }
        
        public System.Threading.Tasks.Task<string[]> GetFileTypeExclusionsAsync() {
            return base.Channel.GetFileTypeExclusionsAsync();
        }
        
        public string[] GetProcessExclusions() {
            return base.Channel.GetProcessExclusions();
        }
        
        public System.Threading.Tasks.Task<string[]> GetProcessExclusionsAsync() {
            return base.Channel.GetProcessExclusionsAsync();
        }
        
        public string[] GetASRExclusions() {
            return base.Channel.GetASRExclusions();
        }
        
        public System.Threading.Tasks.Task<string[]> GetASRExclusionsAsync() {
            return base.Channel.GetASRExclusionsAsync();
        }
        
        public string[] GetCFAProtectedFolders() {
            return base.Channel.GetCFAProtectedFolders();
        }
        
        public System.Threading.Tasks.Task<string[]> GetCFAProtectedFoldersAsync() {
            return base.Channel.GetCFAProtectedFoldersAsync();
        }
        
        public string[] GetCFAAllowedApps() {
            return base.Channel.GetCFAAllowedApps();
        }
        
        public System.Threading.Tasks.Task<string[]> GetCFAAllowedAppsAsync() {
            return base.Channel.GetCFAAllowedAppsAsync();
        }
        
        public object ReadHKLMRegistryValue(string subkey, string value, int valuekind) {
            return base.Channel.ReadHKLMRegistryValue(subkey, value, valuekind);
        }
        
        public System.Threading.Tasks.Task<object> ReadHKLMRegistryValueAsync(string subkey, string value, int valuekind) {
            return base.Channel.ReadHKLMRegistryValueAsync(subkey, value, valuekind);
        }
        
        public bool WriteHKLMRegistryValue(string subkey, string name, object value, int valuekind) {
            return base.Channel.WriteHKLMRegistryValue(subkey, name, value, valuekind);
        }
        
        public System.Threading.Tasks.Task<bool> WriteHKLMRegistryValueAsync(string subkey, string name, object value, int valuekind) {
            return base.Channel.WriteHKLMRegistryValueAsync(subkey, name, value, valuekind);
        }
        
        public bool CreateHKLMRegistryValue(string subkey, string name, object value, int valuekind) {
            return base.Channel.CreateHKLMRegistryValue(subkey, name, value, valuekind);
        }
        
        public System.Threading.Tasks.Task<bool> CreateHKLMRegistryValueAsync(string subkey, string name, object value, int valuekind) {
            return base.Channel.CreateHKLMRegistryValueAsync(subkey, name, value, valuekind);
        }
        
        public bool CreateHKLMRegistryBinaryValue(string subkey, string name, byte[] value) {
            return base.Channel.CreateHKLMRegistryBinaryValue(subkey, name, value);
        }
        
        public System.Threading.Tasks.Task<bool> CreateHKLMRegistryBinaryValueAsync(string subkey, string name, byte[] value) {
            return base.Channel.CreateHKLMRegistryBinaryValueAsync(subkey, name, value);
        }
        
        public bool DeleteHKLMRegistryValue(string subkey, string name) {
            return base.Channel.DeleteHKLMRegistryValue(subkey, name);
        }
        
        public System.Threading.Tasks.Task<bool> DeleteHKLMRegistryValueAsync(string subkey, string name) {
            return base.Channel.DeleteHKLMRegistryValueAsync(subkey, name);
        }
        
        public bool WriteEventLogEntry(string source, string message, int entrytype, int eventID) {
            return base.Channel.WriteEventLogEntry(source, message, entrytype, eventID);
        }
        
        public System.Threading.Tasks.Task<bool> WriteEventLogEntryAsync(string source, string message, int entrytype, int eventID) {
            return base.Channel.WriteEventLogEntryAsync(source, message, entrytype, eventID);
        }
        
        public int WDACLockdown(int Mode) {
            return base.Channel.WDACLockdown(Mode);
        }
        
        public System.Threading.Tasks.Task<int> WDACLockdownAsync(int Mode) {
            return base.Channel.WDACLockdownAsync(Mode);
        }
        
        public int GetWDACStatus() {
            return base.Channel.GetWDACStatus();
        }
        
        public System.Threading.Tasks.Task<int> GetWDACStatusAsync() {
            return base.Channel.GetWDACStatusAsync();
        }
        
        public bool ConvertXMLtoCIP(string PolicyFolder, string CIPPolicyName, string XMLFilePath) {
            return base.Channel.ConvertXMLtoCIP(PolicyFolder, CIPPolicyName, XMLFilePath);
        }
        
        public System.Threading.Tasks.Task<bool> ConvertXMLtoCIPAsync(string PolicyFolder, string CIPPolicyName, string XMLFilePath) {
            return base.Channel.ConvertXMLtoCIPAsync(PolicyFolder, CIPPolicyName, XMLFilePath);
        }
        
        public bool RemoveBasePolicyRule(string RuleToRemove) {
            return base.Channel.RemoveBasePolicyRule(RuleToRemove);
        }
        
        public System.Threading.Tasks.Task<bool> RemoveBasePolicyRuleAsync(string RuleToRemove) {
            return base.Channel.RemoveBasePolicyRuleAsync(RuleToRemove);
        }
        
        public bool RemoveMultipleBasePolicyRules(string[] RulesToRemove) {
            return base.Channel.RemoveMultipleBasePolicyRules(RulesToRemove);
        }
        
        public System.Threading.Tasks.Task<bool> RemoveMultipleBasePolicyRulesAsync(string[] RulesToRemove) {
            return base.Channel.RemoveMultipleBasePolicyRulesAsync(RulesToRemove);
        }
        
        public bool CreateOneSignerRule(string FilePath) {
            return base.Channel.CreateOneSignerRule(FilePath);
        }
        
        public System.Threading.Tasks.Task<bool> CreateOneSignerRuleAsync(string FilePath) {
            return base.Channel.CreateOneSignerRuleAsync(FilePath);
        }
        
        public bool CreateMultipleSignerRules(string[] FilePaths) {
            return base.Channel.CreateMultipleSignerRules(FilePaths);
        }
        
        public System.Threading.Tasks.Task<bool> CreateMultipleSignerRulesAsync(string[] FilePaths) {
            return base.Channel.CreateMultipleSignerRulesAsync(FilePaths);
        }
        
        public bool AutoBuildPolicy(string[] ScanPaths, int PreferRule) {
            return base.Channel.AutoBuildPolicy(ScanPaths, PreferRule);
        }
        
        public System.Threading.Tasks.Task<bool> AutoBuildPolicyAsync(string[] ScanPaths, int PreferRule) {
            return base.Channel.AutoBuildPolicyAsync(ScanPaths, PreferRule);
        }
        
        public void CancelPolicyUpdateOperation() {
            base.Channel.CancelPolicyUpdateOperation();
        }
        
        public System.Threading.Tasks.Task CancelPolicyUpdateOperationAsync() {
            return base.Channel.CancelPolicyUpdateOperationAsync();
        }
        
        public int GetRuleType(string FilePath, int PreferRule) {
            return base.Channel.GetRuleType(FilePath, PreferRule);
        }
        
        public System.Threading.Tasks.Task<int> GetRuleTypeAsync(string FilePath, int PreferRule) {
            return base.Channel.GetRuleTypeAsync(FilePath, PreferRule);
        }
        
        public bool ChangeEventLogSize(long NewSizeInKB) {
            return base.Channel.ChangeEventLogSize(NewSizeInKB);
        }
        
        public System.Threading.Tasks.Task<bool> ChangeEventLogSizeAsync(long NewSizeInKB) {
            return base.Channel.ChangeEventLogSizeAsync(NewSizeInKB);
        }
        
        public void EnableWindowsFirewall(bool Enabled) {
            base.Channel.EnableWindowsFirewall(Enabled);
        }
        
        public System.Threading.Tasks.Task EnableWindowsFirewallAsync(bool Enabled) {
            return base.Channel.EnableWindowsFirewallAsync(Enabled);
        }
        
        public bool CheckAddFirewallRule(string processPath) {
            return base.Channel.CheckAddFirewallRule(processPath);
        }
        
        public System.Threading.Tasks.Task<bool> CheckAddFirewallRuleAsync(string processPath) {
            return base.Channel.CheckAddFirewallRuleAsync(processPath);
        }
        
        public bool CheckRemoveFirewallRule(string processPath) {
            return base.Channel.CheckRemoveFirewallRule(processPath);
        }
        
        public System.Threading.Tasks.Task<bool> CheckRemoveFirewallRuleAsync(string processPath) {
            return base.Channel.CheckRemoveFirewallRuleAsync(processPath);
        }
        
        public bool ClearRules() {
            return base.Channel.ClearRules();
        }
        
        public System.Threading.Tasks.Task<bool> ClearRulesAsync() {
            return base.Channel.ClearRulesAsync();
        }
        
        public string GetApplicationName(string ProcessPath) {
            return base.Channel.GetApplicationName(ProcessPath);
        }
        
        public System.Threading.Tasks.Task<string> GetApplicationNameAsync(string ProcessPath) {
            return base.Channel.GetApplicationNameAsync(ProcessPath);
        }
        
        public string GetGUIProcessHash(string processPath) {
            return base.Channel.GetGUIProcessHash(processPath);
        }
        
        public System.Threading.Tasks.Task<string> GetGUIProcessHashAsync(string processPath) {
            return base.Channel.GetGUIProcessHashAsync(processPath);
        }
        
        public bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner) {
            return base.Channel.HasValidCatalogSignature(filePath, requireMicrosoftSigner);
        }
        
        public System.Threading.Tasks.Task<bool> HasValidCatalogSignatureAsync(string filePath, bool requireMicrosoftSigner) {
            return base.Channel.HasValidCatalogSignatureAsync(filePath, requireMicrosoftSigner);
        }
        
        public string GetGUIDigitalSignature(string processPath) {
            return base.Channel.GetGUIDigitalSignature(processPath);
        }
        
        public System.Threading.Tasks.Task<string> GetGUIDigitalSignatureAsync(string processPath) {
            return base.Channel.GetGUIDigitalSignatureAsync(processPath);
        }
        
        public long GetGUIFileSize(string processPath) {
            return base.Channel.GetGUIFileSize(processPath);
        }
        
        public System.Threading.Tasks.Task<long> GetGUIFileSizeAsync(string processPath) {
            return base.Channel.GetGUIFileSizeAsync(processPath);
        }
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDriverCommunicationServiceChannel : IDriverCommunicationService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DriverCommunicationServiceClient : System.ServiceModel.DuplexClientBase<IDriverCommunicationService>, IDriverCommunicationService {
        
        public DriverCommunicationServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public DriverCommunicationServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public DriverCommunicationServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public DriverCommunicationServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public DriverCommunicationServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public bool Connect(int threads) {
            return base.Channel.Connect(threads);
        }
        
        public System.Threading.Tasks.Task<bool> ConnectAsync(int threads) {
            return base.Channel.ConnectAsync(threads);
        }
        
        public void CompleteProcess(ulong ctxId, bool allow) {
            base.Channel.CompleteProcess(ctxId, allow);
        }
        
        public System.Threading.Tasks.Task CompleteProcessAsync(ulong ctxId, bool allow) {
            return base.Channel.CompleteProcessAsync(ctxId, allow);
        }
        
        public void Disconnect() {
            base.Channel.Disconnect();
        }
        
        public System.Threading.Tasks.Task DisconnectAsync() {
            return base.Channel.DisconnectAsync();
        }
    }
}
