/*
 * Lists the Terminal Services sessions on a target machine and logs them off, calling wtsapi32
 * through P/Invoke. GetUserListData rebuilds the cached listOfUser by enumerating sessions and
 * querying each one's user and client name, then returns a copy. KillSessions works from that
 * cached list, so GetUserListData must run first or nothing is logged off. Each operation opens
 * its own server handle with WTSOpenServer and closes it in a finally block.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NAnt.Core;

namespace VBECSPatch.Tasks.TermSrv
{
    public class TSManager
    {
        /// <summary>
        /// Members have no explicit values, so their order sets the numeric codes passed to the
        /// native call and must not change.
        /// </summary>
        enum WTSInfoClass
        {
            WTSInitialProgram,
            WTSApplicationName,
            WTSWorkingDirectory,
            WTSOEMId,
            WTSSessionId,
            WTSUserName,
            WTSWinStationName,
            WTSDomainName,
            WTSConnectState,
            WTSClientBuildNumber,
            WTSClientName,
            WTSClientDirectory,
            WTSClientProductId,
            WTSClientHardwareId,
            WTSClientAddress,
            WTSClientDisplay,
            WTSClientProtocolType
        }
        struct WTS_CLIENT_ADDRESS
        {
            public uint AddressFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] Address;
        };
        struct WTS_CLIENT_DISPLAY
        {
            public uint HorizontalResolution;
            public uint VerticalResolution;
            public uint ColorDepth;
        }
        enum WTS_CONFIG_CLASS
        {
            WTSUserConfigInitialProgram,
            WTSUserConfigWorkingDirectory,
            WTSUserConfigfInheritInitialProgram,
            WTSUserConfigfAllowLogonTerminalServer,
            WTSUserConfigTimeoutSettingsConnections,
            WTSUserConfigTimeoutSettingsDisconnections,
            WTSUserConfigTimeoutSettingsIdle,
            WTSUserConfigfDeviceClientDrives,
            WTSUserConfigfDeviceClientPrinters,
            WTSUserConfigfDeviceClientDefaultPrinter,
            WTSUserConfigBrokenTimeoutSettings,
            WTSUserConfigReconnectSettings,
            WTSUserConfigModemCallbackSettings,
            WTSUserConfigModemCallbackPhoneNumber,
            WTSUserConfigShadowingSettings,
            WTSUserConfigTerminalServerProfilePath,
            WTSUserConfigTerminalServerHomeDir,
            WTSUserConfigTerminalServerHomeDirDrive,
            WTSUserConfigfTerminalServerRemoteHomeDir
        }
        /// <summary>
        /// State values are read straight from native memory, so the member order decides which
        /// name each number maps to. The name from ToString becomes UserInfo.ConnectionState.
        /// </summary>
        enum WTS_CONNECTSTATE_CLASS
        {
            WTSActive,
            WTSConnected,
            WTSConnectQuery,
            WTSShadow,
            WTSDisconnected,
            WTSIdle,
            WTSListen,
            WTSReset,
            WTSDown,
            WTSInit
        };
        /// <summary>
        /// Field order and types mirror the native session record so that PtrToStructure can read
        /// it; the string field is marshaled from a character pointer.
        /// </summary>
        struct WTS_SESSION_INFO
        {
            public uint SessionId;
            public string pWinStationName;
            public WTS_CONNECTSTATE_CLASS State;
        }

        /// <summary>
        /// The call returns an int, where zero means the logoff failed; KillSessions turns that
        /// into an exception.
        /// </summary>
        [DllImport("wtsapi32.dll", CallingConvention = CallingConvention.StdCall)]
        static private extern int WTSLogoffSession(
            IntPtr hServer,
            uint sessionId,
            bool bWait);
        [DllImport("wtsapi32.dll", CallingConvention = CallingConvention.StdCall)]
        static private extern void WTSFreeMemory(IntPtr ppBuffer);
        /// <summary>
        /// No CharSet is given, so the import uses ANSI, which is why the results are read with
        /// PtrToStringAnsi.
        /// </summary>
        [DllImport("wtsapi32.dll", CallingConvention = CallingConvention.StdCall)]
        static private extern bool WTSQuerySessionInformation(
            IntPtr hServer,
            uint sessionId,
            WTSInfoClass WTSInfoClass,
            out IntPtr ppBuffer,
            out uint pBytesReturned);
        [DllImport("wtsapi32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        static private extern bool WTSEnumerateSessions(
             IntPtr hServer,
             int reserved,
             int version,
             out IntPtr ppBuffer,
             out uint pBytesReturned
         );
        [DllImport("wtsapi32.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern bool WTSQueryUserConfig(
        IntPtr pServerName,
        IntPtr pUserName,
        WTS_CONFIG_CLASS WTSInfoClass,
        out IntPtr ppBuffer,
        out uint pBytesReturned
         );
        [DllImport("wtsapi32.dll", EntryPoint = "WTSQueryUserConfig", CallingConvention = CallingConvention.Cdecl)]
        static private extern bool WTSEnumerateServers(
         IntPtr pDomainName,
         uint Reserved,
         uint Version,
         out IntPtr ppServerInfo,
         out uint pCount
         );

        /// <summary>
        /// Nothing is contacted here. The machine name is used each time an operation opens a
        /// server handle, and parent_task_ is used only for logging.
        /// </summary>
        public TSManager(string target_machine, NAnt.Core.Task parent_task)
        {
            target_machine_ = target_machine;
            parent_task_ = parent_task;
        }

        /// <summary>
        /// Returns an empty string when the query fails; the native buffer is released with
        /// WTSFreeMemory after its contents are copied.
        /// </summary>
        private string GetTSUserName(uint sessionID, IntPtr hServer)
        {
            IntPtr ptrValue ;
            uint returned;
            string user_name = "";

            if (WTSQuerySessionInformation(
                hServer,
                sessionID,
                WTSInfoClass.WTSUserName,
                out ptrValue,
                out returned))
                user_name = Marshal.PtrToStringAnsi(ptrValue);
            WTSFreeMemory(ptrValue);
            return user_name;
        }

        /// <summary>
        /// Uses the same query pattern as GetTSUserName but asks for the client name; the result is
        /// empty on failure.
        /// </summary>
        private string GetTSClientName(uint sessionID, IntPtr hServer)
        {
            IntPtr ptrValue;
            uint returned;
            string user_name = "";

            if (WTSQuerySessionInformation(
                hServer,
                sessionID,
                WTSInfoClass.WTSClientName,
                out ptrValue,
                out returned))
                user_name = Marshal.PtrToStringAnsi(ptrValue);
            WTSFreeMemory(ptrValue);
            return user_name;
        }

        /// <summary>
        /// Appends one UserInfo per session to listOfUser without clearing it first;
        /// GetUserListData does the clearing.
        /// </summary>
        private void UpDateAllUserInformation()
        {
            IntPtr hServer = new IntPtr(0);
            hServer = WTSOpenServer(target_machine_);
            // A zero handle means the server could not be opened, and the Win32 error is formatted
            // into Code_1010.
            if (hServer == IntPtr.Zero) throw new ApplicationException(
                string.Format(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1010"),
                                Marshal.GetLastWin32Error()));
          
            try {
                UserInfo user_info = new UserInfo();
            IntPtr ptrValue = IntPtr.Zero;
            uint count; 
            // Reserved must be 0 and version must be 1 for this API. On success, ptrValue points
            // to count consecutive session records.
            if (!WTSEnumerateSessions(
                hServer,0,1, out ptrValue, out count))
                throw new ApplicationException(string.Format(
                    "WTSEnumerateSessions failed with error {0}", Marshal.GetLastWin32Error()));
            WTS_SESSION_INFO[] session_info = new WTS_SESSION_INFO[count];
            WTS_SESSION_INFO wts_session_info = new WTS_SESSION_INFO();
            Type wts_session_info_type = typeof(WTS_SESSION_INFO);  
            // The unmanaged record size is the stride between entries. For example, if it were 24,
            // entry i = 2 would be read at the buffer address plus 48.
            int DataSize = Marshal.SizeOf(wts_session_info_type);
            int sessions = (int)count;
            long globalOffsetValue = ptrValue.ToInt64();

            for (int i = 0; i < sessions; i++) {
                session_info[i] = (WTS_SESSION_INFO) Marshal.PtrToStructure(
                    (IntPtr)globalOffsetValue,wts_session_info_type);
                globalOffsetValue = globalOffsetValue + DataSize ;
                // user_info is a scratch object: it is filled, copied into the list through the
                // copy constructor, then cleared, so list entries never share one instance.
                user_info.SessionID = session_info[i].SessionId;
                user_info.ConnectionState = session_info[i].State.ToString();
                user_info.UserName = GetTSUserName(session_info[i].SessionId,hServer);
                user_info.ClientName = GetTSClientName(session_info[i].SessionId, hServer);
                listOfUser.Add(new UserInfo(user_info));
                user_info.Clear();
            }
            // The enumeration buffer is freed after the loop, because PtrToStructure has already
            // copied each record into managed memory.
            WTSFreeMemory(ptrValue);
            } finally {
                WTSCloseServer(hServer);
            }
        }

        /// <summary>
        /// The list is cleared first so repeated calls do not pile up sessions. A new ArrayList is
        /// returned so callers cannot add or remove entries in the cached list that KillSessions
        /// reads.
        /// </summary>
        public ArrayList GetUserListData()
        {
            listOfUser.Clear();
            UpDateAllUserInformation();
            return new ArrayList(listOfUser);
        }

        /// <summary>
        /// Logs off every cached session except exclude_session_id and those that UserInfo.isSystem
        /// reports as system. It throws on the first failed logoff, so later sessions are left
        /// untouched.
        /// </summary>
        public void KillSessions(int exclude_session_id)
        {
            IntPtr hServer = new IntPtr(0);
            hServer = WTSOpenServer(target_machine_);
            if (hServer == IntPtr.Zero) throw new ApplicationException(
                string.Format(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1010"),
                                Marshal.GetLastWin32Error()));

            try {
                foreach (UserInfo user_info in listOfUser) {
                    if ((exclude_session_id == user_info.SessionID) || user_info.isSystem()) continue;
                    
                    parent_task_.Log(Level.Info, "killing " + user_info.SessionID.ToString() + " session");
                    
                    // Passing bWait as true makes each call wait until the session is logged off
                    // before the loop moves on.
                    if (WTSLogoffSession(hServer, Convert.ToUInt32(user_info.SessionID), true) == 0)
                        throw new ApplicationException(string.Format(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1011"),
                            Marshal.GetLastWin32Error()));
                }
            } finally {
                WTSCloseServer(hServer);
            }
        }

        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on current Windows, and SetLastError lets
        /// Code_1010 include the error code.
        /// </summary>
        [DllImport("wtsapi32.dll", SetLastError = true, CharSet = CharSet.Auto )]
        private static extern IntPtr WTSOpenServer(string pServerName);
        [DllImport("wtsapi32.dll")]
        private static extern void WTSCloseServer(IntPtr hServer);

        private NAnt.Core.Task parent_task_ = null;
        private string target_machine_ = string.Empty;
        /// <summary>
        /// Holds the sessions from the last GetUserListData call; KillSessions acts on these, not
        /// on a fresh enumeration.
        /// </summary>
        private ArrayList listOfUser = new ArrayList();
    }
}
