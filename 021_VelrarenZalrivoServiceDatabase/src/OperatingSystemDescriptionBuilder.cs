/*
 * Turns the version fields an engine reports into a display name and a dotted version string.
 * BuildOsNameString asks GetNtName for a name only on the NT platform, falls back to "Windows
 * major.minor" when no name is found, and then appends the trimmed service pack text.
 */
using System;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Names a Windows version from the fields an engine reports (those of OSVERSIONINFOEX).
    /// </summary>
    public static class OperatingSystemDescriptionBuilder
    {
        /// <summary>
        /// platformId value of the NT family; any other platform goes straight to the numeric
        /// fallback.
        /// </summary>
        private const int Win32Nt = 2;
        /// <summary>
        /// productType value of a workstation; any other product type picks the server names below.
        /// </summary>
        private const int NtWorkstation = 1;

        /// <summary>
        /// For example 6.1 build 7601, product type 1 and "Service Pack 1" give
        /// "Windows 7 Service Pack 1"; a version with no known name gives "Windows 6.5".
        /// </summary>
        public static string BuildOsNameString(int majorVersion, int minorVersion, int buildNumber, int platformId, string csdVersion, int suiteMask, int productType)
        {
            string name = platformId == Win32Nt
                              ? GetNtName(majorVersion, minorVersion, buildNumber, productType == NtWorkstation)
                              : null;
            if (name == null)
            {
                name = string.Format("Windows {0}.{1}", majorVersion, minorVersion);
            }
            // A null or empty csdVersion leaves the name unchanged; otherwise the text is trimmed
            // and joined with one space, so "Windows XP" and " Service Pack 3" give "Windows XP
            // Service Pack 3".
            return string.IsNullOrEmpty(csdVersion) ? name : name + " " + csdVersion.Trim();
        }

        public static string BuildOsVersionString(int majorVersion, int minorVersion, int buildNumber)
        {
            return string.Format("{0}.{1}.{2}", majorVersion, minorVersion, buildNumber);
        }

        private static string GetNtName(int major, int minor, int build, bool workstation)
        {
            // Packs the version into one key: 6.1 gives 61 and 10.0 gives 100.
            switch (major * 10 + minor)
            {
                case 50: return "Windows 2000";
                case 51: return "Windows XP";
                case 52: return workstation ? "Windows XP Professional x64 Edition" : "Windows Server 2003";
                case 60: return workstation ? "Windows Vista" : "Windows Server 2008";
                case 61: return workstation ? "Windows 7" : "Windows Server 2008 R2";
                case 62: return workstation ? "Windows 8" : "Windows Server 2012";
                case 63: return workstation ? "Windows 8.1" : "Windows Server 2012 R2";
                case 100:
                    if (workstation)
                    {
                        // Windows 10 and 11 both report 10.0, so the build decides: build 19045
                        // gives Windows 10, and 22000 or later gives Windows 11.
                        return build >= 22000 ? "Windows 11" : "Windows 10";
                    }
                    // Server releases also share 10.0: builds below 17763 give 2016, 17763 to
                    // 20347 give 2019, and 20348 or later give 2022.
                    return build >= 20348 ? "Windows Server 2022" : build >= 17763 ? "Windows Server 2019" : "Windows Server 2016";
                // Null makes the caller write the plain version number.
                default: return null;
            }
        }
    }
}
