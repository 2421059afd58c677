namespace CalvaVo.Localizations {
    internal partial class CalvaVoMain {

        internal static string CalvaVo_Pro_s_Kernel_Lockdown_feature_currently_blocks_139_potentially_dangerous_file_types__including_scripts_and_other_fileless_malware_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 0), resourceCulture);
            }
        }

        internal static string CalvaVo_Pro_s_WDAC_Lockdown_feature_enhances_and_automates_Microsoft_s_Windows_Defender_Application_Control__WDAC__and_enables_you_to_quickly_and_effortlessly_build_WDAC_policies_customized_to_your_system___End_users_are_prompted_when_WDAC_blocks_an_event_and_are_able_to_allow_blocked_events_on_the_fly__all_in_real_time_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 4), resourceCulture);
            }
        }

        internal static string CalvaVo_Pro_Settings {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 7), resourceCulture);
            }
        }

        internal static string CalvaVo_Pro_Subscription {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 6), resourceCulture);
            }
        }

        internal static string CalvaVo_Pro_Trial_Registration {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 7), resourceCulture);
            }
        }

        internal static string CalvaVo_provides_direct_links_to_equivalent_features_in_Windows_Security_Settings_for_most_features_that_are_unavailable_while_Tamper_Protection_is_enabled___For_example__while_Tamper_Protection_is_enabled__the_CalvaVo_Real_time_Protection_toggle_button_is_disabled___However__the_user_is_able_to_click_the_CalvaVo_Real_time_Protection_label_to_directly_access_Real_time_Protection_setting_in_Windows_Security_Settings_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 6), resourceCulture);
            }
        }

        internal static string CalvaVo_real_time_protection {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 4), resourceCulture);
            }
        }

        internal static string CalvaVo_repaired_a_missing_component___Please_restart_your_computer_to_finish_repairing_CalvaVo_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 4), resourceCulture);
            }
        }

        internal static string CalvaVo_Reset_Command_Lines {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 6), resourceCulture);
            }
        }

        internal static string CalvaVo_Reset_User_Policies {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 1), resourceCulture);
            }
        }

        internal static string CalvaVo_Reset_Whitelist {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 3), resourceCulture);
            }
        }

        internal static string CalvaVo_Restore_Item {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 7), resourceCulture);
            }
        }

        internal static string CalvaVo_Scan {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 8), resourceCulture);
            }
        }

        internal static string CalvaVo_Settings {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 0), resourceCulture);
            }
        }

        internal static string CalvaVo_Tamper_Protection {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 1), resourceCulture);
            }
        }

        internal static string CalvaVo_Update {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 8), resourceCulture);
            }
        }

        internal static string CalvaVo_User_Prompt {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 3), resourceCulture);
            }
        }

        internal static string CalvaVo_was_created_to_provide_a_user_friendly_and_efficient_User_Interface_for_Microsoft_Defender_and_to_also_unlock_the_hidden_Microsoft_Defender_security_features_that_are_otherwise_unavailable_to_the_end_user_in_Windows_Security_Settings_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 5), resourceCulture);
            }
        }

        internal static string CalvaVo_was_unable_to_download_and_update_to_the_latest_version_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 3), resourceCulture);
            }
        }

        internal static string CalvaVo_will_restart_your_computer_into_Safe_Mode_in_order_to_Clear_and_Repair_the_Protection_History___After_restarting_into_Safe_Mode__your_computer_will_automatically_restart_into_Normal_Mode_and_the_Microsoft_Defender_Protection_History_should_be_repaired___Some_files_that_were_detected_as_malware_might_be_moved_to_the_Recycle_Bin_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 2), resourceCulture);
            }
        }

        internal static string CalvaVo_Windows_Sandbox {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 2), resourceCulture);
            }
        }

        internal static string Digital_signature_verified_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 1), resourceCulture);
            }
        }

        internal static string Digital_signature_verified__Not_signed_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 5), resourceCulture);
            }
        }

        internal static string Disable_All {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 3), resourceCulture);
            }
        }

        internal static string Disable_Cloud_delivered_Protection {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 5), resourceCulture);
            }
        }

        internal static string Disable_Kernel_Lockdown {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 6), resourceCulture);
            }
        }

        internal static string Disable_Real_time_Protection {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 5), resourceCulture);
            }
        }

        internal static string Disabled {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 5), resourceCulture);
            }
        }

        internal static string Do_you_want_to_allow_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 7), resourceCulture);
            }
        }

        internal static string does_not_exist_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 0), resourceCulture);
            }
        }

        internal static string Donate_to_CalvaVo {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 0), resourceCulture);
            }
        }

        internal static string Download_Custom_Profile {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 8), resourceCulture);
            }
        }

        internal static string Dynamic_Security_Postures___This_feature_utilizes_QuadaTec_s_patented_automatic_toggling_computer_lock_feature_to_automatically_lock_the_computer_when_the_end_user_is_browsing_the_web__checking_email__or_is_engaged_in_other_potentially_malicious_activities___In_other_words__this_feature_dynamically_adjusts_CalvaVo_s_security_posture_on_the_fly__based_on_the_end_user_s_current_activity_and_behavior_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 0), resourceCulture);
            }
        }

        internal static string Dynamic_Security_Postures__automatically_lock_the_computer_when_it_is_at_risk_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 1), resourceCulture);
            }
        }

        internal static string Email_Address {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 4), resourceCulture);
            }
        }

        internal static string Email_Address_OR_Product_Key {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 7), resourceCulture);
            }
        }

        internal static string Email_client_links__Ask {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 4), resourceCulture);
            }
        }

        internal static string Email_client_links__Off {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 2), resourceCulture);
            }
        }

        internal static string Email_client_links__On {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 7), resourceCulture);
            }
        }

        internal static string Email_client_links__This_is_a_new_patent_pending_feature_that_automatically_presents_a_micro_prompt_in_email_clients_when_a_link_is_clicked__and_allows_you_to_open_the_selected_link_in_either_your_default_web_browser_or_within_Windows_Sandbox___Windows_Sandbox_must_be_activated_on_the_system_in_order_for_this_feature_to_function_ {
            get {
                return ResourceManager.GetString(StringDecoder.Decode("", 4), resourceCulture);
            }
        }
    }
}
