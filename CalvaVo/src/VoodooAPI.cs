/*
 * Wraps one shared account-service client in static helpers for login, device registration,
 * account lookup, licence and expiry checks, and update checks. Instance builds the client on
 * first use, so every helper should reach it through that property. Account data is fetched once
 * and then kept in a static cache until a caller asks for a refresh. Each helper catches its own
 * exceptions, writes them to the event log, and reports failure through null or the exception
 * message instead of throwing.
 */
using System;
using CyberLock.API;
using CyberLock.API.Entities;
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace CalvaVo
{
    internal class VoodooAPI
    {
        #region Global prop & vars
        /// <summary>
        /// Created lazily by Instance and not reset anywhere in this class, so the URL and user
        /// agent chosen on first access stay for the process lifetime.
        /// </summary>
        static CyberLockApi _api;
        /// <summary>
        /// Cached account data shared by both GetAccountData overloads, IsProUser and
        /// GetExpirationDate; a failed refresh leaves the previous value in place.
        /// </summary>
        static AccountData data;

        internal static CyberLockApi Instance
        {
            get
            {
                if (_api == null)
                {
                    _api = new CyberLockApi(CurrentData.CyberLockURL);
                    _api.UserAgent = string.Format("VoodooShieldDesktop/" + CurrentData.CurrentVersionNumber + " ({0})", Utilities.GetOSVersion());
                }

                // This check runs on every access, not just at creation, so an empty machine key
                // is filled from CurrentData.MachineId again before the client is returned.
                if (string.IsNullOrEmpty(_api.MachineKey))
                {
                    _api.MachineKey = CurrentData.MachineId.ToString();
                }

                return _api;
            }
        }
        #endregion

        #region Internal Methods

        internal static void RegisterDevice()
        {
            // Registration is skipped without notice when no user is logged in.
            if (!Instance.IsUserLoggedIn) { return; }

            try
            {
                Instance.RegisterDevice(Utilities.GetProductVersion());
            }
            catch (Exception ex)
            {
                CSM.Get().WriteEventLogEntry("RegisterDevice()", "VoodooShield - VoodooAPI.RegisterDevice()" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 1, 100);
            }
        }

        /// <summary>
        /// Returns an empty string on success and the exception message on failure, so callers
        /// treat string.IsNullOrEmpty as success; LoginPro follows the same convention.
        /// </summary>
        internal static string LoginFree(string email)
        {
            try
            {
                Instance.LoginAsFree(email);
            }
            catch (Exception ex)
            {
                CSM.Get().WriteEventLogEntry("LoginFree()", "VoodooShield - VoodooAPI.LoginFree()" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 1, 100);
                return ex.Message;
            }

            return string.Empty;
        }

        internal static AccountData GetAccountData()
        {
            return GetAccountData(false);
        }
        internal static AccountData GetAccountData(bool refreshData)
        {
            // A logged-out client yields null even when data was cached from an earlier session.
            if (!Instance.IsUserLoggedIn) { return null; }

            // The service is contacted only on the first call or when refreshData is true;
            // otherwise the cached object is returned as is.
            if (data == null || refreshData)
            {
                try
                {
                    data = Instance.GetAccountData();
                }
                catch (Exception ex)
                {
                    CSM.Get().WriteEventLogEntry("GetAccountData()", "VoodooShield - VoodooAPI.GetAccountData()" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 1, 100);
                }
            }

            return data;
        }

        internal static string LoginPro(string email, string password, string CyberLockURL)
        {
            try
            {
                Instance.Login(email, password, CyberLockURL);
            }
            catch (Exception ex)
            {
                CSM.Get().WriteEventLogEntry("Login()", "VoodooShield - VoodooAPI.Login()" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 1, 100);
                return ex.Message;
            }

            return string.Empty;

        }

        internal static bool IsProUser()
        {
            // The second GetAccountData call is served from the cache filled by the first, so at
            // most one fetch happens; any TypeValue above zero counts as a paid account.
            if (Instance.IsUserLoggedIn && GetAccountData() != null)
                return ((int)GetAccountData().TypeValue) > 0;

            return false;
        }

        internal static DateTime GetExpirationDate()
        {
            // Without account data, the expiry stored in CurrentData is returned unchanged;
            // otherwise it is overwritten from the service value first.
            if (!Instance.IsUserLoggedIn || GetAccountData() == null)
                return CurrentData.RegExpires;

            CurrentData.RegExpires = Convert.ToDateTime(GetAccountData().DateExpires);

            return CurrentData.RegExpires;
        }

        internal static UpdateInfo GetUpdateInfo()
        {
            try
            {
                // Null is returned both when logged out and when the update check throws.
                if (Instance.IsUserLoggedIn)
                {
                    return Instance.CheckForUpdates();
                }
            }
            catch (Exception ex)
            {
                CSM.Get().WriteEventLogEntry("GetAccountData()", "VoodooShield - VoodooAPI.GetUpdateInfo()" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, 1, 100);
            }
            return null;
        }

        #endregion

    }
}
