/*
 * Turns the English names of three built-in service accounts into the names the running Windows
 * reports for them. It does this by translating their well-known SIDs back to NTAccount names. Any
 * other name is returned unchanged.
 */
using System.Security.Principal;

namespace Velraren.Zalrivo.Util
{
    public class WindowsUserHelper
    {
        public const string NetworkServiceName = @"NT AUTHORITY\NETWORK SERVICE";
        public const string LocalServiceName = @"NT AUTHORITY\LOCAL SERVICE";
        public const string LocalSystemName = @"NT AUTHORITY\LOCAL SYSTEM";

        /// <summary>
        /// Well-known SIDs like these need no domain SID, so null is passed.
        /// </summary>
        public static readonly SecurityIdentifier NetworkServiceSI = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
        
        public static readonly SecurityIdentifier LocalServiceSI = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);

        public static readonly SecurityIdentifier LocalSystemSI = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);

        /// <summary>
        /// Gets the localized name. If the user is among the well-known users gets the localized name, otherwise returns the
        /// name itself.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetLocalizedName(string name)
        {
            // The match is exact and case-sensitive, so a spelling such as "nt authority\network
            // service" falls through and is returned as given.
            switch (name)
            {
                case NetworkServiceName:
                    // Translate looks up the SID in the operating system's account database, which
                    // yields the account name in the system's language.
                    var networkServiceAccount = (NTAccount)NetworkServiceSI.Translate(typeof(NTAccount));
                    return networkServiceAccount.Value;
                case LocalServiceName:
                    var localServiceAccount = (NTAccount)LocalServiceSI.Translate(typeof(NTAccount));
                    return localServiceAccount.Value;
                case LocalSystemName:
                    var localSystemAccount = (NTAccount)LocalSystemSI.Translate(typeof(NTAccount));
                    return localSystemAccount.Value;
            }

            return name;
        }
    }
}
