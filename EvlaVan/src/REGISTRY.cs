/*
 * Reads configuration and status values from the local machine registry, opening every key
 * read-only. The values live under the application key Software\app_swkey\app_subkey, its
 * per-adapter GUID subkeys, the sibling Software\app_swkey\dbwm_subkey key, service Parameters
 * keys, the Windows NT CurrentVersion key and a network device class key. Low-level readers open a
 * key, read one value, convert it, close the key and return a bool, logging exceptions through
 * DEBUG.DEBUG_OUT. Named wrappers bind value names to those readers, and plain getters turn the
 * bool-plus-ref result into a value with a default. Nothing is cached, so each call reads the
 * registry again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;

namespace EvlaVan
{
    /// <summary>
    /// Holds only static members and constants and keeps no state of its own; the one piece of
    /// shared state it touches is MAIN.IsNSSubService, read and set by GetAPSProductMode.
    /// </summary>
    class REGISTRY
    {
        // This is the SW registry key for the application
        // \\HKEY_LOCAL_MACHINE\Software\Intel\IntelConnect
        const string app_swkey = "Intel";

        // This subkey under the app is where we maintain link with WM utility
        // \\HKEY_LOCAL_MACHINE\Software\Intel\IDBM
        const string dbwm_subkey = "IDBM";

        /// <summary>
        /// Joined with app_swkey to form HKLM\Software\app_swkey\app_subkey, the application key
        /// that KAPS_ApplicationKeyExists checks and every KAPS reader opens; per-adapter values
        /// sit one level below it in subkeys named by adapter GUID.
        /// </summary>
        internal const string app_subkey = "IntelConnect";
        /// <summary>
        /// Service name that GetKNSScoreDifferentialPct passes to OpenServiceKeyParams, and the
        /// service segment in the ns_ccskey path.
        /// </summary>
        internal const string kns_svckey = "Intel Connectivity Network Service";
        /// <summary>
        /// Service name that GetAPSProductMode passes to OpenServiceKeyParams to look up
        /// ProductMode.
        /// </summary>
        internal const string aps_svckey = "IntelConnectService";

        // This is the registry key for the KNS components
        // \\HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\Intel Connectivity Network Service\Parameters
        internal const string ns_ccskey = "SYSTEM\\CurrentControlSet\\Services\\" + kns_svckey + "\\Parameters";

        /// <summary>
        /// Leaf subkey name that OpenServiceKeyParams tries first under Services\&lt;name&gt;
        /// before it falls back to the bare service key.
        /// </summary>
        internal const string svckey_Parameters = "Parameters";

        // cross-reference of above ccs keys
        internal const string ns_ccskey_aps = ns_ccskey + "\\APS";
        /// <summary>
        /// Built entirely by constant concatenation, so the path is fixed at compile time and
        /// follows any change to kns_svckey automatically.
        /// </summary>
        internal const string ns_ccskey_dbwm = ns_ccskey + "\\DBWM";

        internal static string GetOSVersionString()
        {
            RegistryKey WinNTKey = null;
            string OS_Version = "0.0.0.0";
            try
            {
                // Open the subkey (read-only) 
                WinNTKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"); ;
                if (WinNTKey != null)
                {
                    // Once the key is open the default is discarded, so if a later value is
                    // missing, its GetValue returns null, ToString throws, and the method returns
                    // only the pieces appended before the failure.
                    OS_Version = "";
                    OS_Version += WinNTKey.GetValue("CurrentMajorVersionNumber").ToString();
                    OS_Version += ".";
                    OS_Version += WinNTKey.GetValue("CurrentMinorVersionNumber").ToString();
                    OS_Version += ".";
                    OS_Version += WinNTKey.GetValue("CurrentBuildNumber").ToString();
                    OS_Version += ".";
                    OS_Version += WinNTKey.GetValue("UBR").ToString();
                }
            }
            catch (Exception e)
            {
                // Only builds a log message; the exception is absorbed and the method still
                // returns whatever OS_Version holds.
                String temp;
                if (WinNTKey != null)
                    temp = String.Format("GetOSVeresionString: EXCEPTION {0} - under key: {1}", e.Message, WinNTKey.ToString());
                else
                    temp = String.Format("GetOSVeresionString: EXCEPTION {0} - key is null", e.Message);
                DEBUG.DEBUG_OUT(10, "[API]" + temp + "\n");
            }
            // Placed after the catch so the key is closed on both the success path and the
            // exception path.
            if (WinNTKey != null) WinNTKey.Close();
            return OS_Version;
        }

        /// <summary>
        /// Returns an open read-only key that the caller owns and must close. It tries
        /// Services\&lt;svckey_name&gt;\Parameters first, then the bare service key, and returns
        /// null when neither exists, so callers must test for null before reading.
        /// </summary>
        internal static RegistryKey OpenServiceKeyParams(string svckey_name)
        {
            RegistryKey sk = null;
            try
            {
                // If any key on this path is missing, OpenSubKey returns null, which leads to the
                // fallback path below.
                sk = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\" + svckey_name + "\\" + svckey_Parameters);
                // OpenSubKey returns null rather than throwing when the key is missing, so this
                // test is what chooses between an early return and the fallback.
                if (sk != null)
                {
                    DEBUG.DEBUG_OUT(10, "[API] OpenServiceKeyParams(" + svckey_name + ") " +
                        "Found Parameters subkey\n");
                    return sk;
                }
            }
            catch (Exception e)
            {
                String msg = String.Format("OpenServiceKeyParams: EXCEPTION " + e.Message + " - failed to open service " +
                    "key " + svckey_name + "/Parameters");
                DEBUG.DEBUG_OUT(10, "[API]" + msg + "\n");
            }

            // close the registry key that was found above, but we've explicitly returned null
            if (sk != null) sk.Close();

            // If we reach this point, then either an exception was caught or an null sub key
            // was gotten/opened.  Perform a sanity check to see if the given service key itself
            // exists, and return it, so calling function does not end up writing to a null key.
            try
            {
                // This is the fallback to the bare service key, so callers still get a key when
                // only Parameters is missing. A missing service key leaves sk null.
                sk = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\" + svckey_name);
                // The bare service key is returned so that a caller reading a value still gets a
                // key whose values it can query; a value that lives only under Parameters will
                // then read as null.
                if (sk != null)
                {
                    DEBUG.DEBUG_OUT(10, "[API] OpenServiceKeyParams(" + svckey_name + ") " +
                        "subkey Parameters not found, returning base key\n");
                    return sk;
                }
            }
            catch (Exception e)
            {
                String msg = String.Format("OpenServiceKeyParams: EXCEPTION " + e.Message + " - " +
                    "failed to open service key " + svckey_name);
                DEBUG.DEBUG_OUT(10, "[API]" + msg + "\n");
            }

            // Null here means the service key itself is absent or could not be opened.
            return sk;
        }

        /// <summary>
        /// Reads the ProductMode DWORD for the aps_svckey service into result. When
        /// MAIN.IsNSSubService is set, or the service key is absent, it reports 0 and true. It
        /// returns false with result unchanged when the key exists but the value is missing or
        /// unreadable.
        /// </summary>
        internal static bool GetAPSProductMode(ref UInt64 result)
        {
            // Short-circuits without touching the registry once the flag is set, whether it was
            // set here on an earlier call or elsewhere.
            if (MAIN.IsNSSubService)
            {
                result = 0;
                return true;
            }

            RegistryKey sk = null;
            try
            {
                sk = OpenServiceKeyParams(aps_svckey);
                if (sk != null)
                {
                    Object obj = sk.GetValue("ProductMode");
                    if (obj != null)
                    {
                        // Convert.ToInt32 accepts the boxed int a DWORD value yields and also
                        // numeric strings, so "3" reads as 3; a non-numeric string throws
                        // FormatException, which the catch logs before the method returns false.
                        result = (UInt64)Convert.ToInt32(obj);
                        // The key is closed before the early return because the cleanup at the end
                        // of the method is skipped on this path.
                        sk.Close();
                        return true;
                    }
                }
                else
                {
                    // A missing service key latches the shared flag, so later calls from any
                    // caller return 0 without another registry lookup.
                    MAIN.IsNSSubService = true;
                    result = 0;
                    return true;
                }
            }
            catch (Exception e)
            {
                String temp;
                if (sk != null)
                    temp = String.Format("GetAPSProductMode: EXCEPTION {0} - failed to get 'ProductMode' under key: {1}", e.Message,
                        sk.ToString());
                else
                    temp = String.Format("GetAPSProductMode: EXCEPTION {0} - failed to get 'ProductMode'", e.Message);
                DEBUG.DEBUG_OUT(10, "[API]" + temp + "\n");
            }

            // Also reached when the key opened but ProductMode is absent; result is left
            // untouched, so GetProductMode keeps its default of 0.
            if (sk != null) sk.Close();
            return false;
        }

        /// <summary>
        /// Reads ScoreDiffPct from the kns_svckey service, from its Parameters subkey if present,
        /// otherwise from the bare service key. Returns false with result unchanged when the key or
        /// value is missing. This is a separate value and location from the SCOREDIFFPCT value that
        /// GetRegistryScoreDiffPercentage reads from the application key.
        /// </summary>
        internal static bool GetKNSScoreDifferentialPct(ref UInt64 result)
        {
            RegistryKey sk = null;
            try
            {
                sk = OpenServiceKeyParams(kns_svckey);
                if (sk != null)
                {
                    Object obj = sk.GetValue("ScoreDiffPct");
                    if (obj != null)
                    {
                        result = (UInt64)Convert.ToInt32(obj);
                        sk.Close();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                String temp;
                if (sk != null)
                    temp = String.Format("GetKNSScoreDifferentialPct: EXCEPTION {0} - failed to get 'ScoreDiffPct' under key: {1}", e.Message, sk.ToString());
                else
                    temp = String.Format("GetKNSScoreDifferentialPct: EXCEPTION {0} - failed to get 'ScoreDiffPct'", e.Message);
                DEBUG.DEBUG_OUT(10, "[API]" + temp + "\n");
            }

            if (sk != null) sk.Close();
            return false;
        }

        /// <summary>
        /// Opens the application key and closes it at once, so it is only an existence test; most
        /// Is* and per-feature getters call it first and fall back to their default when it returns
        /// false.
        /// </summary>
        internal static bool KAPS_ApplicationKeyExists()
        {
            RegistryKey sk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey("Software\\" + app_swkey + "\\" + app_subkey);
                if (sk != null)
                {
                    sk.Close();
                    return true;
                }
                else
                {
                    // key does not exist, not an error case
                    return false;
                }
            }
            catch (Exception e)
            {
                string temp = String.Format("KAPS_ApplicationKeyExists: EXCEPTION {0}", e.Message);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }
            if (sk != null) sk.Close();
            return false;

        }


        /// <summary>
        /// Reads a numeric value from the dbwm_subkey key under app_swkey. It logs every successful
        /// read with the value and key path, and returns false with result unchanged when the key
        /// or value is missing.
        /// </summary>
        internal static bool GetRegistryDBWMDWORD(string ValueName, ref UInt64 result)
        {
            RegistryKey sk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey("Software\\" + app_swkey + "\\" + dbwm_subkey);
                if (sk != null)
                {
                    Object obj = sk.GetValue(ValueName);
                    if (obj != null)
                    {
                        result = (UInt64)Convert.ToInt32(obj);
                        string temp = String.Format("GetRegistryDBWMDWORD: Get '{0}' ({1}), under key: {2}",
                            ValueName, result, sk.ToString());
                        DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
                        sk.Close();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string temp;
                if (sk != null)
                    temp = String.Format("GetRegistryDBWMDWORD: EXCEPTION {0} - failed to get '{1}' under key: {2}",
                        e.Message, ValueName, sk.ToString());
                else
                    temp = String.Format("GetRegistryDBWMDWORD: EXCEPTION {0} - failed to get '{1}'", e.Message, ValueName);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }

            if (sk != null) sk.Close();
            return false;

        }

        /// <summary>
        /// The main numeric reader for application-level settings, behind most of the getters
        /// below. It returns true only when the value exists and converts, for example a DWORD 5
        /// gives result 5; otherwise it returns false and leaves result as the caller initialised
        /// it, which is how callers supply defaults.
        /// </summary>
        internal static bool GetRegistryKAPSDWORD(string ValueName, ref UInt64 result)
        {
            RegistryKey sk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey("Software\\" + app_swkey + "\\" + app_subkey);
                if (sk != null)
                {
                    Object obj = sk.GetValue(ValueName);
                    if (obj != null)
                    {
                        result = (UInt64)Convert.ToInt32(obj);
                        // Only ACMReady and APSReady reads are logged, on both success and
                        // failure; every other value name is silent unless an exception occurs.
                        if ((ValueName == "ACMReady")
                            || (ValueName == "APSReady"))
                        {
                            DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + String.Format("GetRegistryKAPSDWORD:" +
                                "[{0}][{1}] READ {2}, return true\n",
                                sk.ToString(), ValueName, result));
                        }
                        sk.Close();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string temp;
                if (sk != null)
                    temp = String.Format("GetRegistryDWORD: EXCEPTION {0} - failed to get '{1}' under key: {2}",
                        e.Message, ValueName, sk.ToString());
                else
                    temp = String.Format("GetRegistryDWORD: EXCEPTION {0} - failed to get '{1}'", e.Message, ValueName);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }

            // A non-null key here means the application key exists but the value was missing or
            // failed to convert; a null key means the application key itself could not be opened.
            if (sk != null)
            {
                if ((ValueName == "ACMReady")
                    || (ValueName == "APSReady"))
                {
                    DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + "GetRegistryKAPSDWORD:[" +
                        sk.ToString() + "][" + ValueName + "] FAILED, return false\n");
                }
                sk.Close();
            }
            else
            {
                if ((ValueName == "ACMReady")
                    || (ValueName == "APSReady"))
                {
                    DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + "GetRegistryKAPSDWORD:[" + ValueName + "] FAILED, return false\n");
                }
            }
            return false;
        }

        /// <summary>
        /// Reads a string value from the application key. Returns false with result unchanged when
        /// the key or value is missing.
        /// </summary>
        internal static bool GetRegistryKAPSStringValue(string ValueName, ref String result)
        {
            RegistryKey sk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey("Software\\" + app_swkey + "\\" + app_subkey);
                if (sk != null)
                {
                    Object obj = sk.GetValue(ValueName);
                    if (obj != null)
                    {
                        // A non-string value, such as a DWORD or a multi-string array, makes this
                        // cast throw InvalidCastException, which the catch logs before the method
                        // returns false. GetValue expands environment variables in expandable
                        // strings by default.
                        result = (string)obj;
                        sk.Close();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string temp;
                if (sk != null)
                    temp = String.Format("GetRegistryKAPSStringValue: EXCEPTION {0} - failed to get {1} under key: {2}", e.Message,
                        ValueName, sk.ToString());
                else
                    temp = String.Format("GetRegistryKAPSStringValue: EXCEPTION {0} - failed to get {1}", e.Message, ValueName);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }

            if (sk != null) sk.Close();
            return false;

        }

        /// <summary>
        /// Reads a string value from the dbwm_subkey key and logs the value on success. Returns
        /// false with result unchanged when the key or value is missing, or when the value is not a
        /// string.
        /// </summary>
        internal static bool GetRegistryDBWMStringValue(string ValueName, ref String result)
        {
            RegistryKey sk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey("Software\\" + app_swkey + "\\" + dbwm_subkey);
                if (sk != null)
                {
                    Object obj = sk.GetValue(ValueName);
                    if (obj != null)
                    {
                        result = (string)obj;
                        string temp = String.Format("GetRegistryDBWMStringValue: Get {0} ({1}), under key: {2}",
                            ValueName, result, sk.ToString());
                        DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
                        sk.Close();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string temp;
                if (sk != null)
                    temp = String.Format("GetRegistryDBWMStringValue: EXCEPTION {0} - failed to get {1} under key: {2}", e.Message, ValueName, sk.ToString());
                else
                    temp = String.Format("GetRegistryDBWMStringValue: EXCEPTION {0} - failed to get {1}", e.Message, ValueName);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }

            if (sk != null) sk.Close();
            return false;
        }

        /// <summary>
        /// Reads a numeric value from the per-adapter subkey
        /// Software\app_swkey\app_subkey\&lt;guidstr&gt;. The GUID string is used verbatim as the
        /// subkey name. Conversion and failure behaviour match GetRegistryKAPSDWORD, without its
        /// special logging.
        /// </summary>
        internal static bool GetRegistryKAPSDWORD_PERGUID(string guidstr, string ValueName, ref UInt64 result)
        {
            RegistryKey sk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey("Software\\" + app_swkey + "\\" + app_subkey + "\\" + guidstr);
                if (sk != null)
                {
                    Object obj = sk.GetValue(ValueName);
                    if (obj != null)
                    {
                        result = (UInt64)Convert.ToInt32(obj);
                        sk.Close();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string temp;
                if (sk != null)
                    temp = String.Format("GetRegistryKAPSDWORD_PERGUID: EXCEPTION {0} - failed to get '{1}' under key: {2}", e.Message,
                        ValueName, sk.ToString());
                else
                    temp = String.Format("GetRegistryKAPSDWORD_PERGUID: EXCEPTION {0} - failed to get '{1}'", e.Message, ValueName);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }

            if (sk != null) sk.Close();
            return false;

        }

        /// <summary>
        /// Finds the driver version for an adapter by scanning every subkey of the device class key
        /// for one whose NetCfgInstanceId matches guidstr. The first match wins. result is written
        /// only on a match, so a caller's default survives when no subkey matches.
        /// </summary>
        internal static bool GetRegistryWiFiDriverStringValue(string guidstr, ref string result)
        {
            RegistryKey sk = null;
            RegistryKey subsk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Class\{4d36e972-e325-11ce-bfc1-08002be10318}");
                if (sk != null)
                {
                    // Each subkey is opened in turn, and a failure to open one, or any exception
                    // inside the loop, ends the whole scan through the catch below.
                    foreach (var subKeyName in sk.GetSubKeyNames())
                    {
                        subsk = sk.OpenSubKey(subKeyName);
                        if (subsk != null)
                        {
                            object id = subsk.GetValue("NetCfgInstanceId");
                            // A subkey without NetCfgInstanceId compares as an empty string, so it
                            // can match only an empty guidstr.
                            string key = (id != null) ? id.ToString() : "";
                            // Both sides are lower-cased, so "{ABC}" and "{abc}" match; a null
                            // guidstr throws here and is caught.
                            if (key.ToLower() == guidstr.ToLower())
                            {
                                // A matching subkey without DriverVersion makes ToString throw on
                                // null; the exception is logged and the method returns false.
                                result = subsk.GetValue("DriverVersion").ToString();
                                subsk.Close();
                                sk.Close();
                                return true;
                            }
                            // Each non-matching subkey is closed before the next is opened, and
                            // subsk is cleared so the cleanup below does not close it twice.
                            subsk.Close();
                            subsk = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string temp = String.Format("GetRegistryWiFiDriverStringValue: EXCEPTION " + e.Message);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }

            // subsk is still set only when an exception interrupted the loop while a subkey was
            // open.
            if (subsk != null) subsk.Close();
            if (sk != null) sk.Close();
            return false;
        }

        /// <summary>
        /// Reads a string value from the per-adapter subkey named by guidstr. Returns false with
        /// result unchanged when the subkey or value is missing, or when the value is not a string.
        /// </summary>
        internal static bool GetRegistryKAPSStringValue_PERGUID(string guidstr, string ValueName, ref String result)
        {
            RegistryKey sk = null;
            try
            {
                sk = Registry.LocalMachine.OpenSubKey("Software\\" + app_swkey + "\\" + app_subkey + "\\" + guidstr);
                if (sk != null)
                {
                    Object obj = sk.GetValue(ValueName);
                    if (obj != null)
                    {
                        result = (string)obj;
                        sk.Close();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string temp;
                if (sk != null)
                    temp = String.Format("GetRegistryKAPSStringValue_PERGUID: EXCEPTION {0} - failed to get {1} under key: {2}", e.Message,
                        ValueName, sk.ToString());
                else
                    temp = String.Format("GetRegistryKAPSStringValue_PERGUID: EXCEPTION {0} - failed to get {1}", e.Message,
                        ValueName);
                DEBUG.DEBUG_OUT(10, MAIN.DbgHdr + temp + "\n");
            }

            if (sk != null) sk.Close();
            return false;

        }

        // compound getters

        internal static bool GetRegistryLocationAccessibility(ref string result)
        {
            // Maps the LocationAccessibility DWORD to text: 0 gives "Denied", 1 gives "Granted",
            // and 2, any other number or a failed read gives "Unknown". It always returns true, so
            // callers cannot tell a missing value from a stored 2.
            UInt64 x = UInt64.MaxValue;
            if (GetRegistryKAPSDWORD("LocationAccessibility", ref x))
            {
                switch (x)
                {
                    case 0: result = "Denied"; break;
                    case 1: result = "Granted"; break;
                    default:
                    // The default label shares this body with case 2, so for example a stored 7
                    // also produces "Unknown".
                    case 2: result = "Unknown"; break;
                }
            }
            else result = "Unknown";
            return true;
        }

        internal static bool GetRegistryIsACMReady(ref UInt64 result) { return GetRegistryKAPSDWORD("ACMReady", ref result); }
        internal static bool GetRegistryIsAPSReady(ref UInt64 result) { return GetRegistryKAPSDWORD("APSReady", ref result); }
        internal static bool GetRegistryUFIVersion(ref string result) { return GetRegistryKAPSStringValue("UFIVersion", ref result); }
        internal static bool GetRegistryAPSVersion(ref string result) { return GetRegistryKAPSStringValue("APSVersion", ref result); }
        internal static bool GetRegistrySystemGuid(ref string result) { return GetRegistryKAPSStringValue("SystemGuid", ref result); }
        internal static bool GetRegistryIWSDKVersionString(ref string result) { return GetRegistryKAPSStringValue("IWSDKVersionStr", ref result); }
        internal static bool GetRegistryPIEAPIStatusString(ref string result) { return GetRegistryKAPSStringValue("PIEAPIStatus", ref result); }
        /// <summary>
        /// Reads the DBSDetected string from the application key, and clears result on failure so
        /// the caller never keeps a value from an earlier call.
        /// </summary>
        internal static bool GetRegistryDBSPrimaryAdapterGuid(ref string result)
        {
            bool retval = GetRegistryKAPSStringValue("DBSDetected", ref result);
            if (!retval) result = "";
            return retval;
        }

        internal static bool GetProfiledNetworksJson(ref string result) { return GetRegistryKAPSStringValue("ProfiledNetworksJson", ref result); }
        /// <summary>
        /// These SCOREMAX variants are read from the application key itself, not from a per-adapter
        /// subkey, so they apply to every adapter.
        /// </summary>
        internal static bool GetRegistryAPScoreMaxDefault(ref UInt64 result) { return GetRegistryKAPSDWORD("SCOREMAX", ref result); }
        internal static bool GetRegistryAPScoreMaxDefault_AC(ref UInt64 result) { return GetRegistryKAPSDWORD("SCOREMAX_AC", ref result); }
        internal static bool GetRegistryAPScoreMaxDefault_Mid_AC(ref UInt64 result) { return GetRegistryKAPSDWORD("SCOREMAX_MID_AC", ref result); }
        internal static bool GetRegistryAPScoreMaxDefault_Low_AC(ref UInt64 result) { return GetRegistryKAPSDWORD("SCOREMAX_LOW_AC", ref result); }
        internal static bool GetRegistryBootCounter(ref UInt64 result) { return GetRegistryKAPSDWORD("BootCounter", ref result); }
        internal static bool GetRegistryPIEAPIVersion(ref UInt64 result) { return GetRegistryKAPSDWORD("PIEAPIVersion", ref result); }
        internal static bool GetRegistryUsingDriverScoring(ref UInt64 result) { return GetRegistryKAPSDWORD("UsingDriverScoring", ref result); }
        internal static bool GetRegistryPIEAPIVersionMINIMUM(ref UInt64 result) { return GetRegistryKAPSDWORD("PIEAPIVersionMIN", ref result); }
        internal static bool GetRegistryNumWifiAdapters(ref UInt64 result) { return GetRegistryKAPSDWORD("NumWifiAdapters", ref result); }

        /// <summary>
        /// Fills AllowList with the tab-separated items of the named application-key string value.
        /// The list is cleared first, so a missing value, a non-string value or an empty string
        /// leaves it empty. Items are appended in stored order.
        /// </summary>
        internal static void GetRegistryNetAllowDenyList(string ValueName, ref List<string> AllowList)
        {
            AllowList.Clear();

            string entry = "";
            if (GetRegistryKAPSStringValue(ValueName, ref entry))
            {
                // Returns before CSVHelper is built when the stored string is empty.
                if (entry.Length <= 0) return;
                CSVHelper h1 = new CSVHelper(entry, '\t');
                string s = null;
                h1.SetIteratorIndex(0);
                do
                {
                    // The iterator returns null once the items are exhausted, and that null is the
                    // only way out of the loop.
                    s = h1.GetNextIteratedItemString();
                    if (s == null) break;	// end of items at this level
                    AllowList.Add(s);
                } while (true);
            }
        }


        /// <summary>
        /// Same tab-separated parsing as GetRegistryNetAllowDenyList, applied to the TelemetryMemo
        /// value in the application key.
        /// </summary>
        internal static void GetRegistryKAPSTelemetryMemoCsv(ref List<string> KAPSList)
        {
            KAPSList.Clear();

            string entry = "";
            if (GetRegistryKAPSStringValue("TelemetryMemo", ref entry))
            {
                if (entry.Length <= 0) return;
                CSVHelper h1 = new CSVHelper(entry, '\t');
                string s = null;
                h1.SetIteratorIndex(0);
                do
                {
                    s = h1.GetNextIteratedItemString();
                    if (s == null) break;	// end of items at this level
                    KAPSList.Add(s);
                } while (true);
            }
        }

        /// <summary>
        /// Same parsing, but reads TelemetryMemo from the dbwm_subkey key, so the application-key
        /// and DBWM memos stay in separate lists.
        /// </summary>
        internal static void GetRegistryDBWMTelemetryMemoCsv(ref List<string> DBWMList)
        {
            DBWMList.Clear();

            string entry = "";
            if (GetRegistryDBWMStringValue("TelemetryMemo", ref entry))
            {
                if (entry.Length <= 0) return;
                CSVHelper h1 = new CSVHelper(entry, '\t');
                string s = null;
                h1.SetIteratorIndex(0);
                do
                {
                    s = h1.GetNextIteratedItemString();
                    if (s == null) break;	// end of items at this level
                    DBWMList.Add(s);
                } while (true);
            }
        }

        /// <summary>
        /// Gets the adapter GUID for the given index
        /// </summary>
        internal static bool GetAdapterGuidForIndex(int index, ref string result)
        {
            // The value name is the index written in decimal, so index 0 reads the value named "0"
            // from the application key and index 12 reads "12".
            return GetRegistryKAPSStringValue(index.ToString(), ref result);
        }

        // per-GUID value getters

        internal static bool GetRegistryAdapterEnabled(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "AdapterEnabled", ref result); }

        /// <summary>
        /// The per-GUID numeric wrappers down to AirplaneInhibited return false with result
        /// unchanged when the value is missing; the Is* methods further down turn that into their
        /// own defaults.
        /// </summary>
        internal static bool GetRegistryRadioEnabled(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "RadioEnabled", ref result); }

        internal static bool GetRegistryVPNInhibited(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "VPNInhibited", ref result); }
        internal static bool GetRegistryAirplaneModeInhibited(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "AirplaneInhibited", ref result); }

        internal static bool GetRegistryIsDBSPrimary(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "IsDBSPrimary", ref result); }

        internal static bool GetRegistryKAPSEnable(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "Enabled", ref result); }

        internal static bool GetRegistryPreferPrivateNetwork(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "PreferPrivateNetwork", ref result); }

        internal static bool GetRegistryLatchToPrivateNetwork(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "LatchToPrivate", ref result); }
        internal static bool GetRegistryForceAutoConnect(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "ForceAutoConnect", ref result); }
        internal static bool GetRegistryPassiveMode(string guid, ref UInt64 result)
        { return GetRegistryKAPSDWORD_PERGUID(guid, "PassiveSuggestMode", ref result); }
        /// <summary>
        /// A missing ScanInterval becomes 10 and the method still returns true, so callers always
        /// get a usable value; LQCThreshold (70) and APScoreThreshold (1) follow the same pattern
        /// with their own defaults.
        /// </summary>
        internal static bool GetRegistryScanInterval(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ScanInterval", ref result); if (!r) { result = 10; r = true; } return r; }
        internal static bool GetRegistryLQCThreshold(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "LQCThreshold", ref result); if (!r) { result = 70; r = true; } return r; }
        internal static bool GetRegistryAPScoreThreshold(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "APScoreThreshold", ref result); if (!r) { result = 1; r = true; } return r; }
        internal static bool GetRegistryKAPSProfiledNetworksInRangeJsonString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ProfiledNetworksInRangeJson", ref result); }
        internal static bool GetRegistryKAPSCandidatesCSVString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "CandidatesCSV", ref result); }
        internal static bool GetRegistryKAPSNONCandidatesCSVString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "NONCandidatesCSV", ref result); }
        internal static bool GetRegistryKAPSUNSEENCandidatesCSVString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "UNSEENCandidatesCSV", ref result); }
        internal static bool GetRegistryConnectedNetworkString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ConnectedNetwork", ref result); }
        /// <summary>
        /// The connection-statistic wrappers from ScanCount to ConnectedClass substitute 0 on
        /// failure and always return true, so 0 means both "stored as zero" and "not present".
        /// </summary>
        internal static bool GetRegistryScanCount(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ScanCount", ref result); if (!r) { result = 0; r = true; } return r; }
        internal static bool GetRegistryConnectedCenterMhz(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ConnectedCenterMhz", ref result); if (!r) { result = 0; r = true; } return r; }
        internal static bool GetRegistryConnectedSecurity(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ConnectSecurity", ref result); if (!r) { result = 0; r = true; } return r; }
        internal static bool GetRegistryConnectedLinkRateTX(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ConnectedLinkRateTX", ref result); if (!r) { result = 0; r = true; } return r; }
        internal static bool GetRegistryConnectedLinkRateRX(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ConnectedLinkRateRX", ref result); if (!r) { result = 0; r = true; } return r; }
        /// <summary>
        /// Reads ConnectedScore into an int. The temporary starts at UInt32.MaxValue, which the
        /// cast narrows to -1, so a missing score yields -1. A stored negative value round-trips:
        /// -5 widens to 18446744073709551611 and narrows back to -5.
        /// </summary>
        internal static bool GetRegistryConnectedScore(string guid, ref int score)
        {
            UInt64 temp = UInt32.MaxValue;
            bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ConnectedScore", ref temp);
            // Failure is reported as success, so -1 is the only sign that the score was absent.
            if (!r) r = true;
            score = (int)temp;
            return r;
        }
        internal static bool GetRegistryConnectedSQ(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ConnectedSQ", ref result); if (!r) { result = 0; r = true; } return r; }
        internal static bool GetRegistryConnectedAPClass(string guid, ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD_PERGUID(guid, "ConnectedClass", ref result); if (!r) { result = 0; r = true; } return r; }
        internal static bool GetRegistryConnectedNetworkSsid_Secondary_String(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ConnectedSsid_Secondary", ref result); }
        internal static bool GetRegistryConnectedNetworkBssid_Secondary_String(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ConnectedBssid_Secondary", ref result); }
        internal static bool GetRegistryConnectedNetworkSsidString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ConnectedSsid", ref result); }
        internal static bool GetRegistryConnectedNetworkBssidString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ConnectedBssid", ref result); }
        internal static bool GetRegistryConnectedNetworkMLDBssidString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ConnectedMLDBssid", ref result); }
        internal static bool GetRegistryConnectStatusString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ConnectStatus", ref result); }
        internal static bool GetRegistrySuggestedNetworkString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "SuggestedNetwork", ref result); }
        internal static bool GetRegistrySuggestedNetworkSSIDString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "SuggestedNetworkSSID", ref result); }
        internal static bool GetRegistrySuggestedNetworkBSSIDString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "SuggestedNetworkBSSID", ref result); }
        internal static bool GetRegistrySuggestedNetworkBSSID2String(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "SuggestedNetworkBSSID2", ref result); }
        internal static bool GetRegistrySuggestedNetworkReasonString(string guid, ref String result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "SuggestedNetworkReason", ref result); }
        internal static bool GetRegistryStatusMessage(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "StatusMessage", ref result); }
        internal static bool GetRegistryAdapterName(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "AdapterName", ref result); }
        internal static bool GetRegistryAdapterDescription(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "AdapterDescription", ref result); }
        internal static bool GetRegistryAdapterHighestPHYClass(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "AdapterHighestPHYClass", ref result); }
        internal static bool GetRegistryAdapterGuid(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "AdapterGuid", ref result); }
        internal static bool GetRegistryDriverVersion(string guid, ref string result)
        { return GetRegistryWiFiDriverStringValue(guid, ref result); }
        internal static bool GetRegistryAdapterMac(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "AdapterMac", ref result); }
        internal static bool GetRegistryScoreCfgJson(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "ScoreCfgJson", ref result); }
        internal static bool GetRegistryDenylistJson(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "DenylistJson", ref result); }
        internal static bool GetRegistryAllowlistJson(string guid, ref string result)
        { return GetRegistryKAPSStringValue_PERGUID(guid, "AllowlistJson", ref result); }

        /// <summary>
        /// Rebuilds candidates from the per-adapter CandidatesCSV string. Tabs separate candidates
        /// and ASCII VT characters separate each candidate's fields, so "a\vb\tc\vd" yields two
        /// candidates built from fields a,b and c,d. The list is cleared first and stays empty when
        /// the value is missing or empty.
        /// </summary>
        internal static void PollRegistryForAPCandidates(string guid, ref List<Candidate> candidates)
        {
            candidates.Clear();   // clean slate

            string result = "";
            GetRegistryKAPSCandidatesCSVString(guid, ref result);
            // The wrapper's return value is not checked; a failed read leaves result as "", and
            // this length check covers both that case and a stored empty string.
            if (result.Length <= 0) return;

            // iterate over all candidates, each separated by tab character
            CSVHelper h1 = new CSVHelper(result, '\t');
            string s = null;
            h1.SetIteratorIndex(0);
            do
            {
                s = h1.GetNextIteratedItemString();
                if (s == null) break;	// end of items at this level

                // iterate over candiate properties, each separated by VT character
                CANDIDATE cnd = new CANDIDATE();
                // Each candidate string is split again on the vertical-tab character, giving the
                // second level of the format.
                CSVHelper h2 = new CSVHelper(s, (char)0x0b);	// 0x0b is ASCII-VT
                string t = null;
                h2.SetIteratorIndex(0);
                do
                {
                    t = h2.GetNextIteratedItemString();
                    if (t == null) break;	// end of items at this level
                    // Fields are handed to CANDIDATE in the order they appear, so a field's
                    // position in the stored string decides its meaning.
                    cnd.AddField(t);
                } while (t != null);

                // One Candidate is added per tab-separated item, whatever number of fields it
                // held.
                candidates.Add(cnd.CreateCandidate());

            } while (s != null);

            // Logs the count and, when there is at least one, the first entry's ssid, bssid and
            // score, through DEBUG.DEBUG_OUT with code 101.
            DEBUG.DEBUG_OUT(101, String.Format("PollRegistryForAPCandidates:" +
                "returning candidates.Count={0} \n", candidates.Count));
            if (candidates.Count > 0) DEBUG.DEBUG_OUT(101, "PollRegistryForAPCandidates:" +
                "first candidate: [" + candidates[0].ssid + "] " +
                                       "[" + candidates[0].bssid + "] " +
                                       "[score: " + candidates[0].score + "]\n");
        }

        /// <summary>
        /// Same two-level tab/VT parsing as PollRegistryForAPCandidates, applied to the
        /// NONCandidatesCSV value of the adapter subkey.
        /// </summary>
        internal static void PollRegistryForAPNONCandidates(string guid, ref List<Candidate> candidates)
        {
            candidates.Clear();   // clean slate

            string result = "";
            GetRegistryKAPSNONCandidatesCSVString(guid, ref result);
            if (result.Length <= 0) return;

            // iterate over all candidates, each separated by tab character
            CSVHelper h1 = new CSVHelper(result, '\t');
            string s = null;
            h1.SetIteratorIndex(0);
            do
            {
                s = h1.GetNextIteratedItemString();
                if (s == null) break;	// end of items at this level

                // iterate over candiate properties, each separated by VT character
                CANDIDATE cnd = new CANDIDATE();
                CSVHelper h2 = new CSVHelper(s, (char)0x0b);	// 0x0b is ASCII-VT
                string t = null;
                h2.SetIteratorIndex(0);
                do
                {
                    t = h2.GetNextIteratedItemString();
                    if (t == null) break;	// end of items at this level
                    cnd.AddField(t);
                } while (t != null);

                candidates.Add(cnd.CreateCandidate());

            } while (s != null);

            DEBUG.DEBUG_OUT(101, String.Format("PollRegistryForAPNONCandidates:" +
                "returning candidates.Count={0} \n", candidates.Count));
            if (candidates.Count > 0) DEBUG.DEBUG_OUT(101, "PollRegistryForAPNONCandidates:" +
                "first NON-candidate: [" + candidates[0].ssid + "] " +
                                       "[" + candidates[0].bssid + "] " +
                                       "[score: " + candidates[0].score + "]\n");
        }

        /// <summary>
        /// Same two-level parsing again, applied to UNSEENCandidatesCSV, so all three candidate
        /// lists share one stored format.
        /// </summary>
        internal static void PollRegistryForUNSEENCandidates(string guid, ref List<Candidate> candidates)
        {
            candidates.Clear();   // clean slate

            string result = "";
            GetRegistryKAPSUNSEENCandidatesCSVString(guid, ref result);
            if (result.Length <= 0) return;

            // iterate over all candidates, each separated by tab character
            CSVHelper h1 = new CSVHelper(result, '\t');
            string s = null;
            h1.SetIteratorIndex(0);
            do
            {
                s = h1.GetNextIteratedItemString();
                if (s == null) break;	// end of items at this level

                // iterate over candiate properties, each separated by VT character
                CANDIDATE cnd = new CANDIDATE();
                CSVHelper h2 = new CSVHelper(s, (char)0x0b);	// 0x0b is ASCII-VT
                string t = null;
                h2.SetIteratorIndex(0);
                do
                {
                    t = h2.GetNextIteratedItemString();
                    if (t == null) break;	// end of items at this level
                    cnd.AddField(t);
                } while (t != null);

                candidates.Add(cnd.CreateCandidate());

            } while (s != null);

            DEBUG.DEBUG_OUT(101, String.Format("PollRegistryForUNSEENCandidates:" +
                "returning candidates.Count={0} \n", candidates.Count));
            if (candidates.Count > 0) DEBUG.DEBUG_OUT(101, "PollRegistryForUNSEENCandidates:" +
                "first UNSEEN-candidate: [" + candidates[0].ssid + "] " +
                                       "[" + candidates[0].bssid + "] " +
                                       "[score: " + candidates[0].score + "]\n");
        }


        // end compound getters


        // Start getters


        internal static String GetAdapterName(string guid)
        {
            // Each string getter in this group returns "" when the value or adapter subkey is
            // missing, because the wrapper leaves the initial value untouched on failure.
            string result = "";
            GetRegistryAdapterName(guid, ref result);
            return result;
        }

        internal static String GetAdapterDescription(string guid)
        {
            string result = "";
            GetRegistryAdapterDescription(guid, ref result);
            return result;
        }

        internal static String GetAdapterGuid(string guid)
        {
            string result = "";
            GetRegistryAdapterGuid(guid, ref result);
            return result;
        }

        internal static String GetDriverVersion(string guid)
        {
            string result = "0.0.0.0";
            GetRegistryDriverVersion(guid, ref result);
            return result;
        }

        internal static String GetAdapterMac(string guid)
        {
            string result = "";
            GetRegistryAdapterMac(guid, ref result);
            return result;
        }

        internal static String GetAdapterHighestPHYClass(string guid)
        {
            string result = "";
            GetRegistryAdapterHighestPHYClass(guid, ref result);
            return result;
        }

        internal static String GetStatusMessage(string guid)
        {
            string result = "";
            GetRegistryStatusMessage(guid, ref result);
            return result;
        }

        internal static String GetCurrentNetwork(string guid)
        {
            string result = "";
            GetRegistryConnectedNetworkString(guid, ref result);
            return result;
        }

        internal static String GetCurrentSsid(string guid)
        {
            string result = "";
            GetRegistryConnectedNetworkSsidString(guid, ref result);
            return result;
        }

        internal static String GetCurrentBssid(string guid)
        {
            string result = "";
            GetRegistryConnectedNetworkBssidString(guid, ref result);
            return result;
        }
        internal static String GetCurrentMLDBssid(string guid)
        {
            string result = "";
            GetRegistryConnectedNetworkMLDBssidString(guid, ref result);
            return result;
        }

        internal static String GetCurrentSsid_Secondary(string guid)
        {
            string result = "";
            GetRegistryConnectedNetworkSsid_Secondary_String(guid, ref result);
            return result;
        }

        internal static String GetCurrentBssid_Secondary(string guid)
        {
            string result = "";
            GetRegistryConnectedNetworkBssid_Secondary_String(guid, ref result);
            return result;
        }

        internal static UInt64 GetScanCount(string guid)
        {
            // The wrapper already writes 0 on failure, so this getter returns 0 for both a missing
            // and a zero ScanCount; the connection-statistic getters below behave the same way.
            UInt64 result = 0;
            GetRegistryScanCount(guid, ref result);
            return result;
        }

        internal static UInt64 GetConnectedCenterMhz(string guid)
        {
            UInt64 result = 0;
            GetRegistryConnectedCenterMhz(guid, ref result);
            return result;
        }

        internal static UInt64 GetConnectedSecurity(string guid)
        {
            UInt64 result = 0;
            GetRegistryConnectedSecurity(guid, ref result);
            return result;
        }

        internal static UInt64 GetConnectedLinkRateTX(string guid)
        {
            UInt64 result = 0;
            GetRegistryConnectedLinkRateTX(guid, ref result);
            return result;
        }

        internal static UInt64 GetConnectedLinkRateRX(string guid)
        {
            UInt64 result = 0;
            GetRegistryConnectedLinkRateRX(guid, ref result);
            return result;
        }

        internal static int GetConnectedScore(string guid)
        {
            // GetRegistryConnectedScore always overwrites this with the stored score or -1, so a
            // missing score comes back as -1 and a stored score of 0 stays 0.
            int result = -1;
            GetRegistryConnectedScore(guid, ref result);
            return result;
        }

        internal static UInt64 GetConnectedSQ(string guid)
        {
            UInt64 result = 0;
            GetRegistryConnectedSQ(guid, ref result);
            return result;
        }
        internal static UInt64 GetConnectedAPClass(string guid)
        {
            UInt64 result = 0;
            GetRegistryConnectedAPClass(guid, ref result);
            return result;
        }
        internal static String GetCurrentConnectStatus(string guid)
        {
            string result = "";
            GetRegistryConnectStatusString(guid, ref result);
            return result;
        }

        internal static String GetSuggestedNetwork(string guid)
        {
            string result = "";
            GetRegistrySuggestedNetworkString(guid, ref result);
            return result;
        }


        internal static String GetSuggestedNetworkSSID(string guid)
        {
            string result = "";
            GetRegistrySuggestedNetworkSSIDString(guid, ref result);
            return result;
        }

        internal static String GetSuggestedNetworkBSSID(string guid)
        {
            string result = "";
            GetRegistrySuggestedNetworkBSSIDString(guid, ref result);
            return result;
        }

        internal static String GetSuggestedNetworkBSSID2(string guid)
        {
            string result = "";
            GetRegistrySuggestedNetworkBSSID2String(guid, ref result);
            return result;
        }

        internal static String GetSuggestedNetworkReason(string guid)
        {
            string result = "";
            GetRegistrySuggestedNetworkReasonString(guid, ref result);
            return result;
        }

        internal static String GetProfiledNetworksInRangeJsonString(string guid)
        {
            String result = "";
            GetRegistryKAPSProfiledNetworksInRangeJsonString(guid, ref result);
            return result;
        }
        // end Start getters


        // Start Bool getters


        internal static bool IsServiceInstalled()
        {
            // Installation is judged only by whether the application key exists.
            return KAPS_ApplicationKeyExists();
        }

        /// <summary>
        /// Returns false when the application key is missing. When the key exists but the
        /// per-adapter Enabled value is missing, it returns true; otherwise any nonzero value
        /// counts as enabled.
        /// </summary>
        internal static bool IsServiceEnabled(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryKAPSEnable(guid, ref result))
                {
                    // Any nonzero value, for example 2, is treated as true.
                    if (result == 0) return false; else return true;
                }
                else // default is true
                    return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// VPN inhibition is true only when the application key exists and the adapter's
        /// VPNInhibited value is nonzero; a missing key or value gives false.
        /// IsAirplaneModeInhibited, IsDBSPrimary, IsRadioEnabled, IsAdapterEnabled,
        /// IsPreferPrivateEnabled and IsForceAutoConnectEnabled follow the same false-by-default
        /// pattern.
        /// </summary>
        internal static bool IsVPNInhibited(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryVPNInhibited(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return false;	// default is false
            }
            else
            {
                return false;
            }
        }

        internal static bool IsAirplaneModeInhibited(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryAirplaneModeInhibited(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return false;	// default is false
            }
            else
            {
                return false;
            }
        }

        internal static bool IsDBSPrimary(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryIsDBSPrimary(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return false;	// default is false
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A missing RadioEnabled value reads as disabled, unlike IsServiceEnabled, which treats a
        /// missing Enabled value as enabled.
        /// </summary>
        internal static bool IsRadioEnabled(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryRadioEnabled(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        internal static bool IsAdapterEnabled(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryAdapterEnabled(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        internal static bool IsPreferPrivateEnabled(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryPreferPrivateNetwork(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the neighbouring checks, this defaults to true: both a missing LatchToPrivate
        /// value and a missing application key give true, and only a stored 0 gives false.
        /// </summary>
        internal static bool IsLatchToPrivateEnabled(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryLatchToPrivateNetwork(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return true;
            }
            else
            {
                // True even when the application is not installed.
                return true;
            }
        }

        internal static bool IsForceAutoConnectEnabled(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryForceAutoConnect(guid, ref result))
                {
                    if (result == 0) return false; else return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any nonzero PassiveSuggestMode counts as enabled; GetPassiveModeState reads the same
        /// value but tells 1 apart from larger numbers.
        /// </summary>
        internal static bool IsPassiveModeEnabled(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryPassiveMode(guid, ref result))
                {
                    if (result == 0) return false; else return true;	// now keeping backward-compatible
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps PassiveSuggestMode to a state: 0 is Disabled, 1 is InternalEvent, and 2 or any
        /// larger value is Popup. A missing value or a missing application key also gives Popup,
        /// whereas IsPassiveModeEnabled reports false for those cases.
        /// </summary>
        internal static PassiveModeState GetPassiveModeState(string guid)
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryPassiveMode(guid, ref result))
                {
                    if (result == 0) return PassiveModeState.Disabled;
                    else if (result == 1) return PassiveModeState.InternalEvent;
                    else return PassiveModeState.Popup;
                }
                else
                    return PassiveModeState.Popup;
            }
            else
            {
                return PassiveModeState.Popup;
            }
        }

        internal static UInt64 GetScanInterval(string guid)
        {
            // On a failed read GetRegistryScanInterval itself writes 10, so the result is 10
            // either way when the value is absent.
            UInt64 result = 10;     // default
            GetRegistryScanInterval(guid, ref result);
            return result;
        }

        internal static UInt64 GetLQCThreshold(string guid)
        {
            // On a failed read GetRegistryLQCThreshold writes 70, matching this initial value.
            UInt64 result = 70;     // default
            GetRegistryLQCThreshold(guid, ref result);
            return result;
        }

        internal static UInt64 GetAPScoreThreshold(string guid)
        {
            // On a failed read GetRegistryAPScoreThreshold writes 1, matching this initial value.
            UInt64 result = 1;     // default
            GetRegistryAPScoreThreshold(guid, ref result);
            return result;
        }

        // end Start Bool getters

        /// Start score configuration
        internal static ScoreConfigParameterSet GetScoreCfgFromRegistry(string guid)
        {
            // Deserialises the adapter's ScoreCfgJson value into a ScoreConfigParameterSet. When
            // the value is missing or the JSON fails to parse, it logs the exception and returns a
            // fresh object filled by SetDefaultScoreValues instead.
            string jsonresult = "";
            if (GetRegistryScoreCfgJson(guid, ref jsonresult))
            {
                try
                {
                    // The JSON is encoded as ASCII before parsing, so any non-ASCII character in
                    // the stored string becomes '?' before the serializer sees it; the denylist
                    // and allowlist readers use UTF-16 instead.
                    MemoryStream stream1 = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(jsonresult));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(ScoreConfigParameterSet));
                    return (ScoreConfigParameterSet)ser.ReadObject(stream1);
                }
                catch (Exception e)
                {
                    DEBUG.DEBUG_OUT(102, MAIN.DbgHdr + "GetScoreCfgFromRegistry: EXCEPTION - " + e.Message + "\n");
                }
            }

            // default to running standard
            ScoreConfigParameterSet cfg = new ScoreConfigParameterSet();
            // Reached both when the value is absent and when deserialisation threw.
            SetDefaultScoreValues(ref cfg);

            return cfg;
        }

        /// <summary>
        /// Sets only these six score fields; any other members of the parameter set keep whatever
        /// the object already held. GetScoreCfgFromRegistry and GetDefaultScoreValues both rely on
        /// it for their defaults.
        /// </summary>
        internal static void SetDefaultScoreValues(ref ScoreConfigParameterSet cfg)
        {
            cfg.SQMax = 30;
            cfg.PNMax = 1;
            cfg.MUMIMOMax = 5;
            cfg.MBPSBumpMax = 5;
            cfg.QBSSBumpMax = 10;
            cfg.NOISEMax = 10;
        }

        /// <summary>
        /// Builds a new parameter set with the same defaults that GetScoreCfgFromRegistry falls
        /// back to.
        /// </summary>
        internal static ScoreConfigParameterSet GetDefaultScoreValues()
        {
            ScoreConfigParameterSet cfg = new ScoreConfigParameterSet();
            SetDefaultScoreValues(ref cfg);
            return cfg;
        }

        /// <summary>
        /// Converts the adapter's DenylistJson, a JSON array of string arrays, into DenylistEntry
        /// objects built from the first two strings of each inner array. A missing or unparseable
        /// value yields an empty list, not null.
        /// </summary>
        internal static List<DenylistEntry> GetDenylistFromRegistry(string guid)
        {
            string[][] jsonResult = GetDenylistFromRegistryAsArrayOfArrayInternal(guid);
            List<DenylistEntry> retval = new List<DenylistEntry>();
            if (jsonResult != null)
            {
                for (int i = 0; i < jsonResult.Length; ++i)
                {
                    // Each inner array needs at least two strings: extra strings are ignored, and
                    // a shorter array throws IndexOutOfRangeException, which this method does not
                    // catch.
                    DenylistEntry de = new DenylistEntry(jsonResult[i][0], jsonResult[i][1]);
                    retval.Add(de);
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the parsed string[][] or null. Null covers both a missing DenylistJson value and
        /// a parse failure, and the parse failure is logged.
        /// </summary>
        internal static string[][] GetDenylistFromRegistryAsArrayOfArrayInternal(string guid)
        {
            string jsonString = "";
            if (GetRegistryDenylistJson(guid, ref jsonString))
            {
                try
                {
                    MemoryStream stream1 = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(jsonString));  // corrected to Unicode to support XML w/o hack
                    // Deserialising into string[][] means the JSON must be an array of arrays of
                    // strings, for example [["a","b"],["c","d"]].
                    DataContractJsonSerializer ser1 = new DataContractJsonSerializer(typeof(string[][]));
                    return (string[][])ser1.ReadObject(stream1);
                }
                catch (Exception e)
                {
                    DEBUG.DEBUG_OUT(102, MAIN.DbgHdr + "GetDenylistFromRegistryAsArrayOfArrayInternal: EXCEPTION - " + e.Message + "\n");
                }
            }
            return null;
        }

        /// <summary>
        /// Parses any caller-supplied JSON string with the same UTF-16 path as the denylist reader.
        /// A null string or malformed JSON makes the parse throw; the exception is logged and null
        /// is returned.
        /// </summary>
        internal static String[][] ConvertStringtoArrayOfArrayInternal(String DenylistJsonStr)
        {
            try
            {
                MemoryStream stream1 = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(DenylistJsonStr));  // corrected to Unicode to support XML w/o hack
                DataContractJsonSerializer ser1 = new DataContractJsonSerializer(typeof(string[][]));
                return (string[][])ser1.ReadObject(stream1);
            }
            catch (Exception e)
            {
                DEBUG.DEBUG_OUT(102, MAIN.DbgHdr + "ConvertStringtoArrayOfArrayInternal: EXCEPTION - " + e.Message + "\n");
            }
            return null;
        }
        /// <summary>
        /// Same shape as GetDenylistFromRegistry, but reads AllowlistJson and builds AllowlistEntry
        /// objects; each inner array again needs at least two strings.
        /// </summary>
        internal static List<AllowlistEntry> GetAllowlistFromRegistry(string guid)
        {
            string[][] jsonResult = GetAllowlistFromRegistryInternal(guid);
            List<AllowlistEntry> retval = new List<AllowlistEntry>();
            if (jsonResult != null)
            {
                for (int i = 0; i < jsonResult.Length; ++i)
                {
                    AllowlistEntry de = new AllowlistEntry(jsonResult[i][0], jsonResult[i][1]);
                    retval.Add(de);
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns null for a missing AllowlistJson value or a parse failure; only the parse
        /// failure is logged.
        /// </summary>
        internal static string[][] GetAllowlistFromRegistryInternal(string guid)
        {
            string jsonString = "";
            if (GetRegistryAllowlistJson(guid, ref jsonString))
            {
                try
                {
                    MemoryStream stream1 = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(jsonString));  // corrected to Unicode to support XML w/o hack
                    DataContractJsonSerializer ser1 = new DataContractJsonSerializer(typeof(string[][]));
                    return (string[][])ser1.ReadObject(stream1);
                }
                catch (Exception e)
                {
                    DEBUG.DEBUG_OUT(102, MAIN.DbgHdr + "GetAllowlistFromRegistryInternal: EXCEPTION - " + e.Message + "\n");
                }
            }
            return null;
        }
        /// End score configuration

        internal static bool GetRegistryLBEnable(ref UInt64 result) { return GetRegistryKAPSDWORD("LBEnabled", ref result); }
        /// <summary>
        /// True only when the application key exists and LBEnabled is stored nonzero; a missing
        /// value gives false.
        /// </summary>
        internal static bool IsLBEnabled()
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryLBEnable(ref result))
                {
                    if (result == 0) return false; else return true;
                }
            }
            return false;
        }

        internal static bool GetRegistryTorritixOptimizer(ref UInt64 result) { return GetRegistryKAPSDWORD("TorritixOptimizer", ref result); }
        internal static bool GetRegistryIHS_FeatureEnable(ref UInt64 result) { return GetRegistryKAPSDWORD("IHSFeatureEnable", ref result); }
        internal static bool GetRegistryVPNFound(ref UInt64 result) { return GetRegistryKAPSDWORD("VPNFound", ref result); }
        internal static bool GetRegistryLTPSDetected(ref UInt64 result) { return GetRegistryKAPSDWORD("LTPSDetected", ref result); }
        internal static bool GetRegistryDCFound(ref UInt64 result) { return GetRegistryKAPSDWORD("DCFound", ref result); }
        internal static bool GetRegistryIgnoreVPN(ref UInt64 result) { return GetRegistryKAPSDWORD("IgnoreVPN", ref result); }
        internal static bool GetRegistryUITheme(ref UInt64 result) { return GetRegistryKAPSDWORD("UITheme", ref result); }
        internal static bool GetRegistryBT1MKbps(ref UInt64 result) { return GetRegistryKAPSDWORD("BT1MKbps", ref result); }
        internal static bool GetRegistryIDET(ref UInt64 result) { return GetRegistryKAPSDWORD("IDET", ref result); }
        /// <summary>
        /// Reads SCOREDIFFPCT from the application key, which is a different value and location
        /// from the ScoreDiffPct that GetKNSScoreDifferentialPct reads from the service key.
        /// </summary>
        internal static bool GetRegistryScoreDiffPercentage(ref UInt64 result) { return GetRegistryKAPSDWORD("SCOREDIFFPCT", ref result); }

        internal static bool GetRegistryServiceEnable(ref UInt64 result) { return GetRegistryKAPSDWORD("ServiceEnable", ref result); }
        internal static bool GetRegistryCBTEnable(ref UInt64 result) { return GetRegistryKAPSDWORD("CBTEnable", ref result); }
        internal static bool GetRegistryEnableDCFilter(ref UInt64 result) { return GetRegistryKAPSDWORD("EnableDCFilter", ref result); }
        internal static bool GetRegistryACMFilterCostNetwork(ref UInt64 result) { return GetRegistryKAPSDWORD("ACMFilterCostNetwork", ref result); }
        internal static bool GetRegistryACMPreferFreeNetwork(ref UInt64 result) { return GetRegistryKAPSDWORD("ACMPreferFreeNetwork", ref result); }
        internal static bool GetRegistryACMFilterOverLimitNetwork(ref UInt64 result) { return GetRegistryKAPSDWORD("ACMFilterOverLimitNetwork", ref result); }
        /// <summary>
        /// RoamingEnabled is treated as on unless stored as something other than 1: missing gives
        /// 1, 1 gives 1, and 0 or 2 give 0. It always returns true.
        /// </summary>
        internal static bool GetRegistryRoamingEnabled(ref UInt64 result)
        {
            UInt64 dw = 1;
            GetRegistryKAPSDWORD("RoamingEnabled", ref dw);
            if (dw == 1) result = 1;
            else result = 0;
            return true;
        }
        /// <summary>
        /// Only a stored 1 enables DBWM; a missing value or any other number gives 0. It always
        /// returns true.
        /// </summary>
        internal static bool GetRegistryDBWMEnable(ref UInt64 result)
        {
            UInt64 dw = 0;
            GetRegistryKAPSDWORD("DBWMEnable", ref dw);
            if (dw == 1) result = 1;
            else result = 0;
            return true;
        }
        /// <summary>
        /// Unlike most defaulting wrappers, this writes 15 on failure but still returns false, so
        /// callers can tell the default from a stored 15.
        /// </summary>
        internal static bool GetRegistryRTAudioModeMbps(ref UInt64 result)
        {
            bool retval = GetRegistryKAPSDWORD("RTAudioModeMbps", ref result);
            if (retval == false) result = 15;  // Default 15Mbps
            return retval;
        }
        /// <summary>
        /// Clamps RTAudioMode to 0, 1 or 2; a missing value, or a stored 3 or higher, gives 0. It
        /// always returns true.
        /// </summary>
        internal static bool GetRegistryRTAudioMode(ref UInt64 result)
        {
            UInt64 dw = 0;
            GetRegistryKAPSDWORD("RTAudioMode", ref dw);
            if (dw == 2) result = 2;
            else if (dw == 1) result = 1;
            else result = 0;
            return true;
        }
        /// <summary>
        /// Prefers the application-key value, then the same value name under the dbwm_subkey key,
        /// then 0. For example, with only the DBWM copy set to 500, the result is 500. It always
        /// returns true.
        /// </summary>
        internal static bool GetRegistryDBWMProbeMonthBudgetMB(ref UInt64 result)
        {
            // try to read KAPS value first, and if not available
            // then try DBWM value
            UInt64 dw = 0;
            if (GetRegistryKAPSDWORD("DBWMProbeMonthBudgetMB", ref dw))
            {
                result = dw;
                return true;
            }
            dw = 0;
            if (GetRegistryDBWMDWORD("DBWMProbeMonthBudgetMB", ref dw))
            {
                result = dw;
                return true;
            }
            // if couldn't get either value, set to zero
            result = 0;
            return true;
        }
        internal static bool GetRegistryCacheDW(ref UInt64 result)
        {
            // Clearing result first means a failed read reports 0 instead of the caller's value,
            // while the bool still shows whether the value existed.
            result = 0;
            return GetRegistryKAPSDWORD("TelemetryConnectionsCSVFileSizeMB", ref result);
        }
        /// <summary>
        /// Combines EnablePost and FastPost, each treated as 1 when missing: both 1 gives 2,
        /// EnablePost 1 with FastPost 0 gives 1, and EnablePost 0 gives 0 whatever FastPost holds.
        /// With neither value present the result is 2. It always returns true.
        /// </summary>
        internal static bool GetRegistryPOSTMode(ref UInt64 result)
        {
            UInt64 postEnable = 1;  // legacy is on by default
            GetRegistryKAPSDWORD("EnablePost", ref postEnable);
            UInt64 fastPost = 1;    // fast-post is on by default
            GetRegistryKAPSDWORD("FastPost", ref fastPost);
            if (postEnable == 1 && fastPost == 1) result = 2;
            else if (postEnable == 1) result = 1;
            else result = 0;
            return true;
        }
        internal static bool GetRegistryEnablePilot(ref UInt64 result) { return GetRegistryKAPSDWORD("EnablePilot", ref result); }
        internal static bool GetRegistrySurvey1(ref UInt64 result) { return GetRegistryKAPSDWORD("Survey1", ref result); }
        internal static bool GetRegistrySurvey2(ref UInt64 result) { return GetRegistryKAPSDWORD("Survey2", ref result); }
        internal static bool GetRegistrySurvey3(ref UInt64 result) { return GetRegistryKAPSDWORD("Survey3", ref result); }
        internal static bool GetRegistryInstallTime(ref UInt64 result) { return GetRegistryKAPSDWORD("InstallTime", ref result); }
        /// <summary>
        /// A missing QuietPeriod is reported as 0, and the false return still shows that the value
        /// was absent.
        /// </summary>
        internal static bool GetRegistryQuietPeriod(ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD("QuietPeriod", ref result); if (!r) result = 0; return r; }

        // Start LB Configuration
        internal static bool GetRegistryLBWeightMode(ref UInt64 result)
        { bool r = GetRegistryKAPSDWORD("LBWeightMode", ref result); if (!r) { result = 2; r = true; } return r; }
        /// <summary>
        /// Missing LBWeightMode is replaced by 2 inside GetRegistryLBWeightMode, so this always
        /// returns the stored value or 2.
        /// </summary>
        internal static ulong GetLBWeightMode()
        {
            ulong result = 2;    // default result; "DynamicWeights"
            GetRegistryLBWeightMode(ref result);
            return result;
        }

        internal static bool GetRegistryLBPaused(ref UInt64 result) { return GetRegistryKAPSDWORD("LBPaused", ref result); }
        /// <summary>
        /// True only when the application key exists and LBPaused is stored nonzero.
        /// </summary>
        internal static bool IsLBPaused()
        {
            if (KAPS_ApplicationKeyExists())
            {
                UInt64 result = 0;
                if (GetRegistryLBPaused(ref result))
                {
                    if (result == 0) return false; else return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always false; no registry value is consulted.
        /// </summary>
        internal static bool IsLBAvailable() { return false; }

        //
        // Inteface to UWP app proper
        // notes: all getters take in GUID as input, the caller needs to first get the GUID list
        //        of all adapters, then pass an actual GUID to any of these calls
        //

        internal static ulong GetTorritixOptimizer()
        {
            // Returns the stored TorritixOptimizer value, or 0 when it is missing.
            ulong result = 0;    // default result
            GetRegistryTorritixOptimizer(ref result);
            return result;
        }
        /// <summary>
        /// A missing value counts as enabled, because result starts at 1; only an exact stored 1
        /// returns true, so a stored 2 returns false.
        /// </summary>
        internal static bool GetIHS_FeatureEnable()
        {
            UInt64 result = 1;  // default result;
            GetRegistryIHS_FeatureEnable(ref result);
            return (result == 1);
        }
        internal static String GetLocationSvcAccessibility()
        {
            // GetRegistryLocationAccessibility always writes a result, so this initial text is
            // overwritten on every call.
            string result = "Unknown";    // default result;
            GetRegistryLocationAccessibility(ref result);
            return result;
        }

        /// <summary>
        /// Any nonzero VPNFound counts as found, whereas LTPSDetected below requires exactly 1.
        /// </summary>
        internal static bool GetVPNFound()
        {
            UInt64 result = 0;  // default result;
            GetRegistryVPNFound(ref result);
            return (result != 0);
        }

        /// <summary>
        /// Only a stored 1 returns true, so a stored 2 gives false.
        /// </summary>
        internal static bool LTPSDetected()
        {
            UInt64 result = 0;  // default result;
            GetRegistryLTPSDetected(ref result);
            return (result == 1);
        }

        /// <summary>
        /// Any nonzero DCFound value counts as found; a missing value gives false.
        /// </summary>
        internal static bool GetDCFound()
        {
            UInt64 result = 0;  // default result;
            GetRegistryDCFound(ref result);
            return (result != 0);
        }

        internal static ulong GetIgnoreVPN()
        {
            ulong result = 0; // override for coverage network notification;
            GetRegistryIgnoreVPN(ref result);
            return result;
        }

        internal static ulong GetUITheme()
        {
            // Returns the stored UITheme number unchanged, or 0 when it is missing.
            ulong result = 0;    // dont-care result;
            GetRegistryUITheme(ref result);
            return result;
        }

        internal static ulong GetBT1MKbps()
        {
            ulong result = 800;    // default to 800 kbps
            GetRegistryBT1MKbps(ref result);
            return result;
        }

        internal static ulong GetIDET()
        {
            ulong result = 0;    // default result;
            GetRegistryIDET(ref result);
            return result;
        }

        internal static ulong GetProductMode()
        {
            // Routed through GetAPSProductMode, so this can set MAIN.IsNSSubService as a side
            // effect when the service key is missing, and then returns 0.
            ulong result = 0;    // default result;
            GetAPSProductMode(ref result);
            return result;
        }

        internal static ulong ScoreDiffPercentage()
        {
            // Reads the application-key SCOREDIFFPCT, not the service-key ScoreDiffPct.
            ulong result = 0;    // default result;
            GetRegistryScoreDiffPercentage(ref result);
            return result;
        }

        internal static ulong GetRoamingEnable()
        {
            // GetRegistryRoamingEnabled always writes a result, defaulting to 1 when the value is
            // missing, so this initial value is never returned as-is.
            ulong result = 1;    // default result;
            GetRegistryRoamingEnabled(ref result);
            return result;
        }

        internal static ulong GetServiceEnable()
        {
            // Service, DC filter and over-limit filtering default to 1 when their values are
            // missing; CBT, cost-network filtering and free-network preference default to 0.
            ulong result = 1;    // default result;
            GetRegistryServiceEnable(ref result);
            return result;
        }

        internal static ulong GetCBTEnable()
        {
            ulong result = 0;    // default result;
            GetRegistryCBTEnable(ref result);
            return result;
        }

        internal static ulong GetEnableDCFilter()
        {
            ulong result = 1;    // default result;
            GetRegistryEnableDCFilter(ref result);
            return result;
        }

        internal static ulong GetACMFilterCostNetwork()
        {
            ulong result = 0;    // default result;
            GetRegistryACMFilterCostNetwork(ref result);
            return result;
        }

        internal static ulong GetACMPreferFreeNetwork()
        {
            ulong result = 0;    // default result;
            GetRegistryACMPreferFreeNetwork(ref result);
            return result;
        }

        internal static ulong GetACMFilterOverLimitNetwork()
        {
            ulong result = 1;    // default result;
            GetRegistryACMFilterOverLimitNetwork(ref result);
            return result;
        }

        internal static ulong GetDBWMEnable()
        {
            // GetRegistryDBWMEnable always overwrites this with 0 or 1.
            ulong result = 0;       // default result;
            GetRegistryDBWMEnable(ref result);
            return result;
        }

        internal static ulong GetRTAudioModeMbps()
        {
            // Despite this initial 0, a missing RTAudioModeMbps returns 15, because
            // GetRegistryRTAudioModeMbps writes 15 on failure.
            ulong result = 0;       // default 0 or off
            GetRegistryRTAudioModeMbps(ref result);
            return result;
        }

        internal static ulong GetRTAudioMode()
        {
            // GetRegistryRTAudioMode always overwrites this with 0, 1 or 2.
            ulong result = 0;       // default 0 or off
            GetRegistryRTAudioMode(ref result);
            return result;
        }

        internal static UInt64 GetDBWMProbeMonthBudgetMB()
        {
            // The budget comes from the application key first, then the DBWM key, and is otherwise
            // 0.
            ulong result = 0;
            GetRegistryDBWMProbeMonthBudgetMB(ref result);
            return result;
        }

        internal static UInt64 GetCacheDW()
        {
            // Returns the stored TelemetryConnectionsCSVFileSizeMB value, or 0 when it is missing.
            ulong result = 0;
            GetRegistryCacheDW(ref result);
            return result;
        }

        internal static UInt64 GetPOSTMode()
        {
            // GetRegistryPOSTMode always writes a result, so with neither value stored this
            // returns 2, not this initial 0.
            ulong result = 0;       // default disable post mode
            GetRegistryPOSTMode(ref result);
            return result;
        }

        internal static UInt64 GetEnablePilot()
        {
            // EnablePilot, Survey1, Survey2, Survey3 and InstallTime each return the stored
            // number, or 0 when the value is missing.
            ulong result = 0;       // default disable pilot
            GetRegistryEnablePilot(ref result);
            return result;
        }

        internal static UInt64 GetSurvey1()
        {
            ulong result = 0;       // default disable
            GetRegistrySurvey1(ref result);
            return result;
        }
        internal static UInt64 GetSurvey2()
        {
            ulong result = 0;       // default disable
            GetRegistrySurvey2(ref result);
            return result;
        }
        internal static UInt64 GetSurvey3()
        {
            ulong result = 0;       // default disable
            GetRegistrySurvey3(ref result);
            return result;
        }
        internal static UInt64 GetInstallTime()
        {
            UInt64 result = 0;
            GetRegistryInstallTime(ref result);
            return result;
        }

        /// <summary>
        /// A missing QuietPeriod yields 0.
        /// </summary>
        internal static UInt64 GetQuietPeriod()
        { UInt64 r = 0; GetRegistryQuietPeriod(ref r); return r; }
    }
}
