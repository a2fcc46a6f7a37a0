namespace CyvaTec.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("CyvaTec.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string License_Manager
        {
            get { return ResourceManager.GetString("License_Manager", resourceCulture); }
        }

        public static string LicenseManager_ShowDeactivatedLicenseMessage_The_license_key_has_been_deactivated
        {
            get { return ResourceManager.GetString("LicenseManager_ShowDeactivatedLicenseMessage_The_license_key_has_been_deactivated", resourceCulture); }
        }

        public static string LicenseManager_ShowDeactivatedLicenseMessage_Title_License
        {
            get { return ResourceManager.GetString("LicenseManager_ShowDeactivatedLicenseMessage_Title_License", resourceCulture); }
        }

        public static string LicenseManager_ShowMissingModulesMessage_No_free_activation_item_exists_for_the_following_modules___0_
        {
            get { return ResourceManager.GetString("LicenseManager_ShowMissingModulesMessage_No_free_activation_item_exists_for_the_following_modules___0_", resourceCulture); }
        }

        public static string LicenseManager_ShowMissingModulesMessage_No_free_activation_items
        {
            get { return ResourceManager.GetString("LicenseManager_ShowMissingModulesMessage_No_free_activation_items", resourceCulture); }
        }

        public static string LicenseManagerViewModel_Cannot_activate_module
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_Cannot_activate_module", resourceCulture); }
        }

        public static string LicenseManagerViewModel_CheckIfEMailIsValid_Please_fill_out_a_valid_email_
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_CheckIfEMailIsValid_Please_fill_out_a_valid_email_", resourceCulture); }
        }

        public static string LicenseManagerViewModel_CheckIfEMailIsValid_Please_fill_out_your_email_
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_CheckIfEMailIsValid_Please_fill_out_your_email_", resourceCulture); }
        }

        public static string LicenseManagerViewModel_CheckIfLicenseNumberIsValid_Please_fill_out_your_licensenumber_
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_CheckIfLicenseNumberIsValid_Please_fill_out_your_licensenumber_", resourceCulture); }
        }

        public static string LicenseManagerViewModel_CheckIfUserNameIsValid_Please_fill_out_your_name_
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_CheckIfUserNameIsValid_Please_fill_out_your_name_", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_An_unexpected_client_problem_occured__please_contact_admin
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_An_unexpected_client_problem_occured__please_contact_admin", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_An_unexpected_server_problem_occured__Please_contact_admin
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_An_unexpected_server_problem_occured__Please_contact_admin", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Connection_Problem
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Connection_Problem", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Could_not_write_license_file
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Could_not_write_license_file", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Die_Aktivierung_konnte_leider_nicht_durchgeführt_werden
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Die_Aktivierung_konnte_leider_nicht_durchgeführt_werden", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Die_Deaktivierung_konnte_leider_nicht_durchgeführt_werden
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Die_Deaktivierung_konnte_leider_nicht_durchgeführt_werden", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Error_while_activation_process
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Error_while_activation_process", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Error_while_deactivation_process
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Error_while_deactivation_process", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Invalid_serial
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Invalid_serial", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_License_activated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_License_activated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_License_deactivated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_License_deactivated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_License_has_expired
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_License_has_expired", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_License_was_successfully_activated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_License_was_successfully_activated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_License_was_successfully_deactivated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_License_was_successfully_deactivated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Module__0__was_successfully_activated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Module__0__was_successfully_activated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Module__0__was_successfully_deactivated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Module__0__was_successfully_deactivated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Module_activated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Module_activated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Module_deactivated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Module_deactivated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Modules__0__were_successfully_activated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Modules__0__were_successfully_activated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Modules__0__were_successfully_deactivated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Modules__0__were_successfully_deactivated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Modules_activated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Modules_activated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Modules_deactivated
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Modules_deactivated", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_No_free_activation_items_found
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_No_free_activation_items_found", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Programm_cannot_run_in_a_virtual_machine
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Programm_cannot_run_in_a_virtual_machine", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_Serial_key_cannot_be_empty
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_Serial_key_cannot_be_empty", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_The_serial_key_belongs_to_a_different_product
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_The_serial_key_belongs_to_a_different_product", resourceCulture); }
        }

        public static string LicenseManagerViewModel_GetErrorMessage_This_license_was_activated_on_another_computer
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_GetErrorMessage_This_license_was_activated_on_another_computer", resourceCulture); }
        }

        public static string LicenseManagerViewModel_LicenseManagerViewModel_Dash
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_LicenseManagerViewModel_Dash", resourceCulture); }
        }

        public static string LicenseManagerViewModel_LicenseManagerViewModel_Please_wait____
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_LicenseManagerViewModel_Please_wait____", resourceCulture); }
        }

        public static string LicenseManagerViewModel_Modules_can_only_be_activated_if_the_license_is_active
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_Modules_can_only_be_activated_if_the_license_is_active", resourceCulture); }
        }

        public static string LicenseManagerViewModel_RegexToCheckMail
        {
            get { return ResourceManager.GetString("LicenseManagerViewModel_RegexToCheckMail", resourceCulture); }
        }

        public static string LicenseManagerWindow_Activate
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Activate", resourceCulture); }
        }

        public static string LicenseManagerWindow_Activate_ToolTip
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Activate_ToolTip", resourceCulture); }
        }

        public static string LicenseManagerWindow_Close
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Close", resourceCulture); }
        }

        public static string LicenseManagerWindow_Company
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Company", resourceCulture); }
        }

        public static string LicenseManagerWindow_Deactivate
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Deactivate", resourceCulture); }
        }

        public static string LicenseManagerWindow_Deactivate_ToolTip
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Deactivate_ToolTip", resourceCulture); }
        }

        public static string LicenseManagerWindow_E_Mail
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_E_Mail", resourceCulture); }
        }

        public static string LicenseManagerWindow_License
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_License", resourceCulture); }
        }

        public static string LicenseManagerWindow_Licensestate
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Licensestate", resourceCulture); }
        }

        public static string LicenseManagerWindow_ModuleLabel
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_ModuleLabel", resourceCulture); }
        }

        public static string LicenseManagerWindow_Name
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Name", resourceCulture); }
        }

        public static string LicenseManagerWindow_Proxy_settings
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Proxy_settings", resourceCulture); }
        }

        public static string LicenseManagerWindow_Refresh
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Refresh", resourceCulture); }
        }

        public static string LicenseManagerWindow_Refresh_ToolTip
        {
            get { return ResourceManager.GetString("LicenseManagerWindow_Refresh_ToolTip", resourceCulture); }
        }

        public static string ModuleListBoxItem_IsActivatedToolTip_Activate_module___0__
        {
            get { return ResourceManager.GetString("ModuleListBoxItem_IsActivatedToolTip_Activate_module___0__", resourceCulture); }
        }

        public static string ModuleListBoxItem_IsActivatedToolTip_Deactivate_module___0__
        {
            get { return ResourceManager.GetString("ModuleListBoxItem_IsActivatedToolTip_Deactivate_module___0__", resourceCulture); }
        }

        public static string Proxy_Settings
        {
            get { return ResourceManager.GetString("Proxy_Settings", resourceCulture); }
        }

        public static string ProxyView_Close
        {
            get { return ResourceManager.GetString("ProxyView_Close", resourceCulture); }
        }

        public static string ProxyView_Host
        {
            get { return ResourceManager.GetString("ProxyView_Host", resourceCulture); }
        }

        public static string ProxyView_Password
        {
            get { return ResourceManager.GetString("ProxyView_Password", resourceCulture); }
        }

        public static string ProxyView_Port
        {
            get { return ResourceManager.GetString("ProxyView_Port", resourceCulture); }
        }

        public static string ProxyView_Reset_Proxy
        {
            get { return ResourceManager.GetString("ProxyView_Reset_Proxy", resourceCulture); }
        }

        public static string ProxyView_Save_Proxy
        {
            get { return ResourceManager.GetString("ProxyView_Save_Proxy", resourceCulture); }
        }

        public static string ProxyView_Username
        {
            get { return ResourceManager.GetString("ProxyView_Username", resourceCulture); }
        }

        public static string ProxyViewModel_ResetProxy_Reset_successful
        {
            get { return ResourceManager.GetString("ProxyViewModel_ResetProxy_Reset_successful", resourceCulture); }
        }

        public static string ProxyViewModel_ResetProxy_The_proxy_settings_have_been_reset_
        {
            get { return ResourceManager.GetString("ProxyViewModel_ResetProxy_The_proxy_settings_have_been_reset_", resourceCulture); }
        }

        public static string ProxyViewModel_SaveProxy_Cannot_save
        {
            get { return ResourceManager.GetString("ProxyViewModel_SaveProxy_Cannot_save", resourceCulture); }
        }

        public static string ProxyViewModel_SaveProxy_Reset_failed
        {
            get { return ResourceManager.GetString("ProxyViewModel_SaveProxy_Reset_failed", resourceCulture); }
        }

        public static string ProxyViewModel_SaveProxy_Save_successful
        {
            get { return ResourceManager.GetString("ProxyViewModel_SaveProxy_Save_successful", resourceCulture); }
        }

        public static string ProxyViewModel_SaveProxy_The_host_and_port_fields_must_have_valid_values_
        {
            get { return ResourceManager.GetString("ProxyViewModel_SaveProxy_The_host_and_port_fields_must_have_valid_values_", resourceCulture); }
        }

        public static string ProxyViewModel_SaveProxy_The_proxy_settings_could_not_be_reset_
        {
            get { return ResourceManager.GetString("ProxyViewModel_SaveProxy_The_proxy_settings_could_not_be_reset_", resourceCulture); }
        }

        public static string ProxyViewModel_SaveProxy_The_proxy_settings_could_not_be_saved_
        {
            get { return ResourceManager.GetString("ProxyViewModel_SaveProxy_The_proxy_settings_could_not_be_saved_", resourceCulture); }
        }

        public static string ProxyViewModel_SaveProxy_The_proxy_settings_have_been_saved_
        {
            get { return ResourceManager.GetString("ProxyViewModel_SaveProxy_The_proxy_settings_have_been_saved_", resourceCulture); }
        }
    }
}
