namespace CalvaVo.Localizations {
    using System;
    
    
    internal partial class CalvaVoMain {
        internal static string Thumbs_down__incorrect_verdict_ {
            get {
                return ResourceManager.GetString("Thumbs down", resourceCulture);
            }
        }
        internal static string Thumbs_up__correct_verdict_ {
            get {
                return ResourceManager.GetString("Thumbs up", resourceCulture);
            }
        }
        internal static string to_apply_the_Custom_Profile_ {
            get {
                return ResourceManager.GetString("to", resourceCulture);
            }
        }
        internal static string To_enable_the_CalvaVo_Windows_Sandbox_feature__please_ensure_virtualization_capabilities_are_enabled_in_the_BIOS_and_the_Windows_Sandbox_feature_is_enabled_ {
            get {
                return ResourceManager.GetString("To_enable_the_CalvaVo_Windows_Sandbox_feature__please_ensure_" +
                        "virtualization_capabilities_are_enabled_in_the_BIOS_and_the_Windows_Sandbox_f" +
                        "eature_is_enabled_", resourceCulture);
            }
        }
        internal static string To_keep_CalvaVo_as_simple_and_minimalistic_as_possible__the_CalvaVo_Information__i__elements_only_contain_necessary__non_obvious_information_ {
            get {
                return ResourceManager.GetString("To_keep_CalvaVo_as_simple_and_minimalistic_as_possible__the_Definder" +
                        "UI_Information__i__elements_only_contain_necessary__non_obvious_informatio" +
                        "n_", resourceCulture);
            }
        }
        internal static string Tokens_ {
            get {
                return ResourceManager.GetString("Tokens_", resourceCulture);
            }
        }
        internal static string Unable_to_upload_file_for_analysis__Please_check_your_internet_connection_and_try_again_ {
            get {
                return ResourceManager.GetString("Unable_to_upload_file_for_analysis__Please_check_your_internet_connection_" +
                        "and_try_again_", resourceCulture);
            }
        }
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        internal static string Update_signatures {
            get {
                return ResourceManager.GetString("Update signatures", resourceCulture);
            }
        }
        internal static string Update_signatures__checking_ {
            get {
                return ResourceManager.GetString("Update signatures - checking.", resourceCulture);
            }
        }
        internal static string Update_signatures__current_ {
            get {
                return ResourceManager.GetString("Update signatures - current.", resourceCulture);
            }
        }
        internal static string Update_signatures__error_ {
            get {
                return ResourceManager.GetString("Update signatures - error.", resourceCulture);
            }
        }
        internal static string Update_signatures__Internet_down_ {
            get {
                return ResourceManager.GetString("Update signatures - Internet down.", resourceCulture);
            }
        }
        internal static string Updating_policy {
            get {
                return ResourceManager.GetString("Updating policy", resourceCulture);
            }
        }
        internal static string Use_advanced_protection_against_ransomware {
            get {
                return ResourceManager.GetString("Use advanced protection against ransomware", resourceCulture);
            }
        }
        internal static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        internal static string User_Allowed {
            get {
                return ResourceManager.GetString("User Allowed", resourceCulture);
            }
        }
        internal static string User_Blocked {
            get {
                return ResourceManager.GetString("User Blocked", resourceCulture);
            }
        }
        internal static string User_cancelled_scan {
            get {
                return ResourceManager.GetString("User cancelled scan", resourceCulture);
            }
        }
        internal static string Utility {
            get {
                return ResourceManager.GetString("Utility", resourceCulture);
            }
        }
        internal static string Valid_catalog_signature {
            get {
                return ResourceManager.GetString("Valid catalog signature", resourceCulture);
            }
        }
        internal static string Venmo {
            get {
                return ResourceManager.GetString("Venmo", resourceCulture);
            }
        }
        internal static string Version_ {
            get {
                return ResourceManager.GetString("Version:", resourceCulture);
            }
        }
        internal static string Version_created_on_ {
            get {
                return ResourceManager.GetString("Version created on:", resourceCulture);
            }
        }
        internal static string Version_created_on__removing {
            get {
                return ResourceManager.GetString("Version created on: removing", resourceCulture);
            }
        }
        internal static string Version_created_on__updating {
            get {
                return ResourceManager.GetString("Version created on: updating", resourceCulture);
            }
        }
        internal static string View_Sirius_Analysis_Report {
            get {
                return ResourceManager.GetString("View Sirius Analysis Report", resourceCulture);
            }
        }
        internal static string VoodooAi {
            get {
                return ResourceManager.GetString("VoodooAi", resourceCulture);
            }
        }
        internal static string Warn {
            get {
                return ResourceManager.GetString("Warn", resourceCulture);
            }
        }
        internal static string Warn_Mode___Whenever_content_is_blocked_by_an_attack_surface_reduction_rule__users_see_a_dialog_box_that_indicates_the_content_is_blocked__The_dialog_box_also_offers_the_user_an_option_to_unblock_the_content__The_user_can_then_retry_their_action__and_the_operation_completes__When_a_user_unblocks_content__the_content_remains_unblocked_for_24_hours__and_then_blocking_resumes_ {
            get {
                return ResourceManager.GetString("Warn Mode - Whenever content is blocked by an attack surface reduction r" +
                        "ule, users see a dialog box that indicates the content is blocked.  The dial" +
                        "og box also offers the user an option to unblock the content. The user can t" +
                        "hen retry their action, and the operation completes. When a user unblocks c" +
                        "ontent, the content remains unblocked for 24 hours, and then blocking resum" +
                        "es.", resourceCulture);
            }
        }
        internal static string Warning___When_enabled__Microsoft_s_Windows_Defender_Application_Control__WDAC__might_initially_affect_overall_system_performance_until_WDAC_Lockdown_finishes_automatically_building_and_refining_the_WDAC_policies___Once_the_policies_are_customized_to_your_system__overall_system_performance_should_return_to_normal_ {
            get {
                return ResourceManager.GetString("Warning!  When enabled, Microsoft\'s Windows Defender Application Contro" +
                        "l [WDAC] might initially affect overall system performance until WDAC Lockdo" +
                        "wn finishes automatically building and refining the WDAC policies.  Once th" +
                        "e policies are customized to your system, overall system performance should" +
                        " return to normal.", resourceCulture);
            }
        }
        internal static string Warning__on_slower_computers__the_Full_Scan_might_cause_extremely_high_CPU_utilization_until_the_scan_is_complete_ {
            get {
                return ResourceManager.GetString("Warning! - on slower computers, the Full Scan might cause extremely high " +
                        "CPU utilization until the scan is complete.", resourceCulture);
            }
        }
        internal static string WDAC_Allowed {
            get {
                return ResourceManager.GetString("WDAC Allowed", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown {
            get {
                return ResourceManager.GetString("WDAC Lockdown", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown__Disabled {
            get {
                return ResourceManager.GetString("WDAC Lockdown - Disabled", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown__OFF__Audit_ {
            get {
                return ResourceManager.GetString("WDAC Lockdown - OFF - Audit.", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown__ON__Enforced_ {
            get {
                return ResourceManager.GetString("WDAC Lockdown - ON - Enforced.", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown__Training {
            get {
                return ResourceManager.GetString("WDAC Lockdown - Training", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown__Updating {
            get {
                return ResourceManager.GetString("WDAC Lockdown - Updating", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown_also_includes_a_training_mode_to_make_building_the_perfect_WDAC_policy_for_your_system_even_easier___Simply_place_WDAC_Lockdown_in_Training_mode__and_once_you_are_finished_training__select_any_of_the_other_modes__and_WDAC_Lockdown_will_automatically_build_your_new_WDAC_policy_for_you_that_will_automatically_allow_all_new_events_from_the_training_period_ {
            get {
                return ResourceManager.GetString("WDAC Lockdown also includes a \"training\" mode to make building the perf" +
                        "ect WDAC policy for your system even easier.  Simply place WDAC Lockdown in" +
                        " \"Training\" mode, and once you are finished training, select any of the other" +
                        " modes, and WDAC Lockdown will automatically build your new WDAC policy for y" +
                        "ou, that will automatically allow all new \"events\" from the training period.", resourceCulture);
            }
        }
        internal static string WDAC_Lockdown_was_designed_to_be_more_robust__secure__flexible_and_user_friendly_revision_of_Microsoft_Smart_App_Control__but_since_they_are_quite_similar_and_share_many_of_the_same_functions_and_features__they_are_incompatible_with_each_other_ {
            get {
                return ResourceManager.GetString("WDAC Lockdown was designed to be a more robust, secure, flexible and u" +
                        "ser friendly revision of Microsoft\'s \"Smart App Control\".  But since they a" +
                        "re quite similar, and share many of the same functions and features, they a" +
                        "re incompatible with each other.", resourceCulture);
            }
        }
        internal static string Welcome_info {
            get {
                return ResourceManager.GetString("Welcome info", resourceCulture);
            }
        }
        internal static string Welcome_to_CalvaVo {
            get {
                return ResourceManager.GetString("Welcome to CalvaVo", resourceCulture);
            }
        }
        internal static string While_Microsoft_Defender_has_evolved_over_the_years_into_a_robust__powerful_and_effective_antivirus_product__the_User_Interface_continues_to_be_frustratingly_difficult_to_access_and_configure_for_most_end_users_ {
            get {
                return ResourceManager.GetString("While Microsoft Defender has evolved over the years into a robust, power" +
                        "ful, and effective antivirus product, the User Interface continues to be fr" +
                        "ustratingly difficult to access and configure - for most end users.", resourceCulture);
            }
        }
        internal static string While_most_CalvaVo_features_function_out_of_the_box__there_are_a_handful_that_do_not_function_while_Microsoft_Defender_Tamper_Protection_is_enabled___These_features_include_Real_time_Protection__Behavior_Monitoring__Scan_all_downloaded_files_and_attachments__Script_scanning_and_Threat_Default_Actions_ {
            get {
                return ResourceManager.GetString("While most CalvaVo features function out-of-the-box, there are a han" +
                        "dful that do not function while Microsoft Defender Tamper Protection is enab" +
                        "led.  These features include - \"Real-time Protection\", \"Behavior Monitoring" +
                        "\", "+"\"Scan all downloaded files and attachments\", \"Script scanning\" and \"Threa" +
                        "t Default Actions\".", resourceCulture);
            }
        }
        internal static string Whitelist_all_events_from_the_last_1_day {
            get {
                return ResourceManager.GetString("Whitelist all events from the last 1 day", resourceCulture);
            }
        }
        internal static string Whitelist_all_events_from_the_last_14_days {
            get {
                return ResourceManager.GetString("Whitelist all events from the last 14 days", resourceCulture);
            }
        }
    }
}
