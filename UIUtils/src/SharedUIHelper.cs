/*
 * Tracks UI theme state and Bluetooth device status for the UI, and relaunches the packaged app
 * from toast notifications. Theme checks ask Windows directly through an imported UXTheme entry
 * point, and a user-preference hook raises UIThemeAutoChanged only while the configured skin is
 * AUTO. Bluetooth battery and appearance values come from GATT reads. Call, link-quality and
 * battery state is built from analytics intelligence events: SubscribeToBTAnalyticsEvents first
 * replays stored history into onCallDevices and leAudioQuality, then attaches the live handler,
 * which keeps the public per-address dictionaries current as events arrive.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Exception = System.Exception;
using KillerService;
using Microsoft.Win32;
using RegistryHelpers;
using StaticLogHelper;
using StaticRNUtils;
using RNUtils.Logger;
using AnalyticsDataAccess;
using Windows.Storage.Streams;
using Newtonsoft.Json;

namespace UIUtils
{
    public partial class SharedUIHelper : ServiceHelper
    {
        /// <summary>
        /// No explicit values are given, so DARK is 0, LIGHT is 1 and AUTO is 2. Those are the ints
        /// that CheckWindowsUIMode returns and that the preference handler compares.
        /// </summary>
        public enum UIColorTheme
        {
            DARK,
            LIGHT,
            AUTO
        }
        /// <summary>
        /// Raised with no arguments. Subscribers must re-query the theme themselves, for example
        /// through CheckWindowsUIMode.
        /// </summary>
        public delegate void UIThemeHandler();
        public event UIThemeHandler UIThemeAutoChanged;

        /// <summary>
        /// Passed as the activation arguments when StartUIFromToast launches the app, so the
        /// launched instance receives this text as its arguments.
        /// </summary>
        public const string TOAST_ACTIVATED_STR = "-toast";

        public const bool DEFAULT_BWC_ENABLED = true;
        public const bool DEFAULT_MULTI_INTERFACE_ENABLED = false;
        public const MyMultiInterfaceMode DEFAULT_MULTI_INTERFACE_MODE = MyMultiInterfaceMode.AUTO;
        public const UIColorTheme DEFAULT_UI_SKIN = UIColorTheme.AUTO;
        public const UIColorTheme DEFAULT_UI_SKIN_NOT_AUTO = UIColorTheme.LIGHT;


        /// <summary>
        /// Bound by ordinal through EntryPoint "#138" rather than by export name, and searched only
        /// in System32. If the entry point can't be resolved, the call throws, which is why
        /// CheckWindowsUIMode wraps it in a try block.
        /// </summary>
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        [DllImport("UXTheme.dll", SetLastError = true, EntryPoint = "#138")]
        public static extern bool ShouldSystemUseDarkMode();

        #region Win32 functions
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        [DllImport("user32.dll")]
        internal static extern bool ShowWindow(IntPtr hWnd, uint nCmdShow);
        #endregion
        #region Local Mapping Dictionary structures
        /// <summary>
        /// Maps a category label to appearance codes stored as decimal strings. GetBTLeAppearance
        /// converts the device's 16-bit value to a string before looking it up in these sets. Only
        /// whether a match exists is used, not which label it falls under.
        /// </summary>
        private Dictionary<string, HashSet<string>> LeAppearance = new Dictionary<string, HashSet<string>>()
        {
            { "hearing aid", new HashSet<string> { "2624", "2625", "2626", "2627" } },
            { "gaming", new HashSet<string> { "2688", "2689", "2690" } },
            { "wearable audio", new HashSet<string> { "2368", "2369", "2370", "2371", "2372" } }
        };

        /// <summary>
        /// Acts as a whitelist for the live event handler. An event is processed only if its
        /// provider ID is a key here and its type is in that key's list. Any other pair is logged
        /// and then ignored.
        /// </summary>
        private Dictionary<int, List<int>> providerIdPairs = new Dictionary<int, List<int>>
        {
            { 154, new List<int> { 284 } }, // battery info
            { 150, new List<int> { 237, 238, 241, 242 } }, // hfp on-off-call events
            { 153, new List<int> { 287, 288 } }, // audio quality
            { 156, new List<int> { 286 } } // BtHidBatteryMonitorProvider - battery info
        };

        /// <summary>
        /// Keyed by the address string carried in the event payload. Provider 154 (BatteryLevel)
        /// and provider 156 (BatteryLife) both write here, so whichever event arrives last for an
        /// address wins.
        /// </summary>
        public Dictionary<string, string> classicBattery = new Dictionary<string, string>();
        /// <summary>
        /// Set by link-quality events of type 287 and cleared for an address when a provider 150,
        /// type 238 event arrives for it.
        /// </summary>
        public Dictionary<string, string> classicAudioQuality = new Dictionary<string, string>();
        /// <summary>
        /// Filled at startup only for devices that history shows as on call. Live updates come from
        /// type 288 and are cleared by provider 150, type 242.
        /// </summary>
        public Dictionary<string, string> leAudioQuality = new Dictionary<string, string>();
        public Dictionary<ulong, int> timeoutForBatteryLevel = new Dictionary<ulong, int>();
        public Dictionary<ulong, string> batteryLevel = new Dictionary<ulong, string>();
        public Dictionary<ulong, string> leAppearance = new Dictionary<ulong, string>();
        /// <summary>
        /// Used as a concurrent set of addresses. The byte value is always written as 0 and never
        /// read. Addresses are added by type 237 or 241 events and removed by type 238 or 242.
        /// </summary>
        public ConcurrentDictionary<string, byte> onCallDevices = new ConcurrentDictionary<string, byte>();
        #endregion



        public SharedUIHelper()
        {
        }

        public SharedUIHelper(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService)
        {
        }

        /// <summary>
        /// The DefaultTheme argument survives only when the system call throws. Otherwise the
        /// result is DARK (0) or LIGHT (1) as the system reports, so AUTO (2) is returned only if
        /// it was passed as the default and the call failed.
        /// </summary>
        public static int CheckWindowsUIMode(UIColorTheme DefaultTheme)
        {
            int retVal = (int)DefaultTheme;
            try
            {
                if (ShouldSystemUseDarkMode())
                {
                    retVal = (int)UIColorTheme.DARK;
                }
                else
                {
                    retVal = (int)UIColorTheme.LIGHT;
                }
            }
            catch (Exception)
            {
                StaticLogger.logger.SendError("ERROR: ShouldSystemUseDarkMode API FAILED");
            }

            StaticLogger.logger.SendVerbose($"CheckWindowsUIMode UIColorTheme == {retVal}");
            return retVal;
        }

        /// <summary>
        /// Only General-category preference changes are considered. GetUISkinConfigAttribute is
        /// given AUTO as the value to fall back on, so a missing setting also leads to the event
        /// being raised.
        /// </summary>
        public void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            if (e.Category == UserPreferenceCategory.General)
            {
                int SettingUIThemeMode = GetUISkinConfigAttribute((int)UIColorTheme.AUTO);
                StaticLogger.logger.SendVerbose($"SystemEvents_UserPreferenceChanged UIColorTheme == {SettingUIThemeMode}");
                if (SettingUIThemeMode == (int)UIColorTheme.AUTO)
                {
                    UIThemeAutoChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Close runs on a new thread so the caller isn't blocked. The thread is returned for the
        /// caller to track. A null ALE gives null. If Start throws, the error is logged and the
        /// unstarted thread object is still returned.
        /// </summary>
        public Thread StopAlririoLightEffect(IAlririoLightEffect ALE)
        {
            Thread ALEthread = null;
            if (ALE != null)
            {
                ALEthread = new Thread(() => { ALE.Close(); });
                try
                {
                    ALEthread.Start();
                }
                catch
                {
                    StaticLogger.logger.SendError("ERROR: StopAlririoLightEffect thread FAILED");
                }
            }
            return ALEthread;
        }
 
        #region BT management
        /// <summary>
        /// Returns the battery percentage as a decimal string, or "" if the service lookup, the
        /// characteristic lookup or the read doesn't succeed. Only the first matching service and
        /// the first matching characteristic are used.
        /// </summary>
        public async Task<string> GetBTBatteryLevel(BluetoothLEDevice bluetoothLeDevice, ulong Address)
        {
            string Battery = "";
            // This call isn't inside a try block, so exceptions from the GATT stack propagate to
            // the caller as a faulted task.
            var service = await bluetoothLeDevice.GetGattServicesForUuidAsync(GattServiceUuids.Battery);

            if (service.Status == GattCommunicationStatus.Success &&
                service.Services.FirstOrDefault() != null)
            {
                var characteristics = await service.Services.FirstOrDefault().GetCharacteristicsForUuidAsync(GattCharacteristicUuids.BatteryLevel);

                if (characteristics.Status == GattCommunicationStatus.Success &&
                    characteristics.Characteristics.FirstOrDefault() != null)
                {
                    var result = await characteristics.Characteristics.FirstOrDefault().ReadValueAsync();
                    if (result.Status == GattCommunicationStatus.Success)
                    {
                        // The level is a single byte. For example, a value of 0x55 becomes "85".
                        byte level = DataReader.FromBuffer(result.Value).ReadByte();
                        Battery = level.ToString();
                    }
                }
            }
            return Battery;
        }

        /// <summary>
        /// Returns "LE Audio" when the device's appearance code is found in any LeAppearance set,
        /// and "" in every other case: a failed query, no GAP service, no matching characteristic,
        /// a failed read or fewer than 2 bytes. The services come from the cache
        /// (BluetoothCacheMode.Cached), so the answer can reflect earlier discovery rather than a
        /// fresh query.
        /// </summary>
        public async Task<string> GetBTLeAppearance(BluetoothLEDevice bluetoothLeDevice)
        {
            var result = await bluetoothLeDevice.GetGattServicesAsync(BluetoothCacheMode.Cached);
            if (result.Status == GattCommunicationStatus.Success)
            {
                // A fresh Guid is built for each comparison. The first service whose UUID matches
                // is taken.
                var gapService = result.Services.FirstOrDefault(s => s.Uuid == new Guid("00001800-0000-1000-8000-00805f9b34fb"));
                if (gapService != null)
                {
                    StaticLogger.logger.SendVerbose("GapService: " + gapService.DeviceId);
                    var characteristics = await gapService.GetCharacteristicsAsync();
                    if (characteristics.Status == GattCommunicationStatus.Success)
                    {
                        // The characteristic is looked up by fixed UUID within the GAP service.
                        // Its value is read below as a 16-bit number.
                        var applianceCharacteristic = characteristics.Characteristics.FirstOrDefault(c => c.Uuid == new Guid("00002a01-0000-1000-8000-00805f9b34fb"));
                        if (applianceCharacteristic != null)
                        {
                            var readResult = await applianceCharacteristic.ReadValueAsync();
                            if (readResult.Status == GattCommunicationStatus.Success)
                            {
                                var reader = DataReader.FromBuffer(readResult.Value);
                                byte[] bytes = new byte[reader.UnconsumedBufferLength];
                                reader.ReadBytes(bytes);

                                // At least two bytes are needed for ToUInt16. Any bytes beyond the
                                // first two are ignored.
                                if (bytes.Length >= 2)
                                {
                                    // BitConverter uses the machine's byte order, which is
                                    // little-endian on Windows. For example, bytes 0x40, 0x0A give
                                    // 0x0A40 = 2624, which is in the first set, so the method
                                    // returns "LE Audio".
                                    UInt16 apperance = BitConverter.ToUInt16(bytes, 0);
                                    foreach (var entry in LeAppearance)
                                    {
                                        if (entry.Value.Contains(apperance.ToString()))
                                        {
                                            return "LE Audio";
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            return "";
        }
        #endregion

        #region - startui management for toast

        /// <summary>
        /// Brings a window forward using WPF calls first and then Win32 calls on its handle. Every
        /// exception is logged with logPrefix and swallowed, so callers get no failure signal.
        /// </summary>
        public static void RestoreAndActivateWindow(Window window, string logPrefix = "Window")
        {
            try
            {
                // The window is un-minimized first, so that Activate and Show act on a
                // normal-state window.
                if (window.WindowState == WindowState.Minimized)
                {
                    window.WindowState = WindowState.Normal;
                }
                window.Activate();
                StaticLogger.logger.SendVerbose($"{logPrefix} - Activated window");

                // Show runs before the handle is read. WindowInteropHelper.Handle is IntPtr.Zero
                // until the window's native window has been created, and the Win32 calls below
                // need a real handle.
                window.Show();
                StaticLogger.logger.SendVerbose($"{logPrefix} - Showed window");

                // Attempt win32 level if still not visible
                var h = new WindowInteropHelper(window).Handle;
                SetForegroundWindow(h);
                StaticLogger.logger.SendVerbose($"{logPrefix} - Set foreground window");
                ShowWindow(h, 9); // SW_RESTORE
                StaticLogger.logger.SendVerbose($"{logPrefix} - Called ShowWindow(h, 9)");
            }
            catch (Exception e)
            {
                StaticLogger.logger.SendError($"Exception during {logPrefix} restore - {e.Message}");
            }
        }

        /// <summary>
        /// Tries the first AUMID and falls back to the second only when the first launch reports
        /// process ID 0. LaunchAppByAumid reports 0 for any failure.
        /// </summary>
        public static void StartUIFromToast()
        {
            try
            {
                // If the fallback launch also fails, nothing further is logged here, because
                // LaunchAppByAumid has already logged the failure.
                if (LaunchAppByAumid(GetWindowsAppAUMID(true), TOAST_ACTIVATED_STR) == 0)
                {
                    LaunchAppByAumid(GetWindowsAppAUMID(false), TOAST_ACTIVATED_STR);
                }
            }
            catch (Exception e)
            {
                StaticLogger.logger.SendError("StartUI process ICPSTray.exe FAILED with exception -> " + e.Message);
            }
        }

        /// <summary>
        /// Only None is passed in this code. The other values document what the activation call
        /// accepts.
        /// </summary>
        [Flags]
        private enum ActivateOptions : uint
        {
            None = 0x00000000,  // No flags set
            DesignMode = 0x00000001,  // The application is being activated for design mode, and thus will not be able to
                                      // to create an immersive window. Window creation must be done before calling Activate.
            NoErrorUI = 0x00000002,  // Do not show an error dialog if the app fails to activate.
            NoSplashScreen = 0x00000004,  // Do not show the splash screen when activating the app.
            Prelaunch = 0x02000000,  // Prelaunch the app. Entry point will be invoked with -Embedding
                                      // on the command line and with an activation kind of ActivateOptions.Prelaunch.
        }

        /// <summary>
        /// The interface is declared as IUnknown-based, so calls are dispatched by member position.
        /// The three methods must stay in this order, or calls will reach the wrong native
        /// function.
        /// </summary>
        [ComImport, Guid("2E941141-7F97-4756-BA1D-9DECDE894A3D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IApplicationActivationManager
        {
            int ActivateApplication([In] [MarshalAs(UnmanagedType.LPWStr)] string appUserModelId, [In] [MarshalAs(UnmanagedType.LPWStr)] string arguments, [In] ActivateOptions options, [Out] out UInt32 processId);
            int ActivateForFile([In] [MarshalAs(UnmanagedType.LPWStr)] string appUserModelId, [In] IntPtr itemArray, [In] [MarshalAs(UnmanagedType.LPWStr)] string verb, [Out] out UInt32 processId);
            int ActivateForProtocol([In] [MarshalAs(UnmanagedType.LPWStr)] string appUserModelId, [In] IntPtr itemArray, [Out] out UInt32 processId);
        }

        /// <summary>
        /// Returns the new process ID on success and 0 otherwise. A null or whitespace AUMID, a
        /// non-zero HRESULT and a thrown exception all give 0, which is the sentinel
        /// StartUIFromToast checks.
        /// </summary>
        public static UInt32 LaunchAppByAumid(string Aumid, string Args = null)
        {
            UInt32 procID = 0;
            if (!String.IsNullOrWhiteSpace(Aumid))
            {
                try
                {
                    IApplicationActivationManager appActiveManager = (IApplicationActivationManager)new ApplicationActivationManager();
                    // A null Args is sent as an empty string, because the native side expects a
                    // string.
                    int hr = appActiveManager.ActivateApplication(Aumid, Args ?? String.Empty, ActivateOptions.None, out procID);
                    // An HRESULT of 0 means S_OK. Any other value, including other success codes,
                    // is treated as failure here.
                    if (hr == 0)
                    {
                        StaticLogger.logger.SendInfo($"LaunchAppByAumid AUMID {Aumid} successfully with PID {procID}");
                    }
                    else
                    {
                        StaticLogger.logger.SendVerbose($"LaunchAppByAumid AUMID {Aumid} FAILED, {hr}");
                        procID = 0;
                    }
                }
                catch (Exception err)
                {
                    StaticLogger.logger.SendError("LaunchByAumid " + Aumid + " FAILED with exception -> " + err.Message);
                    procID = 0;
                }
            }
            return procID;
        }

        /// <summary>
        /// Chooses between two fixed AUMIDs. The default, true, selects the first one, which is the
        /// one StartUIFromToast tries first.
        /// </summary>
        public static string GetWindowsAppAUMID(bool bUseAttestationAUMID = true)
        {
            string AUMID = "";
            if (bUseAttestationAUMID)
            {
                AUMID = "AppUp.IntelConnectivityPerformanceSuite_8j3eq9eme6ctt!Intel.ICPS";
            }
            else
            {
                AUMID = "AppUp.IntelConnectivityPerformanceSuite_0hyjg3fgzgn9j!Intel.ICPS";

            }
            return AUMID;
        }

        /// <summary>
        /// Maps the named service's start type to the project's StartupType values as ints, and
        /// returns -1 if the service can't be queried or any exception is thrown.
        /// </summary>
        public static int GetServiceMode()
        {
            try
            {
                using (ServiceController W_RNS = new ServiceController("Intel Connectivity Network Service"))
                {
                    // Automatic is passed on to the registry helper so that the delayed-start flag
                    // is taken into account. Start modes not handled below, such as Boot or
                    // System, end up as AutomaticDelayedStart.
                    ServiceStartMode serviceStart = W_RNS.StartType;
                    if (serviceStart == ServiceStartMode.Automatic)
                        return RegistryHelper.GetDelayedAutoStartSetting();
                    else if (serviceStart == ServiceStartMode.Manual)
                        return (int)StartupType.Manual;
                    else if (serviceStart == ServiceStartMode.Disabled)
                        return (int)StartupType.Disabled;
                    else
                        return (int)StartupType.AutomaticDelayedStart;
                }
            }
            catch (Exception ex)
            {
                StaticLogger.logger.SendError("Exception GetServiceMode " + ex.Message);
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// A null analytics object is ignored silently, and no events are subscribed.
        /// </summary>
        public void SubscribeToBTAnalyticsEvents(IAnalyticsDataAccess analytics)
        {
            if (analytics != null)
            {
                // History is replayed before the live handler is attached, so the on-call set and
                // LE quality reflect past events before live updates start changing them.
                InitializeOnCallDevicesFromHistory(analytics);
                analytics.UpdatedIntelligenceEvents += AnalyticsDataAccess_UpdatedIntelligenceEvents;
            }
        }

        /// <summary>
        /// Rebuilds on-call state from stored events, keeping only the newest event per address.
        /// For example, if an address has type 241 at time t1 and type 242 at a later time t2, its
        /// latest state is off call, so it isn't added. Any exception is logged and whatever was
        /// added so far is kept.
        /// </summary>
        private void InitializeOnCallDevicesFromHistory(IAnalyticsDataAccess analytics)
        {
            try
            {
                // Only providers 150 and 153 are considered here. Battery and classic-quality
                // events aren't replayed.
                var historicalEvents = analytics.GetIntelligenceEvents(includeProcessed: false);

                // Track latest event per device, including the event type
                var deviceEvents = new Dictionary<string, (DateTime time, bool isOnCall)>();
                var deviceAudioQuality = new Dictionary<string, (DateTime time, string quality)>();

                foreach (var evt in historicalEvents)
                {
                    // Check for HFP call events and audio quality events
                    if (evt.ProviderID == 150 || evt.ProviderID == 153)
                    {
                        // A payload that can't be parsed skips only that event. The rest of the
                        // history is still processed.
                        Dictionary<string, string> eavData;
                        try
                        {
                            eavData = JsonConvert.DeserializeObject<Dictionary<string, string>>(evt.EAVData);
                        }
                        catch (Exception ex)
                        {
                            StaticLogger.logger.SendWarn($"BT_EVENT: Failed to deserialize EAVData for Provider={evt.ProviderID}, Type={evt.Type}: {ex.Message}");
                            continue;
                        }




                        if (eavData != null)
                        {
                            if (evt.ProviderID == 150 &&
                                (evt.Type == 241 || evt.Type == 242) &&
                                eavData.TryGetValue("BTAddress", out string address))
                            {
                                bool isOnCall = evt.Type == 241; // HfpOnCall
                                // Later events replace earlier ones. If two events have the same
                                // Time, the one seen first is kept.
                                if (!deviceEvents.TryGetValue(address, out var existing) || evt.Time > existing.time)
                                {
                                    deviceEvents[address] = (evt.Time, isOnCall);
                                }
                            }

                            // Check for LE Audio quality events
                            if (evt.ProviderID == 153 &&
                                evt.Type == 288 &&
                                eavData.TryGetValue("BTAddress", out string btAddress) &&
                                eavData.TryGetValue("LeLinkQualityGrade", out string leQuality))
                            {
                                // Uses the same newest-wins rule as the call state, applied
                                // separately to LE quality for each address.
                                if (!deviceAudioQuality.TryGetValue(btAddress, out var existingQuality) || evt.Time > existingQuality.time)
                                {
                                    deviceAudioQuality[btAddress] = (evt.Time, leQuality);
                                }
                            }
                        }
                    }
                }

                // Initialize on-call devices (only those where latest event is on-call)
                foreach (var device in deviceEvents)
                {
                    // Uses TryAdd, so an address that is already present stays as it is.
                    if (device.Value.isOnCall)
                    {
                        onCallDevices.TryAdd(device.Key, 0);
                    }
                }

                // Initialize LE Audio quality for on-call devices
                foreach (var quality in deviceAudioQuality)
                {
                    // Quality is copied only for devices that are now on call. A recorded grade
                    // for an off-call device is dropped.
                    if (onCallDevices.ContainsKey(quality.Key))
                    {
                        leAudioQuality[quality.Key] = quality.Value.quality;
                    }
                }

                StaticLogger.logger.SendInfo($"Initialized from history: {onCallDevices.Count} devices on call, {leAudioQuality.Count} with audio quality");
            }
            catch (Exception ex)
            {
                StaticLogger.logger.SendError($"Error initializing from history: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies each incoming event to the shared dictionaries. The type checks below are
        /// mutually exclusive, so each event updates at most one piece of state. The try block
        /// wraps the whole loop, so an exception on one event stops processing of the rest of the
        /// batch.
        /// </summary>
        public void AnalyticsDataAccess_UpdatedIntelligenceEvents(object sender, List<IIntelligenceEvents> e)
        {
            try
            {
                foreach (var pair in e)
                {
                    StaticLogger.logger.SendInfo($"BT_EVENT_RECEIVED: Provider={pair.ProviderID}, Type={pair.Type}, EAV={pair.EAVData}");
                    int providerId = pair.ProviderID;
                    int typeId = pair.Type;
                    // Every event is logged above, even when this check then skips it.
                    if (providerIdPairs.TryGetValue(providerId, out List<int> types) && types.Contains(typeId))
                    {
                        Dictionary<string, string> eavData;
                        try
                        {
                            eavData = JsonConvert.DeserializeObject<Dictionary<string, string>>(pair.EAVData);
                        }
                        catch (Exception ex)
                        {
                            StaticLogger.logger.SendWarn($"BT_EVENT: Failed to deserialize EAVData for Provider={pair.ProviderID}, Type={pair.Type}: {ex.Message}");
                            // A payload that fails to parse skips only the current event. A "null"
                            // JSON payload gives a null dictionary and is skipped by the check
                            // below.
                            continue;
                        }

                        if (eavData != null)
                        {
                            // Adds the level or replaces the existing one, keyed by
                            // BTDeviceAddress.
                            if (providerId == 154 && typeId == 284)
                            {
                                if (eavData.TryGetValue("BTDeviceAddress", out string address) &&
                                    eavData.TryGetValue("BatteryLevel", out string batteryLevel))
                                {
                                    // Adding when the key is absent and assigning otherwise leaves
                                    // the dictionary in the same state as a single indexer
                                    // assignment.
                                    if (!classicBattery.ContainsKey(address))
                                    {
                                        classicBattery.Add(address, batteryLevel);
                                    }
                                    else
                                    {
                                        classicBattery[address] = batteryLevel;
                                    }
                                }
                            }

                            // Types 237 and 238 read the address from BTDeviceAddress. Types 241
                            // and 242 read it from BTAddress.
                            if(providerId == 150 && typeId == 237)
                            {
                                if (eavData.TryGetValue("BTDeviceAddress", out string address))
                                {
                                    onCallDevices.TryAdd(address, 0);
                                }
                            }

                            if (providerId == 153 && typeId == 287)
                            {
                                if (eavData.TryGetValue("BTAddress", out string address) &&
                                    eavData.TryGetValue("ClassicLinkQualityGrade", out string linkQuality))
                                {
                                    if (!classicAudioQuality.ContainsKey(address))
                                    {
                                        classicAudioQuality.Add(address, linkQuality);
                                    }
                                    else
                                    {
                                        classicAudioQuality[address] = linkQuality;
                                    }
                                }
                            }

                            // Ends the call for the address and also removes its classic link
                            // quality. LE quality is cleared only by type 242.
                            if (providerId == 150 && typeId == 238)
                            {
                                if (eavData.TryGetValue("BTDeviceAddress", out string address))
                                {
                                    onCallDevices.TryRemove(address, out _);
                                    if (classicAudioQuality.ContainsKey(address))
                                    {
                                        classicAudioQuality.Remove(address);
                                    }
                                }
                            }

                            // BatteryLife from this provider goes into the same map as provider
                            // 154's BatteryLevel, so the two overwrite each other for the same
                            // address.
                            if (providerId == 156 && typeId == 286)
                            {
                                if (eavData.TryGetValue("BTDeviceAddress", out string address) &&
                                    eavData.TryGetValue("BatteryLife", out string batteryLife))
                                {
                                    if (!classicBattery.ContainsKey(address))
                                    {
                                        classicBattery.Add(address, batteryLife);
                                    }
                                    else
                                    {
                                        classicBattery[address] = batteryLife;
                                    }
                                }
                            }

                            // TryAdd leaves an address that is already on call unchanged.
                            if (providerId == 150 && typeId == 241)
                            {
                                if (eavData.TryGetValue("BTAddress", out string address))
                                {
                                    onCallDevices.TryAdd(address, 0);
                                }
                            }

                            // This updates LE quality even if the address isn't in onCallDevices,
                            // unlike the history replay, which keeps quality only for on-call
                            // devices.
                            if (providerId == 153 && typeId == 288)
                            {
                                if (eavData.TryGetValue("BTAddress", out string address) &&
                                    eavData.TryGetValue("LeLinkQualityGrade", out string linkQuality))
                                {
                                    if (!leAudioQuality.ContainsKey(address))
                                    {
                                        leAudioQuality.Add(address, linkQuality);
                                    }
                                    else
                                    {
                                        leAudioQuality[address] = linkQuality;
                                    }
                                }
                            }

                            // Removes the address from the on-call set and drops its LE quality.
                            // Classic quality for the address is left as it is.
                            if (providerId == 150 && typeId == 242)
                            {
                                if (eavData.TryGetValue("BTAddress", out string address))
                                {
                                    onCallDevices.TryRemove(address, out _);
                                    if (leAudioQuality.ContainsKey(address))
                                    {
                                        leAudioQuality.Remove(address);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs any failure from the batch and swallows it. Updates already applied before
                // the exception stay in place.
                StaticLogger.logger.SendError($"Error - reading the database: {ex.Message}");
            }
        }
    }
}
