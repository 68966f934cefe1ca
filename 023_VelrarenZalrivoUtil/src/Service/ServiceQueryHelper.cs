/*
 * Reads a Windows service's configuration from the service control manager and resolves account
 * names to SIDs, using advapi32 through P/Invoke. GetServiceInfo opens the local SCM and then the
 * named service for query access. It calls QueryServiceConfig once with an empty buffer to learn
 * the required size, calls it again to fill a buffer of that size, and copies the native record
 * into the managed ServiceInfo. GetServiceLogonSID uses the same probe-then-fill pattern with
 * LookupAccountName and returns null when the lookup fails. ServiceAccountInfo calls both to
 * classify a service's logon account.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.ComponentModel;

namespace Velraren.Zalrivo.Util.Service
{
    public class ServiceQueryHelper
    {
        // http://pinvoke.net/default.aspx/advapi32.queryserviceconfig

        public struct ServiceInfo
        {
            public Int32 serviceType;
            public Int32 startType;
            public Int32 errorControl;
            public string binaryPathName;
            public string loadOrderGroup;
            public Int32 tagID;
            public string dependencies;
            public string startName;
            public string displayName;
        }

        /// <summary>
        /// Mirrors the native QUERY_SERVICE_CONFIG layout field by field, with the string fields as
        /// pointers into the caller's buffer. PtrToStructure maps the fields in declaration order,
        /// so that order must stay as it is.
        /// </summary>
        private struct QueryServiceConfigStruct
        {
            public Int32 serviceType;
            public Int32 startType;
            public Int32 errorControl;
            public IntPtr binaryPathName;
            public IntPtr loadOrderGroup;
            public Int32 tagID;
            public IntPtr dependencies;
            public IntPtr startName;
            public IntPtr displayName;
        }

        private const int SERVICE_NO_CHANGE = 0xFFFF;

        /// <summary>
        /// Access rights passed to OpenService; GetServiceInfo asks only for QUERY_CONFIG.
        /// </summary>
        private enum ServiceAccess : int
        {
            QUERY_CONFIG = 0x0001,
            CHANGE_CONFIG = 0x0002,
        }

        private enum SCManagerAccess : int
        {
            /// <summary>
            /// Access mask passed to OpenSCManager when GetServiceInfo opens the manager.
            /// </summary>
            GENERIC_ALL = 0x10000000,
        }

        // http://pinvoke.net/default.aspx/advapi32.openscmanager
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManager", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr OpenSCManager(
            [MarshalAs(UnmanagedType.LPTStr)] string machineName,
            [MarshalAs(UnmanagedType.LPTStr)] string databaseName,
            int desiredAccess);

        // http://pinvoke.net/default.aspx/advapi32.openservice
        [DllImport("advapi32.dll", EntryPoint = "OpenService", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr OpenService(
            IntPtr scManager,
            [MarshalAs(UnmanagedType.LPTStr)] string serviceName,
            int desiredAccess);

        // http://pinvoke.net/default.aspx/advapi32.queryserviceconfig
        [DllImport("advapi32.dll", EntryPoint = "QueryServiceConfig", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int QueryServiceConfig(
            IntPtr service,
            IntPtr queryServiceConfig,
            int bufferSize,
            ref int bytesNeeded);

        // http://pinvoke.net/default.aspx/advapi32.LookupAccountName
        [DllImport("advapi32.dll", EntryPoint = "LookupAccountName", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool LookupAccountName(
            string lpSystemName,
            string lpAccountName,
            [MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
            ref uint cbSid,
            StringBuilder ReferencedDomainName,
            ref uint cchReferencedDomainName,
            out SID_NAME_USE peUse);

        /// <summary>
        /// NO_ERROR marks success, and the other two codes make GetServiceLogonSID retry with
        /// buffers sized from the values the first call wrote back; 122 means the supplied buffers
        /// were too small.
        /// </summary>
        private const int NO_ERROR = 0;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;
        private const int ERROR_INVALID_FLAGS = 1004;

        /// <summary>
        /// Account kind reported by LookupAccountName; the values start at 1 and continue in order.
        /// </summary>
        private enum SID_NAME_USE : int
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        // http://www.pinvoke.net/default.aspx/advapi32/ConvertSidToStringSid.html
        // converts a System.Security.Principal.SecurityIdentifier object to self-relative security identifier (SID) in string format. 
        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa379571%28v=vs.85%29.aspx
        [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool ConvertSidToStringSid(
            [MarshalAs(UnmanagedType.LPArray)] byte[] pSID,
            out IntPtr ptrSid);

        // http://pinvoke.net/default.aspx/kernel32/LocalFree.html
        [DllImport("kernel32.dll")]
        static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// Returns service Info for a specific windows service
        /// </summary>
        /// <param name="ServiceName">Name of service</param>
        public static ServiceInfo GetServiceInfo(string ServiceName)
        {
            // A null or empty name is rejected before any handle is opened.
            if (String.IsNullOrEmpty(ServiceName))
                throw (new System.ArgumentException("ServiceName must contain a valid service name."));

            // "." names the local machine, and a null database name selects the default active
            // services database.
            var SCMHandle = ServiceQueryHelper.OpenSCManager(".", null, (int)SCManagerAccess.GENERIC_ALL);
            if (SCMHandle == IntPtr.Zero)
                throw (new System.ComponentModel.Win32Exception());

            var ServiceHandle = ServiceQueryHelper.OpenService(SCMHandle, ServiceName, (int)ServiceAccess.QUERY_CONFIG);

            // A service that cannot be opened, such as one with an unknown name, shows up here as
            // NullReferenceException rather than Win32Exception.
            if (ServiceHandle == IntPtr.Zero)
                throw (new System.NullReferenceException());

            // The probe call below overwrites this value with the number of bytes the full record
            // needs.
            int dwBytesNeeded = 0x5;

            QueryServiceConfigStruct oQueryServiceConfigStruct = new QueryServiceConfigStruct();
            IntPtr pQueryServiceConfig = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(0);
            // Probe call with a zero-length buffer: it is expected to fail and to report the
            // required size in dwBytesNeeded.
            int bRet = ServiceQueryHelper.QueryServiceConfig(ServiceHandle, pQueryServiceConfig, 0, ref dwBytesNeeded);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pQueryServiceConfig);

            // Because the probe is expected to fail, only a failure that also reports no required
            // size is treated as an error.
            if (bRet == 0 && dwBytesNeeded == 0)
                throw (new System.ComponentModel.Win32Exception());

            // The allocation uses exactly the reported size, so the strings the record points to
            // fit in the same block as the fixed fields.
            pQueryServiceConfig = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(dwBytesNeeded);
            bRet = ServiceQueryHelper.QueryServiceConfig(ServiceHandle, pQueryServiceConfig, dwBytesNeeded, ref dwBytesNeeded);

            // A failure of this second, fully sized call is treated as a real error and raised
            // with the last Win32 error code.
            if (bRet == 0)
                throw (new System.ComponentModel.Win32Exception());

            oQueryServiceConfigStruct.binaryPathName = System.IntPtr.Zero;
            oQueryServiceConfigStruct.dependencies = System.IntPtr.Zero;
            oQueryServiceConfigStruct.displayName = System.IntPtr.Zero;
            oQueryServiceConfigStruct.loadOrderGroup = System.IntPtr.Zero;
            oQueryServiceConfigStruct.startName = System.IntPtr.Zero;

            // Copies the fixed-size header out of the unmanaged buffer into the managed mirror
            // struct.
            oQueryServiceConfigStruct = (QueryServiceConfigStruct)
                                         System.Runtime.InteropServices.Marshal.PtrToStructure(pQueryServiceConfig,
                                             typeof(QueryServiceConfigStruct));

            // The struct's strings point into the buffer, so it is freed once they are read.
            ServiceInfo oServiceInfo = new ServiceInfo
            {
                binaryPathName = System.Runtime.InteropServices.Marshal.PtrToStringAuto(oQueryServiceConfigStruct.binaryPathName),


                dependencies = System.Runtime.InteropServices.Marshal.PtrToStringAuto(oQueryServiceConfigStruct.dependencies),


                displayName = System.Runtime.InteropServices.Marshal.PtrToStringAuto(oQueryServiceConfigStruct.displayName),


                loadOrderGroup = System.Runtime.InteropServices.Marshal.PtrToStringAuto(oQueryServiceConfigStruct.loadOrderGroup),


                startName = System.Runtime.InteropServices.Marshal.PtrToStringAuto(oQueryServiceConfigStruct.startName),

                errorControl = oQueryServiceConfigStruct.errorControl,
                serviceType = oQueryServiceConfigStruct.serviceType,
                startType = oQueryServiceConfigStruct.startType,
                tagID = oQueryServiceConfigStruct.tagID
            };
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pQueryServiceConfig);

            return oServiceInfo;

        }


        /// <summary>
        /// Return the SecurityIdentifier of the specific service user account
        /// </summary>
        /// <param name="accountName">the service account name, such as "NT AUTHORITY\LocalService"</param> 
        /// <returns>SecurityIdentifier</returns>
        public static SecurityIdentifier GetServiceLogonSID(string accountName)
        {
            // Starts with a null SID buffer and zero sizes, so the first lookup fails and reports
            // the sizes it needs.
            byte[] byteArray = null;
            uint intSidSize = 0;
            StringBuilder strDomainName = new StringBuilder();
            // StringBuilder's default capacity, 16, is passed as the domain buffer length for the
            // first attempt.
            uint intDomainNameSize = (uint)strDomainName.Capacity;
            SID_NAME_USE udtSidUse;

            int intError = 0;

            if (LookupAccountName(null, accountName, byteArray, ref intSidSize, strDomainName, ref intDomainNameSize, out udtSidUse) == false)
            {
                intError = Marshal.GetLastWin32Error();
                if (intError == ERROR_INSUFFICIENT_BUFFER || intError == ERROR_INVALID_FLAGS)
                {
                    byteArray = new byte[intSidSize];
                    // Grows the builder so it can hold a domain name of the length the first call
                    // reported.
                    strDomainName.EnsureCapacity((int)intDomainNameSize);
                    // Reset, so that a successful second call reads as success in the check below.
                    intError = 0;
                    if (LookupAccountName(null, accountName, byteArray, ref intSidSize, strDomainName, ref intDomainNameSize, out udtSidUse) == false)
                    {
                        intError = Marshal.GetLastWin32Error();
                    }
                }
            }

            if (intError == NO_ERROR)
            {
                // Parses the binary SID from offset 0 of the buffer that the second call filled.
                return new SecurityIdentifier(byteArray, 0);
            }

            // If there is an error like invalid account name, just return null SID
            return null;
        }

    }
}
