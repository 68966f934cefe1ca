using System.DirectoryServices.ActiveDirectory;

namespace Velraren.Zalrivo.Util
{
    public class UserEnvironment
    {
        /// <summary>
        /// Returns true if computer is joined to a domain, false otherwise.
        /// </summary>
        public static bool IsJoinedToDomain
        {
            get
            {
                try
                {
                    // Any failure, including the case where the machine is not joined to a domain,
                    // is reported as false.
                    return !string.IsNullOrEmpty(Domain.GetComputerDomain().Name);
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

        }
    }
}
