/*
 * Runs a Wi-Fi hotspot through the native WLAN hosted-network API and reports its state to the
 * main form. Initialize opens the shared static client handle, builds the SSID from the machine
 * name, registers OnNotification for HNWK notifications and initialises hosted-network settings.
 * Start, Stop, GetStatus and Deinitialize all use that handle, so Initialize must succeed before
 * any of them. Start only asks the service to start the network. IsRunning flips to true later,
 * when OnNotification sees the state become active and forwards the change to the form through
 * Invoke.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TeldaVik
{
    class HotspotHandler
    {
        /// <summary>
        /// Filled by WlanOpenHandle in Initialize and shared by every later native call;
        /// Deinitialize checks it against IntPtr.Zero to tell whether a handle was ever opened.
        /// </summary>
        private static IntPtr clientHandle = IntPtr.Zero;

        /// <summary>
        /// Prefix of the hotspot name; Initialize appends the upper-cased machine name to it.
        /// </summary>
        private const String PC_REMOTE_SSID = "PC REMOTE - ";
        /// <summary>
        /// Built once in Initialize and copied into the connection settings each time Start runs.
        /// </summary>
        private static DOT11_SSID ssid;
        /// <summary>
        /// Kept in a static field so the delegate given to WlanRegisterNotification stays
        /// reachable; as a local it could be garbage-collected while native code still calls it.
        /// </summary>
        private static WLAN_NOTIFICATION_CALLBACK notificationCallback;

        #region external functions
        /// <summary>
        /// WLAN native API to access WiFi functionalities
        /// </summary>
        /// <param name="dwClientVersion"></param>
        /// <param name="pReserved"></param>
        /// <param name="pdwNegotiatedVersion"></param>
        /// <param name="phClientHandle"></param>
        /// <returns></returns>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern uint WlanOpenHandle(
            [In] [MarshalAs(UnmanagedType.U4)] uint dwClientVersion,
            [In] IntPtr pReserved,
            [Out] [MarshalAs(UnmanagedType.U4)] out uint pdwNegotiatedVersion,
            [Out] out IntPtr phClientHandle);

        /// <summary>
        /// Called by Deinitialize to release the handle opened in Initialize.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern uint WlanCloseHandle(IntPtr hClientHandle, IntPtr pReserved);

        /// <summary>
        /// Initialize passes HNWK as the source, true for bIgnoreDuplicate and IntPtr.Zero as the
        /// callback context.
        /// </summary>
        [DllImport("Wlanapi.dll")]
        private static extern uint WlanRegisterNotification(
            [In] IntPtr hClientHandle,
            [In] WLAN_NOTIFICATION_SOURCE dwNotifSource,
            [In] Boolean bIgnoreDuplicate,
            [In] WLAN_NOTIFICATION_CALLBACK funcCallback,
            [In] IntPtr pCallbackContext,
            [In] IntPtr pReserved,
            [Out] out WLAN_NOTIFICATION_SOURCE pdwPrevNotifSource);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern uint WlanHostedNetworkInitSettings(IntPtr hClientHandle, out WLAN_HOSTED_NETWORK_REASON pFailReason, IntPtr pReserved);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern uint WlanHostedNetworkStartUsing(IntPtr hClientHandle, out WLAN_HOSTED_NETWORK_REASON pFailReason, IntPtr pReserved);

        [DllImport("Wlanapi.dll", SetLastError = true)]
        private static extern uint WlanHostedNetworkStopUsing(IntPtr hClientHandle, out WLAN_HOSTED_NETWORK_REASON pFailReason, IntPtr pReserved);

        [DllImport("Wlanapi.dll", SetLastError = true)]
        private static extern uint WlanHostedNetworkForceStop(IntPtr hClientHandle, out WLAN_HOSTED_NETWORK_REASON pFailReason, IntPtr pReserved);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern UInt32 WlanHostedNetworkQueryStatus(IntPtr hClientHandle, out IntPtr ppWlanHostedNetworkStatus, IntPtr pReserved);

        [DllImport("Wlanapi.dll", SetLastError = true)]
        private static extern uint WlanHostedNetworkQueryProperty(IntPtr hClientHandle, WLAN_HOSTED_NETWORK_OPCODE OpCode, out uint pDataSize, out IntPtr ppvData, out WLAN_OPCODE_VALUE_TYPE pWlanOpcodeValueType, IntPtr pReserved);

        /// <summary>
        /// pucKeyData is marshalled as a null-terminated single-byte string. Start passes
        /// key.Length + 1 as dwKeyLength, so the count includes that terminator, and passes
        /// IntPtr.Zero for pFailReason.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern uint WlanHostedNetworkSetSecondaryKey(
            [In] IntPtr hClientHandle,
            [In] uint dwKeyLength,
            [In] [MarshalAs(UnmanagedType.LPStr)] string pucKeyData,
            [In] bool bIsPassPhrase,
            [In] bool bPersistent,
            [In] IntPtr pFailReason,
            [In] IntPtr pReserved);

        /// <summary>
        /// Takes the property as raw unmanaged memory plus its byte size; Start marshals the
        /// connection settings into such a buffer before calling it.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern uint WlanHostedNetworkSetProperty(IntPtr hClientHandle, WLAN_HOSTED_NETWORK_OPCODE OpCode, uint dwDataSize, IntPtr pvData, IntPtr pFailReason, IntPtr pReserved);

        /// <summary>
        /// Releases memory the WLAN service allocated, such as the status block returned to
        /// GetStatus.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern uint WlanFreeMemory(IntPtr pMemory);
        #endregion

        #region notifications
        /// <summary>
        /// Signature native code calls for each notification; context is whatever was registered,
        /// which is IntPtr.Zero here.
        /// </summary>
        public delegate void WLAN_NOTIFICATION_CALLBACK(ref WLAN_NOTIFICATION_DATA notificationData, IntPtr context);

        /// <summary>
        /// Flag values can be OR-ed together, and All covers the low 16 bits; Initialize registers
        /// HNWK only.
        /// </summary>
        [Flags]
        public enum WLAN_NOTIFICATION_SOURCE : uint
        {
            None = 0,
            All = 0X0000ffff,
            ACM = 0X00000008,
            MSM = 0X00000010,
            Security = 0X00000020,
            IHV = 0X00000040,
            HNWK = 0X00000080,
            ONEX = 0X00000004
        }

        public enum WLAN_NOTIFICATION_CODE_ACM
        {
            AutoconfEnabled = 1,
            AutoconfDisabled,
            BackgroundScanEnabled,
            BackgroundScanDisabled,
            BssTypeChange,
            PowerSettingChange,
            ScanComplete,
            ScanFail,
            ConnectionStart,
            ConnectionComplete,
            ConnectionAttemptFail,
            FilterListChange,
            InterfaceArrival,
            InterfaceRemoval,
            ProfileChange,
            ProfileNameChange,
            ProfilesExhausted,
            NetworkNotAvailable,
            NetworkAvailable,
            Disconnecting,
            Disconnected,
            AdhocNetworkStateChange
        };

        public enum WLAN_NOTIFICATION_CODE_MSM
        {
            Associating = 1,
            Associated,
            Authenticating,
            Connected,
            RoamingStart,
            RoamingEnd,
            RadioStateChange,
            SignalQualityChange,
            Disassociating,
            Disconnected,
            PeerJoin,
            PeerLeave,
            AdapterRemoval,
            AdapterOperationModeChange
        };

        /// <summary>
        /// Fields follow the native notification layout; dataPtr and dataSize describe a payload
        /// whose type depends on the source and code, which OnNotification reads with
        /// PtrToStructure.
        /// </summary>
        public struct WLAN_NOTIFICATION_DATA
        {
            public WLAN_NOTIFICATION_SOURCE notificationSource;
            public int notificationCode;
            public Guid interfaceGuid;
            public int dataSize;
            public IntPtr dataPtr;

            /// <summary>
            /// Boxes the code as the enum matching an exact source match, e.g. source MSM with code
            /// 4 gives WLAN_NOTIFICATION_CODE_MSM.Connected; any other source, including HNWK or
            /// combined flags, returns the raw int.
            /// </summary>
            public object NotificationCode
            {
                get
                {
                    if (notificationSource == WLAN_NOTIFICATION_SOURCE.MSM)
                    {
                        return (WLAN_NOTIFICATION_CODE_MSM)notificationCode;
                    }
                    else if (notificationSource == WLAN_NOTIFICATION_SOURCE.ACM)
                    {
                        return (WLAN_NOTIFICATION_CODE_ACM)notificationCode;
                    }
                    else
                    {
                        return notificationCode;
                    }
                }
            }
        }
        #endregion

        #region wlan hosted network
        /// <summary>
        /// Members are numbered from 0 and passed straight to native calls, so their order must not
        /// change; Start uses the connection-settings member (0).
        /// </summary>
        private enum WLAN_HOSTED_NETWORK_OPCODE
        {
            wlan_hosted_network_opcode_connection_settings,
            wlan_hosted_network_opcode_security_settings,
            wlan_hosted_network_opcode_station_profile,
            wlan_hosted_network_opcode_enable
        }

        /// <summary>
        /// OnNotification compares old and new values of this enum to decide whether the hotspot
        /// started or stopped.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_STATE
        {
            wlan_hosted_network_unavailable,
            wlan_hosted_network_idle,
            wlan_hosted_network_active
        }

        /// <summary>
        /// Payload of a hosted-network state-change notification, read from dataPtr in
        /// OnNotification.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_HOSTED_NETWORK_STATE_CHANGE
        {
            public WLAN_HOSTED_NETWORK_STATE OldState;
            public WLAN_HOSTED_NETWORK_STATE NewState;
            public WLAN_HOSTED_NETWORK_REASON Reason;
        }

        public enum WLAN_HOSTED_NETWORK_PEER_AUTH_STATE
        {
            wlan_hosted_network_peer_state_invalid,
            wlan_hosted_network_peer_state_authenticated
        }

        public struct WLAN_HOSTED_NETWORK_PEER_STATE
        {
            public DOT11_MAC_ADDRESS PeerMacAddress;
            public WLAN_HOSTED_NETWORK_PEER_AUTH_STATE PeerAuthState;
        }

        /// <summary>
        /// Payload of a peer state-change notification; OnNotification looks only at
        /// NewState.PeerAuthState.
        /// </summary>
        public struct WLAN_HOSTED_NETWORK_DATA_PEER_STATE_CHANGE
        {
            public WLAN_HOSTED_NETWORK_PEER_STATE OldState;
            public WLAN_HOSTED_NETWORK_PEER_STATE NewState;
            public WLAN_HOSTED_NETWORK_REASON Reason;
        }

        /// <summary>
        /// Pack = 1 keeps the structure exactly six bytes with no padding, matching a MAC address.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DOT11_MAC_ADDRESS
        {
            public byte one;
            public byte two;
            public byte three;
            public byte four;
            public byte five;
            public byte six;
        }

        /// <summary>
        /// dot11_phy_type_any and dot11_phy_type_fhss are pinned to 1 and 2; the members after them
        /// continue implicitly from 3.
        /// </summary>
        public enum DOT11_PHY_TYPE
        {
            dot11_phy_type_unknown = 0,
            dot11_phy_type_any = dot11_phy_type_unknown + 1, /*dot11_phy_type_first*/
            dot11_phy_type_fhss = dot11_phy_type_unknown + 2,
            dot11_phy_type_dsss,
            dot11_phy_type_irbaseband,
            dot11_phy_type_ofdm,
            dot11_phy_type_hrdsss,
            dot11_phy_type_erp,
            dot11_phy_type_ht,
            dot11_phy_type_IHV_start,
            dot11_phy_type_IHV_end,
        };

        /// <summary>
        /// PeerList is a one-element inline array, so the PtrToStructure copy in GetStatus holds at
        /// most the first peer entry whatever dwNumberOfPeers says.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_HOSTED_NETWORK_STATUS
        {
            public WLAN_HOSTED_NETWORK_STATE_CHANGE HostedNetworkState;
            public Guid IPDeviceID;
            public DOT11_MAC_ADDRESS wlanHostedNetworkBSSID;
            public DOT11_PHY_TYPE dot11PhyType;
            public uint ulChannelFrequency;
            public uint dwNumberOfPeers;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public WLAN_HOSTED_NETWORK_PEER_STATE[] PeerList;
        };

        public enum WLAN_OPCODE_VALUE_TYPE
        {
            wlan_opcode_value_type_query_only = 0,
            wlan_opcode_value_type_set_by_group_policy = 1,
            wlan_opcode_value_type_set_by_user = 2,
            wlan_opcode_value_type_invalid = 3
        };

        /// <summary>
        /// No CharSet is set, so ucSSID is marshalled as a fixed 32-character single-byte buffer
        /// inline in the struct; uSSIDLength carries the real name length.
        /// </summary>
        private struct DOT11_SSID
        {
            public int uSSIDLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string ucSSID;
        };

        /// <summary>
        /// Returned through failReason; a native call can return 0 and still report a reason other
        /// than success, which Initialize and Start check separately.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_REASON
        {
            wlan_hosted_network_reason_success = 0,
            wlan_hosted_network_reason_unspecified = 1,
            wlan_hosted_network_reason_bad_parameters = 2,
            wlan_hosted_network_reason_service_shutting_down = 3,
            wlan_hosted_network_reason_insufficient_resources = 4,
            wlan_hosted_network_reason_elevation_required = 5,
            wlan_hosted_network_reason_read_only = 6,
            wlan_hosted_network_reason_persistence_failed = 7,
            wlan_hosted_network_reason_crypt_error = 8,
            wlan_hosted_network_reason_impersonation = 9,
            wlan_hosted_network_reason_stop_before_start = 10,
            wlan_hosted_network_reason_interface_available = 11,
            wlan_hosted_network_reason_interface_unavailable = 12,
            wlan_hosted_network_reason_miniport_stopped = 13,
            wlan_hosted_network_reason_miniport_started = 14,
            wlan_hosted_network_reason_incompatible_connection_started = 15,
            wlan_hosted_network_reason_incompatible_connection_stopped = 16,
            wlan_hosted_network_reason_user_action = 17,
            wlan_hosted_network_reason_client_abort = 18,
            wlan_hosted_network_reason_ap_start_failed = 19,
            wlan_hosted_network_reason_peer_arrived = 20,
            wlan_hosted_network_reason_peer_departed = 21,
            wlan_hosted_network_reason_peer_timeout = 22,
            wlan_hosted_network_reason_gp_denied = 23,
            wlan_hosted_network_reason_service_unavailable = 24,
            wlan_hosted_network_reason_device_change = 25,
            wlan_hosted_network_reason_properties_change = 26,
            wlan_hosted_network_reason_virtual_station_blocking_use = 27,
            wlan_hosted_network_reason_service_available_on_virtual_station = 28
        }

        /// <summary>
        /// OnNotification switches on these raw values of notificationCode.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_NOTIFICATION_CODE
        {
            wlan_hosted_network_state_change = 0x00001000,
            wlan_hosted_network_peer_state_change = 0x00001001,
            wlan_hosted_network_radio_state_change = 0x00001002
        }

        /// <summary>
        /// Marshalled by Start into unmanaged memory for the connection-settings property: the SSID
        /// followed by the peer limit.
        /// </summary>
        private struct WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS
        {
            public DOT11_SSID hostedNetworkSSID;
            public uint dwMaxNumberOfPeers;
        }
        #endregion

        /// <summary>
        /// Parameterless wrapper used to hand the form's handlers to Invoke.
        /// </summary>
        private delegate void OnHostedNetworkChangeDelegate();

        /// <summary>
        /// Returns 0 on success, the native error code when a native call fails, 1 when settings
        /// initialisation returns 0 but a non-success reason, and 2 on any exception.
        /// </summary>
        public static UInt32 Initialize()
        {
            try
            {
                UInt32 serviceVersion = 0;
                // Cleared here; the real state is learned later through GetStatus or
                // notifications.
                IsRunning = false;

                // Math.Min keeps Substring in range for short names. The 12-character prefix plus
                // at most 19 name characters gives at most 31, which fits the 32-character SSID
                // buffer. For example, "workstation-01" becomes "PC REMOTE - WORKSTATION-01", 26
                // characters.
                string ssidString = PC_REMOTE_SSID + Environment.MachineName.ToUpper().Substring(0, Math.Min(Environment.MachineName.Length, 19));
                ssid = new DOT11_SSID()
                {
                    ucSSID = ssidString,
                    uSSIDLength = ssidString.Length
                };

                // Asks for client version 1 and stores the handle in the shared field; on failure
                // it returns before any registration.
                UInt32 opStatus = WlanOpenHandle(1, IntPtr.Zero, out serviceVersion, out clientHandle);
                if (opStatus != 0)
                {
                    //error case
                    LogHandler.WriteLine("Failed connecting WiFi: " + opStatus);
                    return opStatus;
                }

                notificationCallback = new WLAN_NOTIFICATION_CALLBACK(OnNotification);
                WLAN_NOTIFICATION_SOURCE prevNotifSource;
                // Registers only for hosted-network notifications, so OnNotification sees no ACM
                // or MSM codes from this registration.
                opStatus = WlanRegisterNotification(clientHandle, WLAN_NOTIFICATION_SOURCE.HNWK, true, notificationCallback, IntPtr.Zero, IntPtr.Zero, out prevNotifSource);
                if (opStatus != 0)
                {
                    //error case
                    LogHandler.WriteLine("Failed while registering for WiFi notification: " + opStatus);
                    return opStatus;
                }

                WLAN_HOSTED_NETWORK_REASON failReason;
                // Has two failure channels: a nonzero return code, and a reason written to
                // failReason.
                opStatus = WlanHostedNetworkInitSettings(clientHandle, out failReason, IntPtr.Zero);
                if (opStatus != 0)
                {
                    //error case
                    LogHandler.WriteLine("Failed initializing WiFi: " + opStatus + " failReason: " + failReason);
                    return opStatus;
                }
                // A zero return code with a non-success reason is still treated as failure and
                // mapped to 1.
                if (failReason != WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_success)
                {
                    //error case
                    LogHandler.WriteLine("Failed initializing WiFi settings: " + opStatus + " failReason: " + failReason);
                    return 1;
                }

                return opStatus;
            }
            catch (Exception exp)
            {
                LogHandler.WriteLine("Unexpected error: " + exp);
                return 2;
            }
        }

        /// <summary>
        /// Always clears IsRunning; the stop and close steps run only if Initialize obtained a
        /// handle.
        /// </summary>
        public static void Deinitialize()
        {
            IsRunning = false;

            if (clientHandle != IntPtr.Zero)
            {
                Stop();
                WlanCloseHandle(clientHandle, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Form handlers are run through Invoke so they execute on the form's UI thread rather than
        /// on the thread the native callback uses.
        /// </summary>
        private static void OnNotification(ref WLAN_NOTIFICATION_DATA notifData, IntPtr context)
        {
            // Notifications that arrive before the form reports Initialized are dropped, not
            // queued.
            if (Program.mainForm.Initialized == false)  //not yet created
            {
                return;
            }

            // Codes other than the two hosted-network cases fall through with no action.
            switch (notifData.notificationCode)
            {
                case (int)WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_state_change:
                    // Skips notifications without a payload so PtrToStructure never reads from a
                    // null pointer.
                    if (notifData.dataSize <= 0 || notifData.dataPtr == IntPtr.Zero)
                    {
                        break;
                    }

                    WLAN_HOSTED_NETWORK_STATE_CHANGE stateChange = (WLAN_HOSTED_NETWORK_STATE_CHANGE)Marshal.PtrToStructure(notifData.dataPtr, typeof(WLAN_HOSTED_NETWORK_STATE_CHANGE));
                    // Ignores notifications where the state did not actually change.
                    if (stateChange.OldState == stateChange.NewState)
                    {
                        break;
                    }

                    switch (stateChange.NewState)
                    {
                        // Becoming active from any other state marks the hotspot running and tells
                        // the form it started.
                        case WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active:
                            IsRunning = true;
                            Program.mainForm.Invoke(new OnHostedNetworkChangeDelegate(Program.mainForm.OnHostedNetworkStarted));
                            break;
                        case WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_idle:
                            // Idle counts as a stop only when coming from active; for example,
                            // unavailable to idle does nothing.
                            if (stateChange.OldState != WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active)
                            {
                                break;
                            }
                            IsRunning = false;
                            Program.mainForm.Invoke(new OnHostedNetworkChangeDelegate(Program.mainForm.OnHostedNetworkStopped));
                            break;
                        case WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_unavailable:
                            // Same rule as idle: only active to unavailable is reported as a stop.
                            if (stateChange.OldState != WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active)
                            {
                                break;
                            }
                            IsRunning = false;
                            Program.mainForm.Invoke(new OnHostedNetworkChangeDelegate(Program.mainForm.OnHostedNetworkStopped));
                            break;
                        default:
                            break;
                    }
                    break;

                case (int)WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_peer_state_change:
                    if (notifData.dataSize <= 0 || notifData.dataPtr == IntPtr.Zero)
                    {
                        break;
                    }

                    WLAN_HOSTED_NETWORK_DATA_PEER_STATE_CHANGE peerStateChange = (WLAN_HOSTED_NETWORK_DATA_PEER_STATE_CHANGE)Marshal.PtrToStructure(notifData.dataPtr, typeof(WLAN_HOSTED_NETWORK_DATA_PEER_STATE_CHANGE));
                    // The form is told only that a client connected or disconnected; the peer's
                    // MAC address is not passed on.
                    if (peerStateChange.NewState.PeerAuthState == WLAN_HOSTED_NETWORK_PEER_AUTH_STATE.wlan_hosted_network_peer_state_authenticated)
                    {
                        Program.mainForm.Invoke(new OnHostedNetworkChangeDelegate(Program.mainForm.OnHostedNetworkClientConnected));
                    }
                    else if (peerStateChange.NewState.PeerAuthState == WLAN_HOSTED_NETWORK_PEER_AUTH_STATE.wlan_hosted_network_peer_state_invalid)
                    {
                        Program.mainForm.Invoke(new OnHostedNetworkChangeDelegate(Program.mainForm.OnHostedNetworkClientDisconnected));
                    }
                    break;
            }
        }

        /// <summary>
        /// isSupported is true exactly when the status query succeeds; isRunning is true only if
        /// the new state is active. On failure both stay false and IsRunning is left unchanged.
        /// </summary>
        public static void GetStatus(out Boolean isSupported, out Boolean isRunning)
        {
            isSupported = false;
            isRunning = false;

            IntPtr pHostedNetworkStatus;
            uint opStatus = WlanHostedNetworkQueryStatus(clientHandle, out pHostedNetworkStatus, IntPtr.Zero);
            if (opStatus != 0)
            {
                LogHandler.WriteLine("Failed querying WiFi: " + opStatus);
                isSupported = false;
                return;
            }
            isSupported = true;
            // The WLAN service allocates the status; it is copied and then freed.
            WLAN_HOSTED_NETWORK_STATUS hostedNetworkStatus = (WLAN_HOSTED_NETWORK_STATUS)Marshal.PtrToStructure(pHostedNetworkStatus, typeof(WLAN_HOSTED_NETWORK_STATUS));
            WlanFreeMemory(pHostedNetworkStatus);

            LogHandler.WriteLineVerbose("WiFi state: " + hostedNetworkStatus.HostedNetworkState.NewState);
            // Updates the shared IsRunning as well as the out parameter, so later readers see the
            // queried state.
            IsRunning = (hostedNetworkStatus.HostedNetworkState.NewState == WLAN_HOSTED_NETWORK_STATE.wlan_hosted_network_active);
            isRunning = IsRunning;
        }

        /// <summary>
        /// Written by Initialize, Deinitialize, GetStatus and OnNotification, so it reflects
        /// whichever of them ran last.
        /// </summary>
        public static Boolean IsRunning { get; set; }

        /// <summary>
        /// Returns a status text for display. "Starting.." only means the request was accepted; the
        /// running state arrives later through OnNotification. The steps run in order (key, SSID,
        /// start), and the first failure returns at once, leaving earlier steps applied.
        /// </summary>
        public static String Start(String key)
        {
            // Sets the key as a persistent passphrase; the length counts the terminator, so
            // "secret12" is sent with length 9.
            uint opStatus = WlanHostedNetworkSetSecondaryKey(clientHandle, (uint)(key.Length + 1), key, true, true, IntPtr.Zero, IntPtr.Zero);
            if (opStatus != 0)
            {
                LogHandler.WriteLine("Failed setting key: " + opStatus);
                return "Failed setting key";
            }

            WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS connSettings = new WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS();
            connSettings.hostedNetworkSSID = ssid;
            connSettings.dwMaxNumberOfPeers = 10; //hardcode, currently always 10
            // The native call needs the settings in unmanaged memory, so the struct is copied into
            // a buffer sized by Marshal.SizeOf.
            IntPtr ptrConnSettings = Marshal.AllocHGlobal(Marshal.SizeOf(connSettings));
            // fDeleteOld is false because the freshly allocated buffer holds no earlier structure
            // to release.
            Marshal.StructureToPtr(connSettings, ptrConnSettings, false);
            opStatus = WlanHostedNetworkSetProperty(clientHandle, WLAN_HOSTED_NETWORK_OPCODE.wlan_hosted_network_opcode_connection_settings, (uint)Marshal.SizeOf(connSettings), ptrConnSettings, IntPtr.Zero, IntPtr.Zero);
            // Freed before opStatus is checked, so the buffer is released on both the success and
            // failure paths.
            Marshal.FreeHGlobal(ptrConnSettings);
            if (opStatus != 0)
            {
                LogHandler.WriteLine("Failed setting SSID: " + opStatus);
                return "Failed setting SSID";
            }

            WLAN_HOSTED_NETWORK_REASON failReason;
            opStatus = WlanHostedNetworkStartUsing(clientHandle, out failReason, IntPtr.Zero);
            // This one status code is checked before the general nonzero test so it gets the
            // descriptive message instead of the generic one.
            if (opStatus == 0x139F)
            {
                LogHandler.WriteLine("Failed: Either WiFi card does not support virtualization (old WiFi card/driver), or Domain network administrator has blocked this feature on PC");
                return "Failed: Either WiFi card does not support virtualization (old WiFi card/driver), or Domain network administrator has blocked this feature on PC";
            }
            if (opStatus != 0)
            {
                LogHandler.WriteLine("Failed starting hotspot: " + opStatus);
                return "Failed starting hotspot";
            }

            // The start call can return 0 yet report a non-success reason; that reason's name is
            // returned to the caller.
            if (failReason == WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_success)
            {
                return "Starting..";
            }
            else
            {
                return "Failed, reason: " + failReason;
            }
        }

        /// <summary>
        /// Both calls are always attempted, even when the first fails; failures are only logged,
        /// and nothing is returned to the caller.
        /// </summary>
        public static void Stop()
        {
            WLAN_HOSTED_NETWORK_REASON failReason;
            uint opStatus = WlanHostedNetworkStopUsing(clientHandle, out failReason, IntPtr.Zero);
            if (opStatus != 0)
            {
                LogHandler.WriteLine("Failed stopping hotspot: " + opStatus);
            }

            opStatus = WlanHostedNetworkForceStop(clientHandle, out failReason, IntPtr.Zero);
            if (opStatus != 0)
            {
                LogHandler.WriteLine("Failed stopping hotspot (forced): " + opStatus);
            }
        }
    }
}
