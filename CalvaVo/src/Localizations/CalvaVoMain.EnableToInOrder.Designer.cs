namespace CalvaVo.Localizations {
    internal partial class CalvaVoMain {
        
        /// <summary>
        ///   Looks up a localized string similar to Enable All.
        /// </summary>
        internal static string Enable_All {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㜌", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Cloud-delivered Protection.
        /// </summary>
        internal static string Enable_Cloud_delivered_Protection {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㜲", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Kernel Lockdown.
        /// </summary>
        internal static string Enable_Kernel_Lockdown {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㜰", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Real-time Protection.
        /// </summary>
        internal static string Enable_Real_time_Protection {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㜸", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable WDAC user prompts.
        /// </summary>
        internal static string Enable_WDAC_user_prompts {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㜾", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enhanced notifications.
        /// </summary>
        internal static string Enhanced_notifications {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㝈", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Custom Profile Code here:.
        /// </summary>
        internal static string Enter_Custom_Profile_Code_here_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㞊", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter new file type here...
        /// </summary>
        internal static string Enter_new_file_type_here___ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㠽", 5), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter new process here...
        /// </summary>
        internal static string Enter_new_process_here___ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㤽", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: .
        /// </summary>
        internal static string Error_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦼", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error encountered while attempting to access the file:.
        /// </summary>
        internal static string Error_encountered_while_attempting_to_access_the_file_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦾", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error performing scan.
        /// </summary>
        internal static string Error_performing_scan {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧫", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Existing audit events can also be automatically allowed by utilizing CalvaVo Pro&apos;s &quot;Whitelist all events from the last X days&quot; feature... And the Reset User Policies feature will reset your WDAC policies to factory default, so you can start from scratch if you need to..
        /// </summary>
        internal static string Existing_audit_events_can_also_be_automatically_allowed_by_utilizing_CalvaVo_Pro_s__Whitelist_all_events_from_the_last_X_days__feature___And_the_Reset_User_Policies_feature_will_reset_your_WDAC_policies_to_factory_default__so_you_can_start_from_scratch_if_you_need_to_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦬", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit CalvaVo.
        /// </summary>
        internal static string Exit_CalvaVo {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦉", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File / Folder.
        /// </summary>
        internal static string File___Folder {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㨹", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File and folder exclusions.
        /// </summary>
        internal static string File_and_folder_exclusions {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㠸", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File hash computation.
        /// </summary>
        internal static string File_hash_computation {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㬻", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File hash computation - When enabled, this feature computes file hashes for every executable file that is scanned, if it wasn&apos;t previously computed, to improve blocking for custom indicators in Microsoft Defender Advanced Threat Protection (Microsoft Defender ATP). While malware blocking efficacy is improved, this feature could potentially impact system performance..
        /// </summary>
        internal static string File_hash_computation___When_enabled__this_feature_computes_file_hashes_for_every_executable_file_that_is_scanned__if_it_wasn_t_previously_computed_to_improve_blocking_for_custom_indicators_in_Microsoft_Defender_Advanced_Threat_Protection__Microsoft_Defender_ATP____While_malware_blocking_efficacy_is_improved__this_feature_could_potentially_impact_system_performance_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦉", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File size:.
        /// </summary>
        internal static string File_size_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㨕", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File too large.
        /// </summary>
        internal static string File_too_large {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㨕", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File type.
        /// </summary>
        internal static string File_type {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㩃", 1), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File type exclusions.
        /// </summary>
        internal static string File_type_exclusions {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㠸", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files or activities are blocked.
        /// </summary>
        internal static string Files_or_activities_are_blocked {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㪝", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full scan.
        /// </summary>
        internal static string Full_scan {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㪝", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string General {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㨕", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide CalvaVo.
        /// </summary>
        internal static string Hide_CalvaVo {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧳", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide threat history from non-administrators.
        /// </summary>
        internal static string Hide_threat_history_from_non_administrators {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㫂", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Virus and threat protection in Windows Security.
        /// </summary>
        internal static string Hide_Virus_and_threat_protection_in_Windows_Security {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㫆", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        internal static string High {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㫈", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High:.
        /// </summary>
        internal static string High_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㫜", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High threat.
        /// </summary>
        internal static string High_threat {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㫈", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hint.
        /// </summary>
        internal static string Hint {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㨕", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        internal static string Home {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㫲", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hours and.
        /// </summary>
        internal static string hours_and {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㫤", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I know what I am doing and understand that allowing this file to run may introduce malware!.
        /// </summary>
        internal static string I_know_what_I_am_doing_and_understand_that_allowing_this_file_to_run_may_introduce_malware_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㬧", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you continue to see this error, please uninstall, reboot, and reinstall CalvaVo to resolve this issue..
        /// </summary>
        internal static string If_you_continue_to_see_this_error__please_uninstall__reboot__and_reinstall_CalvaVo_to_resolve_this_issue_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧛", 8), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you continue to see this error, please uninstall CalvaVo, then restart the computer and reinstall CalvaVo to resolve this issue..
        /// </summary>
        internal static string If_you_continue_to_see_this_error__please_uninstall_CalvaVo__then_restart_the_computer_and_reinstall_CalvaVo_to_resolve_this_issue_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧜", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you have purchased a CalvaVo Pro license, please use the box on the left and enter your email address and password OR product key, then click the &apos;Register CalvaVo Pro&apos; button..
        /// </summary>
        internal static string If_you_have_purchased_a_CalvaVo_Pro_license__please_use_the_box_on_the_left_and_enter_your_email_address_and_password_OR_product_key__then_click_the_Register_CalvaVo_Pro_button_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦬", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you wish to proceed, please close all running programs and click &apos;Yes&apos;.
        /// </summary>
        internal static string If_you_wish_to_proceed__please_close_all_running_programs_and_click_Yes_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧀", 6), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you would like to disable Tamper Protection, click &apos;Yes&apos;, then scroll down to the middle of the page to disable this option..
        /// </summary>
        internal static string If_you_would_like_to_disable_Tamper_Protection__click_Yes_then_scroll_down_to_the_middle_of_the_page_to_disable_this_option_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧆", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In BDMO only mode, attempts by untrusted apps to write to disk sectors will be blocked and logged in the Defender Security Log with Event ID 1123. And attempts by untrusted apps to modify or delete files in protected folders will not be blocked and will be allowed to run. These attempts will not be recorded in the Defender Security Log..
        /// </summary>
        internal static string In_BDMO_only_mode__attempts_by_untrusted_apps_to_write_to_disk_sectors_will_be_blocked_and_logged_in_the_Defender_Security_Log_with_Event_ID_1123___And_attempts_by_untrusted_apps_to_modify_or_delete_files_in_protected_folders_will_not_be_blocked_and_will_be_allowed_to_run___These_attempts_will_not_be_recorded_in_the_Defender_Security_Log_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧜", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to activate the &apos;Behavior Monitoring&apos; toggle button, you must disable Tamper Protection.
        /// </summary>
        internal static string In_order_to_activate_the_Behavior_Monitoring_toggle_button_you_must_disable_Tamper_Protection_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦉", 0), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to activate the &apos;Real-time protection&apos; toggle button, you must disable Tamper Protection.
        /// </summary>
        internal static string In_order_to_activate_the_Real_time_protection_toggle_button_you_must_disable_Tamper_Protection_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧜", 2), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to activate the &apos;Scan all downloaded files and attachments&apos; toggle button, you must disable Tamper Protection.
        /// </summary>
        internal static string In_order_to_activate_the_Scan_all_downloaded_files_and_attachments_toggle_button_you_must_disable_Tamper_Protection_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㧆", 3), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to activate the &apos;Scan scripts&apos; toggle button, you must disable Tamper Protection.
        /// </summary>
        internal static string In_order_to_activate_the_Scan_scripts_toggle_button_you_must_disable_Tamper_Protection_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦋", 4), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to activate the &apos;Threat Default Actions&apos; feature, you must disable Tamper Protection.
        /// </summary>
        internal static string In_order_to_activate_the_Threat_Default_Actions_feature_you_must_disable_Tamper_Protection_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㨫", 7), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to run CalvaVo Pro, please register a valid email address for the Trial version, or register your Pro license..
        /// </summary>
        internal static string In_order_to_run_CalvaVo_Pro__please_register_a_valid_email_address_for_the_Trial_version__or_register_your_Pro_license_ {
            get {
                return ResourceManager.GetString(fq.cqa("你r穞弱睾砋珆㦬", 6), resourceCulture);
            }
        }
    }
}
