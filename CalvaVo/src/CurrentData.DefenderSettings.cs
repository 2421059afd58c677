/*
 * Reads and writes machine-wide registry values through the object returned by CSM.Get(), turning
 * each raw result into an int, a bool or a timestamp for the caller. The integer readers fall back
 * to a default when the value is missing or is not a boxed int, and they also map a stored -1 to
 * that same default. The bool readers compare against 1 or 0, so a missing value decides the
 * answer on its own. Timestamps are stored as invariant-culture text: SetWDACTrainingModeTime
 * writes them and GetWDACTrainingModeTime parses them back. The methods share no state besides the
 * registry itself.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using LandeRen;
using LandeRen.API;
using System.IO.Compression;
using System.ServiceModel;
using System.Security.Cryptography;
using Mono.Cecil;
using System.Media;
using System.Globalization;

namespace CalvaVo
{
    internal static partial class CurrentData
    {
        #region Methods

        internal static void EnableWDACTrainingMode(bool enable)
        {
            if (enable)
                CSM.Get().WriteHKLMRegistryValue("", "", "", 1);
            else
                CSM.Get().WriteHKLMRegistryValue("", "", "", 1);
        }

        /// <summary>
        /// Start selects which of the two stored timestamps is read. Parsing with the invariant
        /// culture matches the formatting used when the value was written, so the round trip does
        /// not depend on the user's locale.
        /// </summary>
        internal static DateTime GetWDACTrainingModeTime(bool Start)
        {
            try
            {
                string lastModifiedStr = (Start ? CSM.Get().ReadHKLMRegistryValue("", "", 1) : CSM.Get().ReadHKLMRegistryValue("", "", 1))?.ToString();
                // An empty or absent value means no time was recorded, and the method returns
                // DateTime.MinValue instead of parsing.
                return string.IsNullOrEmpty(lastModifiedStr) ? DateTime.MinValue : DateTime.ParseExact(lastModifiedStr, "", CultureInfo.InvariantCulture);
            }
            catch
            {
                // A failed read, or text that does not fit the format, also gives MinValue, so
                // callers only need to test for MinValue and do not have to catch exceptions.
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// ClearValue writes an empty string, which GetWDACTrainingModeTime reads back as MinValue.
        /// Otherwise the current local time is stored as invariant-culture text.
        /// </summary>
        internal static void SetWDACTrainingModeTime(bool Start, bool ClearValue)
        {
            if (Start)
            {
                if (ClearValue)
                {
                    CSM.Get().WriteHKLMRegistryValue("", "", string.Empty, 1);
                }
                else
                {
                    CSM.Get().WriteHKLMRegistryValue("", "", DateTime.Now.ToString("", CultureInfo.InvariantCulture), 1);
                }
            }
            else
            {
                if (ClearValue)
                {
                    CSM.Get().WriteHKLMRegistryValue("", "", string.Empty, 1);
                }
                else
                {
                    CSM.Get().WriteHKLMRegistryValue("", "", DateTime.Now.ToString("", CultureInfo.InvariantCulture), 1);
                }
            }
        }

        internal static int ControlledFolderAccessValue()
        {
            // The "as int?" cast yields null when the value is missing or stored as another type,
            // such as a string, and ?? turns that into 0. A stored -1 also becomes 0, so a caller
            // cannot tell an unset value from an explicit 0.
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 0;
            return value == -1 ? 0 : value;
        }

        internal static int NetworkProtectionValue()
        {
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 0;
            return value == -1 ? 0 : value;
        }

        /// <summary>
        /// A missing value gives null, and null != 1 is true, so this reports enabled unless
        /// exactly 1 is stored. The other "!= 1" readers below behave the same way.
        /// </summary>
        internal static bool BehaviorMonitoringEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static int PUAProtectionValue()
        {
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 0;
            return value == -1 ? 0 : value;
        }

        internal static bool BlockAtFirstSightEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static int CloudProtectionLevelValue()
        {
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 0;
            return value == -1 ? 0 : value;
        }

        internal static int CloudCheckTimeoutValue()
        {
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 0;
            return value == -1 ? 0 : value;
        }

        /// <summary>
        /// If nothing is stored the result is 3, and -1 also maps to 3. A stored 0 returns 0.
        /// </summary>
        internal static int SmartScreenValue()
        {
            int index = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 3;

            if (index == -1)
                return 3;
            if (index == 0)
                return 0;
            // A stored 1 is refined by a second value read as text: one match returns 1 and the
            // other returns 2. If neither matches, control falls through and the method returns 1.
            // Any other stored number is returned as read.
            if (index == 1)
            {
                string levelStr = CSM.Get().ReadHKLMRegistryValue("", "", 4)?.ToString() ?? "";
                if (levelStr.Equals(""))
                    return 1;
                if (levelStr.Equals(""))
                    return 2;
            }
            return index;
        }

        /// <summary>
        /// Unlike the readers above, this one falls back to 1 for a missing value or -1.
        /// </summary>
        internal static int AutomaticSampleSubmissionValue()
        {
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 1;
            return value == -1 ? 1 : value;
        }

        /// <summary>
        /// Because of the "== 1" test, a missing value gives false, and only an explicit 1 counts
        /// as enabled.
        /// </summary>
        internal static bool UILockdownEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) == 1;

        internal static bool PrivacyModeEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool EnhancedNotificationsEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool SummaryNotificationEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool NoActionNotificationEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool FilesBlockedNotificationEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        /// <summary>
        /// Because of the "== 0" test, a missing value also gives false, and only an explicit 0
        /// counts as enabled.
        /// </summary>
        internal static bool ScanEmailEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) == 0;

        internal static bool ScanAllDownloadedFilesAndAttachmentsEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool ScanScriptsEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool ScanArchivesEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool ScanRemovableDrivesEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) == 0;

        internal static bool ScanNetworkFilesEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) != 1;

        internal static bool ScanMappedNetworkDrivesEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) == 0;

        internal static bool FileHashComputationEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) == 1;

        internal static bool LowCPUPriorityEnabled() =>
            (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) == 1;

        internal static int AverageCPUUtilizationWhileScanningValue()
        {
            // This reader falls back to 50 for a missing value or -1. A stored 30, for example,
            // comes back as 30.
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 50;
            return value == -1 ? 50 : value;
        }

        internal static int SignatureUpdateIntervalValue()
        {
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 0;
            return value == -1 ? 0 : value;
        }

        internal static int LowThreatDefaultActionValue()
        {
            int value = (CSM.Get().ReadHKLMRegistryValue("", "", 4) as int?) ?? 0;
            return value == -1 ? 0 : value;
        }

        #endregion
    }
}
