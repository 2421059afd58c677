namespace CalvaVo.Localizations {
    internal partial class CalvaVoMain {
        
        internal static string Scan_non_whitelisted_files_before_automatically_allowing___This_feature_scans_non_whitelisted_processes_before_they_are_allowed_to_automatically_execute___Only_files_that_the_Contextual_Engine_determine_to_be_potentially_malicious_or_that_are_in_potentially_malicious_locations_are_scanned___If_this_feature_is_disabled__files_that_comply_with_the_Context_Engine_rules_are_not_scanned_and_are_automatically_allowed_ {
            get {
                return ResourceManager.GetString("Scan_non_whitelisted_files_before_automatically_allowing___This_feature_scan" +
                        "s_non_whitelisted_processes_before_they_are_allowed_to_automatically_execute__" +
                        " _Only_files_that_the_Contextual_Engine_determine_to_be_potentially_malicious_" +
                        "or_that_are_in_potentially_malicious_locations_are_scanned___If_this_feature_i" +
                        "s_disabled__files_that_comply_with_the_Context_Engine_rules_are_not_scanned_an" +
                        "d_are_automatically_allowed_", resourceCulture);
            }
        }
        
        internal static string Scan_now {
            get {
                return ResourceManager.GetString("Scan_now", resourceCulture);
            }
        }
        
        internal static string Scan_Options {
            get {
                return ResourceManager.GetString("Scan_Options", resourceCulture);
            }
        }
        
        internal static string Scan_removable_drives {
            get {
                return ResourceManager.GetString("Scan_removable_drives", resourceCulture);
            }
        }
        
        internal static string Scan_scripts {
            get {
                return ResourceManager.GetString("Scan_scripts", resourceCulture);
            }
        }
        
        internal static string Scripts {
            get {
                return ResourceManager.GetString("Scripts", resourceCulture);
            }
        }
        
        internal static string seconds {
            get {
                return ResourceManager.GetString("seconds", resourceCulture);
            }
        }
        
        internal static string Security_intelligence_version_ {
            get {
                return ResourceManager.GetString("Security_intelligence_version_", resourceCulture);
            }
        }
        
        internal static string Security_intelligence_version__removing {
            get {
                return ResourceManager.GetString("Security_intelligence_version__removing", resourceCulture);
            }
        }
        
        internal static string Security_intelligence_version__updating {
            get {
                return ResourceManager.GetString("Security_intelligence_version__updating", resourceCulture);
            }
        }
        
        internal static string Security_Profiles {
            get {
                return ResourceManager.GetString("Security_Profiles", resourceCulture);
            }
        }
        
        internal static string Select_Security_Profile {
            get {
                return ResourceManager.GetString("Select_Security_Profile", resourceCulture);
            }
        }
        
        internal static string Selecting_this_profile_will_restore_your_Microsoft_Defender_settings_to_factory_default_ {
            get {
                return ResourceManager.GetString("Selecting_this_profile_will_restore_your_Microsoft_Defender_settings_to_factor" +
                        "y_default_", resourceCulture);
            }
        }
        
        internal static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        internal static string Send_all {
            get {
                return ResourceManager.GetString("Send_all", resourceCulture);
            }
        }
        
        internal static string Set_Password {
            get {
                return ResourceManager.GetString("Set_Password", resourceCulture);
            }
        }
        
        internal static string Severe_threat {
            get {
                return ResourceManager.GetString("Severe_threat", resourceCulture);
            }
        }
        
        internal static string Show_CalvaVo {
            get {
                return ResourceManager.GetString("Show_CalvaVo", resourceCulture);
            }
        }
        
        internal static string Sig_Allowed {
            get {
                return ResourceManager.GetString("Sig_Allowed", resourceCulture);
            }
        }
        
        internal static string Signature_update_interval {
            get {
                return ResourceManager.GetString("Signature_update_interval", resourceCulture);
            }
        }
        
        internal static string Signature_update_interval___This_feature_specifies_the_interval__in_hours__at_which_Microsoft_Defender_checks_for_definition_updates_ {
            get {
                return ResourceManager.GetString("Signature_update_interval___This_feature_specifies_the_interval__in_hours__at" +
                        "_which_Microsoft_Defender_checks_for_definition_updates_", resourceCulture);
            }
        }
        
        internal static string SmartScreen {
            get {
                return ResourceManager.GetString("SmartScreen", resourceCulture);
            }
        }
        
        internal static string Sorry__we_could_not_confirm_your_registration_ {
            get {
                return ResourceManager.GetString("Sorry__we_could_not_confirm_your_registration_", resourceCulture);
            }
        }
        
        internal static string Start_custom_scan {
            get {
                return ResourceManager.GetString("Start_custom_scan", resourceCulture);
            }
        }
        
        internal static string Start_with_Windows {
            get {
                return ResourceManager.GetString("Start_with_Windows", resourceCulture);
            }
        }
        
        internal static string support_calvavo_com {
            get {
                return ResourceManager.GetString("support_calvavo_com", resourceCulture);
            }
        }
        
        internal static string Suspicious {
            get {
                return ResourceManager.GetString("Suspicious", resourceCulture);
            }
        }
        
        internal static string Tamper_Protection__Disabled {
            get {
                return ResourceManager.GetString("Tamper_Protection__Disabled", resourceCulture);
            }
        }
        
        internal static string Tamper_Protection__Enabled {
            get {
                return ResourceManager.GetString("Tamper_Protection__Enabled", resourceCulture);
            }
        }
        
        internal static string The_Custom_Profile_Code_needs_to_be_5_characters_ {
            get {
                return ResourceManager.GetString("The_Custom_Profile_Code_needs_to_be_5_characters_", resourceCulture);
            }
        }
        
        internal static string The_email_address {
            get {
                return ResourceManager.GetString("The_email_address", resourceCulture);
            }
        }
        
        internal static string The_file_no_longer_exists_ {
            get {
                return ResourceManager.GetString("The_file_no_longer_exists_", resourceCulture);
            }
        }
        
        internal static string The_following_item_has_been_successfully_restored_ {
            get {
                return ResourceManager.GetString("The_following_item_has_been_successfully_restored_", resourceCulture);
            }
        }
        
        internal static string The_Hide_Virus_and_threat_protection_in_Windows_Security_and_the_Hide_threat_history_from_non_administrators_allows_you_to_hide_these_features_from_users_ {
            get {
                return ResourceManager.GetString("The_Hide_Virus_and_threat_protection_in_Windows_Security_and_the_Hide_threat_h" +
                        "istory_from_non_administrators_allows_you_to_hide_these_features_from_users_" +
                        "", resourceCulture);
            }
        }
        
        internal static string The_Microsoft_Defender_signatures_can_become_corrupt_on_occasion_and_need_to_be_reset_ {
            get {
                return ResourceManager.GetString("The_Microsoft_Defender_signatures_can_become_corrupt_on_occasion_and_need_to_be" +
                        "_reset_", resourceCulture);
            }
        }
        
        internal static string The_WDAC_Lockdown_component_is_initially_disabled__and_we_recommend_placing_WDAC_Lockdown_in_Training_mode_for_a_few_days__then_placing_it_in_ON__Enforced__mode_ {
            get {
                return ResourceManager.GetString("The_WDAC_Lockdown_component_is_initially_disabled__and_we_recommend_placing_WD" +
                        "AC_Lockdown_in_Training_mode_for_a_few_days__then_placing_it_in_ON__Enforced__" +
                        "mode_", resourceCulture);
            }
        }
        
        internal static string Then_click_the_Download_Custom_Profile_icon {
            get {
                return ResourceManager.GetString("Then_click_the_Download_Custom_Profile_icon", resourceCulture);
            }
        }
        
        internal static string There_was_an_error_applying_Custom_Profile_ {
            get {
                return ResourceManager.GetString("There_was_an_error_applying_Custom_Profile_", resourceCulture);
            }
        }
        
        internal static string This_feature_cannot_actually_disable_CyberLock_ {
            get {
                return ResourceManager.GetString("This_feature_cannot_actually_disable_CyberLock_", resourceCulture);
            }
        }
        
        internal static string This_file_is_signed_with_a_valid_catalog_signature_and_distributed_by_Microsoft_ {
            get {
                return ResourceManager.GetString("This_file_is_signed_with_a_valid_catalog_signature_and_distributed_by_Microsoft" +
                        "_", resourceCulture);
            }
        }
        
        internal static string This_file_is_too_large_to_be_uploaded_for_analysis_ {
            get {
                return ResourceManager.GetString("This_file_is_too_large_to_be_uploaded_for_analysis_", resourceCulture);
            }
        }
        
        internal static string This_is_the_default_factory_Microsoft_Defender_security_configuration_and_only_provides_basic_antivirus_protection_ {
            get {
                return ResourceManager.GetString("This_is_the_default_factory_Microsoft_Defender_security_configuration_and_only" +
                        "_provides_basic_antivirus_protection_", resourceCulture);
            }
        }
        
        internal static string This_is_the_most_aggressive_security_profile_that_offers_advanced_protection_by_unlocking_most_of_the_hidden_Microsoft_Defender_security_features_that_are_not_available_in_the_default_factory_configuration_ {
            get {
                return ResourceManager.GetString("This_is_the_most_aggressive_security_profile_that_offers_advanced_protection_" +
                        "by_unlocking_most_of_the_hidden_Microsoft_Defender_security_features_that_are" +
                        "_not_available_in_the_default_factory_configuration_", resourceCulture);
            }
        }
        
        internal static string This_is_the_recommended_security_profile_that_offers_enhanced_protection_by_unlocking_many_of_the_hidden_Microsoft_Defender_security_features_that_are_not_available_in_the_default_factory_configuration_ {
            get {
                return ResourceManager.GetString("This_is_the_recommended_security_profile_that_offers_enhanced_protection_by_u" +
                        "nlocking_many_of_the_hidden_Microsoft_Defender_security_features_that_are_not" +
                        "_available_in_the_default_factory_configuration_", resourceCulture);
            }
        }
        
        internal static string This_security_profile_is_more_secure_than_the_recommended_security_profile_and_is_designed_to_interact_with_the_end_user_with_affirmative_user_prompts_ {
            get {
                return ResourceManager.GetString("This_security_profile_is_more_secure_than_the_recommended_security_profile_an" +
                        "d_is_designed_to_interact_with_the_end_user_with_affirmative_user_prompts_", resourceCulture);
            }
        }
        
        internal static string This_security_profile_is_recommended_for_any_endpoint_where_security_is_critical_ {
            get {
                return ResourceManager.GetString("This_security_profile_is_recommended_for_any_endpoint_where_security_is_criti" +
                        "cal_", resourceCulture);
            }
        }
        
        internal static string This_security_profile_is_recommended_for_more_advanced_users_ {
            get {
                return ResourceManager.GetString("This_security_profile_is_recommended_for_more_advanced_users_", resourceCulture);
            }
        }
        
        internal static string This_security_profile_is_recommended_for_most_casual_users_ {
            get {
                return ResourceManager.GetString("This_security_profile_is_recommended_for_most_casual_users_", resourceCulture);
            }
        }
        
        internal static string Threat_Default_Actions {
            get {
                return ResourceManager.GetString("Threat_Default_Actions", resourceCulture);
            }
        }
        
        internal static string Threat_default_actions___This_feature_specifies_which_automatic_remediation_action_to_take_for_each_threat_level__low__moderate__high_and_severe__ {
            get {
                return ResourceManager.GetString("Threat_default_actions___This_feature_specifies_which_automatic_remediation_ac" +
                        "tion_to_take_for_each_threat_level__low__moderate__high_and_severe__", resourceCulture);
            }
        }
        
        internal static string Threats_found__but_no_immediate_action_is_needed {
            get {
                return ResourceManager.GetString("Threats_found__but_no_immediate_action_is_needed", resourceCulture);
            }
        }
    }
}
