#pragma warning disable 1591 // Suppresses CS1591 warnings for the auto-generated localization resource class.
#pragma warning disable 8618  // Suppresses CS8618 warnings caused by the auto-generated code.

namespace CalvaVo.Localizations {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class CalvaVoMain {
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist all_events_from_the_last_30_days....
        /// </summary>
        internal static string Whitelist_all_events_from_the_last_30_days {
            get {
                return ResourceManager.GetString("Whitelist_all_events_from_the_last_30_days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist all_events_from_the_last_7_days....
        /// </summary>
        internal static string Whitelist_all_events_from_the_last_7_days {
            get {
                return ResourceManager.GetString("Whitelist_all_events_from_the_last_7_days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero trust cloud file.
        /// </summary>
        internal static string WhitelistCloud {
            get {
                return ResourceManager.GetString("WhitelistCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero trust cloud file: File is too large for analysis..
        /// </summary>
        internal static string WhitelistCloud___File_too_large {
            get {
                return ResourceManager.GetString("WhitelistCloud___File_too_large", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero trust cloud file: No Connection.
        /// </summary>
        internal static string WhitelistCloud___No_Connection {
            get {
                return ResourceManager.GetString("WhitelistCloud___No_Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero trust cloud file: Offline mode..
        /// </summary>
        internal static string WhitelistCloud___Offline_Mode {
            get {
                return ResourceManager.GetString("WhitelistCloud___Offline_Mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Firewall.
        /// </summary>
        internal static string Windows_Firewall {
            get {
                return ResourceManager.GetString("Windows_Firewall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Defender Firewall auto-reactivation.
        /// </summary>
        internal static string Windows_Firewall_auto_reactivation {
            get {
                return ResourceManager.GetString("Windows_Firewall_auto_reactivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Defender Firewall, DefenderGuard auto-reactivation.
        /// </summary>
        internal static string Windows_Firewall_DefenderGuard {
            get {
                return ResourceManager.GetString("Windows_Firewall_DefenderGuard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Security.
        /// </summary>
        internal static string Windows_Security {
            get {
                return ResourceManager.GetString("Windows_Security", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Update.
        /// </summary>
        internal static string Windows_Update {
            get {
                return ResourceManager.GetString("Windows_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WMI.
        /// </summary>
        internal static string WMI {
            get {
                return ResourceManager.GetString("WMI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like further instructions on how to enable the CalvaVo Windows Sandbox feature?.
        /// </summary>
        internal static string Would_you_like_further_instructions_on_how_to_enable_the_CalvaVo_Windows_Sandbox_feature_ {
            get {
                return ResourceManager.GetString("Would_you_like_further_instructions_on_how_to_enable_the_CalvaVo_Windows_Sandbox_f" +
                        "eature_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to activate your trial now?.
        /// </summary>
        internal static string Would_you_like_to_activate_your_trial_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_activate_your_trial_now_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to download and install the new version now?.
        /// </summary>
        internal static string Would_you_like_to_download_and_install_the_new_version_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_download_and_install_the_new_version_now_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to perform a Full Scan now?.
        /// </summary>
        internal static string Would_you_like_to_perform_a_Full_Scan_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_perform_a_Full_Scan_now_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to permanently disable Smart App Control and enable WDAC Lockdown?.
        /// </summary>
        internal static string Would_you_like_to_permanently_disable_Smart_App_Control_and_enable_WDAC_Lockdown_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_permanently_disable_Smart_App_Control_and_enable_WDAC_Lockdown_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to place WDAC Lockdown in Training mode now?.
        /// </summary>
        internal static string Would_you_like_to_place_WDAC_Lockdown_in_Training_mode_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_place_WDAC_Lockdown_in_Training_mode_now_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to purchase CalvaVo Pro?.
        /// </summary>
        internal static string Would_you_like_to_purchase_CalvaVo_Pro_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_purchase_CalvaVo_Pro_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to register and activate CalvaVo Pro now?.
        /// </summary>
        internal static string Would_you_like_to_register_and_activate_CalvaVo_Pro_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_register_and_activate_CalvaVo_Pro_now_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to renew your CalvaVo Pro subscription now?.
        /// </summary>
        internal static string Would_you_like_to_renew_your_CalvaVo_Pro_subscription_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_renew_your_CalvaVo_Pro_subscription_now_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to reset the.
        /// </summary>
        internal static string Would_you_like_to_reset_the {
            get {
                return ResourceManager.GetString("Would_you_like_to_reset_the", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to restart your computer to clear and repair the Protection History?.
        /// </summary>
        internal static string Would_you_like_to_restart_your_computer_to_clear_and_repair_the_Protection_History_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_restart_your_computer_to_clear_and_repair_the_Protection_History_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to restart your computer to perform the Offline scan?.
        /// </summary>
        internal static string Would_you_like_to_restart_your_computer_to_perform_the_Offline_scan_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_restart_your_computer_to_perform_the_Offline_scan_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are running a beta version of CalvaVo and a software upgrade is required..
        /// </summary>
        internal static string You_are_running_a_beta_version_of_CalvaVo_and_a_software_upgrade_is_required_ {
            get {
                return ResourceManager.GetString("You_are_running_a_beta_version_of_CalvaVo_and_a_software_upgrade_is_required_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have reached the maximum number of seats for your license..
        /// </summary>
        internal static string You_have_reached_the_maximum_number_of_seats_for_your_license_ {
            get {
                return ResourceManager.GetString("You_have_reached_the_maximum_number_of_seats_for_your_license_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your computer needs to restart to clear and repair the Protection History..
        /// </summary>
        internal static string Your_computer_needs_to_restart_to_clear_and_repair_the_Protection_History_ {
            get {
                return ResourceManager.GetString("Your_computer_needs_to_restart_to_clear_and_repair_the_Protection_History_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your computer needs to restart to perform an Offline scan..
        /// </summary>
        internal static string Your_computer_needs_to_restart_to_perform_an_Offline_scan_ {
            get {
                return ResourceManager.GetString("Your_computer_needs_to_restart_to_perform_an_Offline_scan_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your computer will not be protected with CalvaVo Pro unless you register the Trial or Pro Version..
        /// </summary>
        internal static string Your_computer_will_not_be_protected_with_CalvaVo_Pro_unless_you_register_the_Trial_or_Pro_Version_ {
            get {
                return ResourceManager.GetString("Your_computer_will_not_be_protected_with_CalvaVo_Pro_unless_you_register_the_Trial" +
                        "_or_Pro_Version_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your CalvaVo Pro subscription will expire on.
        /// </summary>
        internal static string Your_CalvaVo_Pro_subscription_will_expire_on {
            get {
                return ResourceManager.GetString("Your_CalvaVo_Pro_subscription_will_expire_on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your CalvaVo Pro Trial has expired..
        /// </summary>
        internal static string Your_CalvaVo_Pro_Trial_has_expired_ {
            get {
                return ResourceManager.GetString("Your_CalvaVo_Pro_Trial_has_expired_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your registration has expired..
        /// </summary>
        internal static string Your_registration_has_expired_ {
            get {
                return ResourceManager.GetString("Your_registration_has_expired_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero trust.
        /// </summary>
        internal static string Zero_trust {
            get {
                return ResourceManager.GetString("Zero_trust", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
