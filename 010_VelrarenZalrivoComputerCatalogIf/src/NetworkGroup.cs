using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
    public class NetworkGroup
    {
        /// <summary>
        /// Root of the WinNT directory provider, browsed by BrowseNetwork.
        /// </summary>
        private const string AD_LOCAL_PREFIX = "WinNT:";
        private const string DOMAIN = "Domain";
        private const string COMPUTER = "Computer";

        [DllImport("netapi32.dll", CharSet = CharSet.Auto)]
        static extern int NetWkstaGetInfo(string server, int level, out IntPtr info);

        [DllImport("netapi32.dll")]
        static extern int NetApiBufferFree(IntPtr pBuff);

        /// <summary>
        /// Managed copy of the level-100 workstation record; field order must match the native
        /// layout for PtrToStructure to read it correctly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        class WKSTA_INFO_100
        {
           public int wki100_platform_id;
           [MarshalAs(UnmanagedType.LPWStr)] public string wki100_computername;
           [MarshalAs(UnmanagedType.LPWStr)] public string wki100_langroup;
           public int wki100_ver_major;
           public int wki100_ver_minor;
        }

        public NetworkGroup(string name)
        {
            Name = name;
        }

        public static NetworkGroup Current
        {
            get
            {
                IntPtr pWkstaInfo = IntPtr.Zero;
                // A null server queries the local machine, and level 100 selects the
                // WKSTA_INFO_100 layout.
                int errorCode = NetWkstaGetInfo(null, 100, out pWkstaInfo);
                if (errorCode != 0)
                {
                    throw new Win32Exception(errorCode);
                }
                WKSTA_INFO_100 wkstaInfo = (WKSTA_INFO_100)Marshal.PtrToStructure(pWkstaInfo, typeof(WKSTA_INFO_100));
                string networkGroup = wkstaInfo.wki100_langroup;
                // The strings were already copied into the managed object, so the native buffer
                // can be freed here.
                NetApiBufferFree(pWkstaInfo);
                return new NetworkGroup(networkGroup);
            }
        }

        public static NetworkGroup None
        {
            get
            {
                // An empty name stands for no group, and each access returns a new instance.
                return new NetworkGroup(String.Empty);
            }
        }

        public static IEnumerable<NetworkGroup> BrowseNetwork()
        {
            DirectoryEntry localDirectory = new DirectoryEntry(AD_LOCAL_PREFIX);
            DirectoryEntries children = localDirectory.Children;
            children.SchemaFilter.Add(DOMAIN);
            return children.Cast<DirectoryEntry>()
                           .Select(domain => new NetworkGroup(domain.Name));  
        }

        public string Name
        {
            get;
            private set;
        }

        public IEnumerable<string> GetComputerNames()
        {
            string networkGroupPath = string.Concat("WinNT://", Name); 
            DirectoryEntry networkGroup = new DirectoryEntry(networkGroupPath);
            DirectoryEntries networkComputers = networkGroup.Children;
            networkComputers.SchemaFilter.Add(COMPUTER);
            return networkComputers.Cast<DirectoryEntry>()
                                   .Select(computer => computer.Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
