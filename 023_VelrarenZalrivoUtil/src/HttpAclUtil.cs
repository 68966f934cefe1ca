/*
 * Registers or removes HTTP.sys settings through the Windows HTTP Server API. There are two kinds:
 * a URL reservation that grants access by an SDDL string, and a binding of a certificate hash to a
 * port on every IPv4 address. Both public methods initialize the API in configuration mode and
 * marshal a key-plus-parameter struct into one unmanaged block. They then delete any entry with
 * that key and either report the delete's result or write the new entry, and finally free the
 * block and terminate the API. Nonzero statuses become exceptions through GetException.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using Velraren.Zalrivo.Util.Service;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// helper class to Bind a SSL certificate and acl for the listening URI (see netsh http sslcert).
    /// </summary>
    /// <remarks>
    /// http://www.pinvoke.net/default.aspx/httpapi/HttpInitialize.html
    /// http://www.pinvoke.net/default.aspx/httpapi/HttpSetServiceConfiguration.html
    /// http://www.pinvoke.net/default.aspx/httpapi/HttpDeleteServiceConfiguration.html
    /// http://www.pinvoke.net/default.aspx/httpapi/HttpTerminate.html
    /// http://www.pinvoke.net/default.aspx/Enums/WinError.HRESULT_FROM_WIN32.html
    /// </remarks>
    public class HttpAclUtil
    {
        #region healpers
        private static int NOERROR = 0;
        private static int ERROR_ALREADY_EXISTS = 183;

        /// <summary>
        /// Sequential layout keeps the two 16-bit fields in major-then-minor order, as the native
        /// version struct expects. It is passed by value to HttpInitialize, and both methods ask
        /// for version 1.0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)] //AS IS
        private struct HTTPAPI_VERSION
        {
            private short Major;
            private short Minor;

            public HTTPAPI_VERSION(short maj, short min)
            {
                Major = maj;
                Minor = min;
            }
        }

        private const string HTTP_API = "httpapi.dll";
        /// <summary>
        /// Passed to HttpInitialize and again to HttpTerminate, so each initialize in configuration
        /// mode is paired with a terminate carrying the same flag.
        /// </summary>
        public const uint HTTP_INITIALIZE_CONFIG = 0x00000002;

        /// <summary>
        /// Values follow declaration order (IPListenList 0, SSLCertInfo 1, UrlAclInfo 2) and are
        /// sent as the native configuration id, so inserting or reordering members changes which
        /// setting a call touches.
        /// </summary>
        private enum HTTP_SERVICE_CONFIG_ID : int
        {
            HttpServiceConfigIPListenList,
            HttpServiceConfigSSLCertInfo,
            HttpServiceConfigUrlAclInfo,
            HttpServiceConfigMax
        }
        #endregion

        #region BindCertificate declarations
        // http://msdn.microsoft.com/en-us/library/ms751281.aspx 
        public const uint HTTP_SERVICE_CONFIG_SSL_FLAG_USE_DS_MAPPER = 0x00000001;
        public const uint HTTP_SERVICE_CONFIG_SSL_FLAG_NEGOTIATE_CLIENT_CERT = 0x00000002;
        public const uint HTTP_SERVICE_CONFIG_SSL_FLAG_NO_RAW_FILTER = 0x00000004;

        /// <summary>
        /// Key of a certificate binding: a pointer to a serialized socket address, which
        /// BindCertificate aims at a pinned byte array.
        /// </summary>
        public struct HTTP_SERVICE_CONFIG_SSL_KEY
        {
            public IntPtr pIpPort;
        };

        /// <summary>
        /// Field order and types mirror the native parameter block under sequential layout. The
        /// string fields are marshalled as pointers to UTF-16 copies that StructureToPtr writes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
#pragma warning disable 649
        // ReSharper disable once UnassignedField.Local
        private struct HTTP_SERVICE_CONFIG_SSL_PARAM
        {
            public Int32 SslHashLength;
            public IntPtr pSslHash;
            public Guid AppId;
            [MarshalAs(UnmanagedType.LPWStr)] public string pSslCertStoreName;
            public UInt32 DefaultCertCheckMode;
            public Int32 DefaultRevocationFreshnessTime;
            public Int32 DefaultRevocationUrlRetrievalTimeout;
            [MarshalAs(UnmanagedType.LPWStr)] public string pDefaultSslCtlIdentifier;
            [MarshalAs(UnmanagedType.LPWStr)] public string pDefaultSslCtlStoreName;
            public UInt32 DefaultFlags;
        };
        /// <summary>
        /// Key followed by parameters, marshalled as one block whose Marshal.SizeOf is passed as
        /// the configuration length.
        /// </summary>
        private struct HTTP_SERVICE_CONFIG_SSL_SET
        {
            public HTTP_SERVICE_CONFIG_SSL_KEY Key;
            public HTTP_SERVICE_CONFIG_SSL_PARAM Param;
        };

        /// <summary>
        /// ExactSpelling binds to this export name without trying A- or W-suffixed variants. The
        /// int result is a Win32 status, 0 on success.
        /// </summary>
        [DllImport(HTTP_API, ExactSpelling = true)]
        private static extern int HttpSetServiceConfiguration(
            IntPtr mustBeZero,
            HTTP_SERVICE_CONFIG_ID configID,
            IntPtr configInfo,
            int configInfoLength,
            IntPtr mustBeZero2
            );

        [DllImport(HTTP_API, ExactSpelling = true)]
        private static extern int HttpDeleteServiceConfiguration(
            IntPtr mustBeZero,
            HTTP_SERVICE_CONFIG_ID configID,
            [In] IntPtr configInfo,
            int configInfoLength,
            IntPtr mustBeZero2
            );

        [DllImport(HTTP_API)]
        private static extern int HttpInitialize(
            HTTPAPI_VERSION version,
            uint flags,
            IntPtr mustBeZero);

        [DllImport(HTTP_API)]
        private static extern int HttpTerminate(
            uint flags,
            IntPtr mustBeZero);
#pragma warning restore 649
        #endregion

        #region acl
        private struct HTTP_SERVICE_CONFIG_URLACL_KEY
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string UrlPrefix;
        }

        private struct HTTP_SERVICE_CONFIG_URLACL_PARAM
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string Sddl;
        };
        private struct HTTP_SERVICE_CONFIG_URLACL_SET
        {
            public HTTP_SERVICE_CONFIG_URLACL_KEY Key;
            public HTTP_SERVICE_CONFIG_URLACL_PARAM Param;
        };
        /// <summary>
        /// Replaces or removes the reservation for urlPrefix, and the delete always runs first.
        /// When adding, the delete's status is ignored, so a missing reservation does not block the
        /// add and an existing one is replaced with the new SDDL. When removing, a failed delete,
        /// such as for a prefix with no reservation, throws.
        /// </summary>
        public static void ModifyReservation(string urlPrefix, bool removeReservation, IServiceAccountInfo serviceAccountInfo)
        {
            // Initialize HTTP server
            HTTPAPI_VERSION version = new HTTPAPI_VERSION(1, 0);
            int httpApi;
            try
            {
                httpApi = HttpInitialize(version, HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
            }
            catch (DllNotFoundException)
            {
                // A host without Windows' HTTP Server API (Mono elsewhere) keeps no URL
                // reservations, so there is nothing to reserve or remove.
                return;
            }
            if (httpApi != NOERROR)
                throw GetException("HttpInitialize", httpApi);

            // Read before the unmanaged block is allocated, so an exception here leaves no block
            // to free.
            string stringSDDL = serviceAccountInfo.GetStringSDDL();

            // Initialize HTTP_SERVICE_CONFIG_URLACL_SET data structure
            HTTP_SERVICE_CONFIG_URLACL_SET httpSrvConfigInfoACLSet = new HTTP_SERVICE_CONFIG_URLACL_SET();
            httpSrvConfigInfoACLSet.Key.UrlPrefix = urlPrefix; //"http://*:12222/"
            httpSrvConfigInfoACLSet.Param.Sddl = stringSDDL; //string of form "D:(A;;GX;;;S-1-1-0)"

            int configInfoBufferSize = Marshal.SizeOf(typeof(HTTP_SERVICE_CONFIG_URLACL_SET));
            IntPtr ptrConfigInfo = Marshal.AllocCoTaskMem(configInfoBufferSize);
            // fDeleteOld is false because the block is freshly allocated. The marshaller writes
            // the prefix and SDDL as unmanaged UTF-16 strings that the block points to.
            Marshal.StructureToPtr(httpSrvConfigInfoACLSet, ptrConfigInfo, false);

            try
            {
                // Delete and set take the same block, so the existing reservation is matched by
                // the key's URL prefix.
                httpApi = HttpDeleteServiceConfiguration(
                          IntPtr.Zero,
                          HTTP_SERVICE_CONFIG_ID.HttpServiceConfigUrlAclInfo,
                          ptrConfigInfo,
                          Marshal.SizeOf(typeof(HTTP_SERVICE_CONFIG_URLACL_SET)),
                          IntPtr.Zero);

                if (removeReservation)
                {
                    if (httpApi != 0)
                        throw GetException("HttpDeleteServiceConfiguration", httpApi);

                    return;
                }


                httpApi = HttpSetServiceConfiguration(
                    IntPtr.Zero,
                    HTTP_SERVICE_CONFIG_ID.HttpServiceConfigUrlAclInfo,
                    ptrConfigInfo,
                    Marshal.SizeOf(typeof(HTTP_SERVICE_CONFIG_URLACL_SET)),
                    IntPtr.Zero);

                if (httpApi != 0)
                    throw GetException("HttpSetServiceConfiguration", httpApi);

            }
            finally
            {
                // Runs after success, after the early return on removal and after an exception. An
                // exception thrown here replaces any exception already leaving the try block.
                Marshal.FreeCoTaskMem(ptrConfigInfo);

                httpApi = HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
                if (httpApi != 0)
                    throw GetException("HttpTerminate", httpApi);
            }
        }
        #endregion

        /// <summary>
        /// Binds the certificate whose hash bytes are certHash, from the store named "My", to port
        /// on the IPv4 wildcard address, or removes that binding when remove is true.
        /// Delete-then-set works as in ModifyReservation: an add replaces any existing binding for
        /// the port, while a remove throws if the delete fails. Each add registers a fresh random
        /// AppId.
        /// </summary>
        public static void BindCertificate(int port, byte[] certHash, bool remove)
        {
            // Describe the binding of a certificate to an IP address 
            HTTP_SERVICE_CONFIG_SSL_SET httpSrvConfigInfoSSLSet = new HTTP_SERVICE_CONFIG_SSL_SET();
            HTTP_SERVICE_CONFIG_SSL_KEY httpServiceConfigSSLKey = new HTTP_SERVICE_CONFIG_SSL_KEY();

            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Parse("0.0.0.0"), port);

            // This structure will contain an IP address and the port to bind to
            // "What IP addresses does this computer have?":
            // http://msdn.microsoft.com/en-us/library/ms740506(v=VS.85).aspx
            System.Net.SocketAddress socketAddress = ipEndPoint.Serialize();

            // Serialize yields the 16-byte IPv4 socket address: the family first, then the port in
            // network byte order, then the address. Port 8443 (0x20FB) appears as bytes 0x20 and
            // 0xFB at offsets 2 and 3.
            var socketAddressBytes = new byte[socketAddress.Size];
            // Pinned so the garbage collector cannot move the array while native code reads the
            // address through pIpPort.
            GCHandle pinnedArray = GCHandle.Alloc(socketAddressBytes, GCHandleType.Pinned);

            for (int i = 0; i < socketAddress.Size; i++)
            {
                socketAddressBytes[i] = socketAddress[i];
            }
            
            httpServiceConfigSSLKey.pIpPort = pinnedArray.AddrOfPinnedObject();

            // Describe SSL parameters see: urlprefix = http://*:Y/path, and SNI = enabled, ssl cert is bound to port Y => self-hosting service=>http://msdn.microsoft.com/en-us/library/ms733791.aspx
            GCHandle pinnedArraySsl = GCHandle.Alloc(certHash, GCHandleType.Pinned);

            // pSslHash points at the pinned certHash and SslHashLength is its byte count, for
            // example 20 for a SHA-1 thumbprint. The check mode, flags and revocation settings
            // stay 0.
            HTTP_SERVICE_CONFIG_SSL_PARAM sslParam = new HTTP_SERVICE_CONFIG_SSL_PARAM
            {
                AppId = Guid.NewGuid(),
                DefaultCertCheckMode = 0,
                DefaultFlags = 0,
                DefaultRevocationFreshnessTime = 0,
                DefaultRevocationUrlRetrievalTimeout = 0,
                pSslCertStoreName = StoreName.My.ToString(),
                pSslHash = pinnedArraySsl.AddrOfPinnedObject(),
                SslHashLength = certHash.Length
            };

            httpSrvConfigInfoSSLSet.Key = httpServiceConfigSSLKey;
            httpSrvConfigInfoSSLSet.Param = sslParam;

            // Allocate memory for structure 
            int configInfoBufferSize = Marshal.SizeOf(httpSrvConfigInfoSSLSet);
            IntPtr ptrConfigInfo = Marshal.AllocCoTaskMem(configInfoBufferSize);
            Marshal.StructureToPtr(httpSrvConfigInfoSSLSet, ptrConfigInfo, false);

            int httpApi = 0;
            try
            {
                // Initialize HTTP server so we can register a cert to use with an IP:PORT 
                // http://msdn.microsoft.com/en-us/library/aa364510(VS.85).aspx 
                HTTPAPI_VERSION version = new HTTPAPI_VERSION(1, 0);
                // Initialization sits inside the try, so the finally block frees the configuration
                // block whatever happens from here on.
                httpApi = HttpInitialize(version, HTTP_INITIALIZE_CONFIG, IntPtr.Zero);

                if (httpApi != 0)
                    throw GetException("HttpInitialize", httpApi);

                // Matches any existing binding by the IP address and port in the key.
                httpApi = HttpDeleteServiceConfiguration(
                    IntPtr.Zero,
                    HTTP_SERVICE_CONFIG_ID.HttpServiceConfigSSLCertInfo,
                    ptrConfigInfo,
                    Marshal.SizeOf(httpSrvConfigInfoSSLSet),
                    IntPtr.Zero);

                if (remove)
                {
                    if (httpApi != 0)
                        throw GetException("HttpDeleteServiceConfiguration", httpApi);

                    return;
                }

                // http://msdn.microsoft.com/en-us/library/aa364510(VS.85).aspx 
                httpApi = HttpSetServiceConfiguration(
                    IntPtr.Zero,
                    HTTP_SERVICE_CONFIG_ID.HttpServiceConfigSSLCertInfo,
                    ptrConfigInfo,
                    Marshal.SizeOf(httpSrvConfigInfoSSLSet),
                    IntPtr.Zero);

                if (httpApi != 0)
                    throw GetException("HttpSetServiceConfiguration", httpApi);
            }
            finally
            {
                Marshal.FreeCoTaskMem(ptrConfigInfo);

                httpApi = HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
                if (httpApi != 0)
                    throw GetException("HttpTerminate", httpApi);
            }
        }

        /// <summary>
        /// Wraps the status in a plain Exception whose message is the function name, " failed: ",
        /// and then the system message for the code.
        /// </summary>
        internal static Exception GetException(string fcn, int errorCode)
        {
            return new Exception($"{fcn} failed: {GetWin32ErrorMessage(errorCode)}");
        }

        /// <summary>
        /// Converts the Win32 code to an HRESULT because Marshal.GetExceptionForHR expects one,
        /// then takes the message of the exception the framework maps it to.
        /// </summary>
        internal static string GetWin32ErrorMessage(int errorCode)
        {
            int hr = HRESULT_FROM_WIN32(errorCode);
            Exception exc = Marshal.GetExceptionForHR(hr);
            return exc.Message;
        }

        /// <summary>
        /// Follows the Win32 HRESULT_FROM_WIN32 rule. Codes at or below 0 pass unchanged; others
        /// keep their low 16 bits under facility 7 with the failure bit set, so 5 becomes
        /// 0x80070005 and 183 becomes 0x800700B7.
        /// </summary>
        private static int HRESULT_FROM_WIN32(int errorCode)
        {
            if (errorCode <= 0)
            {
                return errorCode;
            }

            return (int) (((uint) errorCode & 0x0000FFFF) | (7u << 16) | 0x80000000);
        }
    }
}
