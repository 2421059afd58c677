namespace CalvaVo.Localizations {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class CalvaVoMain {

        /// <summary>
        ///   Looks up a localized string similar to Please either register as a CalvaVo Pro account using the email and password boxes on the left or use a different email address.
        /// </summary>
        internal static string Please_either_register_as_a_CalvaVo_Pro_account_using_the_email_and_password_boxes_on_the_left_or_use_a_different_email_address_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please ensure that you have entered the correct email address and password OR Product Key..
        /// </summary>
        internal static string Please_ensure_that_you_have_entered_the_correct_email_address_and_password_OR_Product_Key_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please ensure that your device is connected to the internet and that a firewall is not blocking CalvaVo Pro&apos;s communication.
        /// </summary>
        internal static string Please_ensure_that_your_device_is_connected_to_the_internet_and_that_a_firewall_is_not_blocking_CalvaVo_Pro_s_communication_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Enter CalvaVo Password.
        /// </summary>
        internal static string Please_Enter_CalvaVo_Password {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter your email address..
        /// </summary>
        internal static string Please_enter_your_email_address_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter your password..
        /// </summary>
        internal static string Please_enter_your_password_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please purchase additional licenses to confirm your registration.
        /// </summary>
        internal static string Please_purchase_additional_licenses_to_confirm_your_registration_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please remember to click the (i) at the bottom right of each panel for more information.
        /// </summary>
        internal static string Please_remember_to_click_the__i__at_the_bottom_right_of_each_panel_for_more_information_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please remove inactive devices from the Web Management Console or purchase additional licenses to confirm your registration.
        /// </summary>
        internal static string Please_remove_inactive_devices_from_the_Web_Management_Console__www_cyberlock_global__or_purchase_additional_licenses_to_confirm_your_registration_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please renew your registration.
        /// </summary>
        internal static string Please_renew_your_registration_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a Security Profile.
        /// </summary>
        internal static string Please_select_a_Security_Profile {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select at least one directory to scan..
        /// </summary>
        internal static string Please_select_at_least_one_directory_to_scan_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the initial Security Profile.
        /// </summary>
        internal static string Please_select_the_initial_Security_Profile {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Set CalvaVo Password.
        /// </summary>
        internal static string Please_Set_CalvaVo_Password {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Policy update complete.
        /// </summary>
        internal static string Policy_update_complete {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefer signer rules + path fallback.
        /// </summary>
        internal static string Prefer_signer_rules__path_fallback {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prevent malware from ever infecting this system.
        /// </summary>
        internal static string Prevent_malware_from_ever_infecting_this_system {
            get {
                return ResourceManager.GetString(fq.cqa("", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Privacy.
        /// </summary>
        internal static string Privacy {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process.
        /// </summary>
        internal static string Process {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process exclusions.
        /// </summary>
        internal static string Process_exclusions {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process hash ....
        /// </summary>
        internal static string Process_hash_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process path ....
        /// </summary>
        internal static string Process_path_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prompt.
        /// </summary>
        internal static string Prompt {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protected folders.
        /// </summary>
        internal static string Protected_folders {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protection History / Quarantine.
        /// </summary>
        internal static string Protection_History___Quarantine {
            get {
                return ResourceManager.GetString(fq.cqa("", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protection History / Quarantine - This feature is a direct link to Protection History in Windows Security Settings, so you can view the latest protection actions and recommendations from Windows Security.
        /// </summary>
        internal static string Protection_History___Quarantine___This_feature_is_a_direct_link_to_Protection_History_in_Windows_Security_Settings__so_you_can_view_the_latest_protection_actions_and_recommendations_from_Windows_Security_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protection Off.
        /// </summary>
        internal static string Protection_Off {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PUA protection.
        /// </summary>
        internal static string PUA_protection {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Publisher: .
        /// </summary>
        internal static string Publisher_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Publisher:
        ///Not signed.
        /// </summary>
        internal static string Publisher__Not_signed_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchase a License Online.
        /// </summary>
        internal static string Purchase_a_License_Online {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarantine.
        /// </summary>
        internal static string Quarantine {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarantined.
        /// </summary>
        internal static string Quarantined {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick scan.
        /// </summary>
        internal static string Quick_scan {
            get {
                return ResourceManager.GetString(fq.cqa("", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Real-time protection.
        /// </summary>
        internal static string Real_time_protection {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Real-time protection auto-reactivation.
        /// </summary>
        internal static string Real_time_protection_auto_reactivation {
            get {
                return ResourceManager.GetString(fq.cqa("", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Real-time protection &amp; DefenderGuard.
        /// </summary>
        internal static string Real_time_protection_DefenderGuard {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Realtime.
        /// </summary>
        internal static string Realtime {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recent activity and scan results.
        /// </summary>
        internal static string Recent_activity_and_scan_results {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recommended.
        /// </summary>
        internal static string Recommended {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recommended Profile.
        /// </summary>
        internal static string Recommended_Profile {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register CalvaVo Pro.
        /// </summary>
        internal static string Register_CalvaVo_Pro {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register CalvaVo Pro Trial.
        /// </summary>
        internal static string Register_CalvaVo_Pro_Trial {
            get {
                return ResourceManager.GetString(fq.cqa("", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registration Confirmed!.
        /// </summary>
        internal static string Registration_Confirmed_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registration Error:.
        /// </summary>
        internal static string Registration_Error_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        internal static string Remove {
            get {
                return ResourceManager.GetString(fq.cqa("", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove allowed app.
        /// </summary>
        internal static string Remove_allowed_app {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove exclusions.
        /// </summary>
        internal static string Remove_exclusions {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove protected folder.
        /// </summary>
        internal static string Remove_protected_folder {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Command Lines.
        /// </summary>
        internal static string Reset_Command_Lines {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Microsoft Defender signatures.
        /// </summary>
        internal static string Reset_Microsoft_Defender_signatures {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset signatures.
        /// </summary>
        internal static string Reset_signatures {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset signatures - current .
        /// </summary>
        internal static string Reset_signatures__current_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset signatures - Internet down.
        /// </summary>
        internal static string Reset_signatures__Internet_down_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset signatures - removing .
        /// </summary>
        internal static string Reset_signatures__removing_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset signatures - updating.
        /// </summary>
        internal static string Reset_signatures__updating_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset User Policies.
        /// </summary>
        internal static string Reset_User_Policies {
            get {
                return ResourceManager.GetString(fq.cqa("", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset User Policies - resetting .
        /// </summary>
        internal static string Reset_User_Policies__resetting_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Whitelist.
        /// </summary>
        internal static string Reset_Whitelist {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run file in Windows Sandbox.
        /// </summary>
        internal static string Run_file_in_Windows_Sandbox {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Safe.
        /// </summary>
        internal static string Safe {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sandboxed.
        /// </summary>
        internal static string Sandboxed {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Custom Profile.
        /// </summary>
        internal static string Save_Custom_Profile {
            get {
                return ResourceManager.GetString(fq.cqa("", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan.
        /// </summary>
        internal static string Scan {
            get {
                return ResourceManager.GetString(fq.cqa("", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan all downloaded files and attachments.
        /// </summary>
        internal static string Scan_all_downloaded_files_and_attachments {
            get {
                return ResourceManager.GetString(fq.cqa("", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan archives.
        /// </summary>
        internal static string Scan_archives {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan complete!.
        /// </summary>
        internal static string Scan_complete_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan email.
        /// </summary>
        internal static string Scan_email {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan email - This feature Indicates whether Microsoft Defender parses the mailbox and mail files, according to their specific format, in order to analyze mail bodies and attachments. Microsoft Defender supports several formats, including .pst, .dbx, .mbx, mime, and binhex..
        /// </summary>
        internal static string Scan_email___This_feature_Indicates_whether_Microsoft_Defender_parses_the_mailbox_and_mail_files__according_to_their_specific_format__in_order_to_analyze_mail_bodies_and_attachments__Microsoft_Defender_supports_several_formats__including__pst___dbx___mbx___mime__and__binhex_ {
            get {
                return ResourceManager.GetString(fq.cqa("", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan lasted.
        /// </summary>
        internal static string Scan_lasted {
            get {
                return ResourceManager.GetString(fq.cqa("", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan lasted 1 hour and.
        /// </summary>
        internal static string Scan_lasted_1_hour_and {
            get {
                return ResourceManager.GetString(fq.cqa("", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan lasted 1 second.
        /// </summary>
        internal static string Scan_lasted_1_second {
            get {
                return ResourceManager.GetString(fq.cqa("", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan mapped network drives.
        /// </summary>
        internal static string Scan_mapped_network_drives {
            get {
                return ResourceManager.GetString(fq.cqa("", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan network files.
        /// </summary>
        internal static string Scan_network_files {
            get {
                return ResourceManager.GetString(fq.cqa("", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan non-whitelisted files before automatically allowing.
        /// </summary>
        internal static string Scan_non_whitelisted_files_before_automatically_allowing {
            get {
                return ResourceManager.GetString(fq.cqa("", 5), resourceCulture);
            }
        }
    }
}
