using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.Management.Iface
{
    public class UserFilter: Filter<User>
    {
        /// <summary>
        /// Filters specified <paramref name="userToFilter"/> based on the <paramref name="searchPattern"/> compared to its user name.
        /// </summary>
        /// <returns>True if userToFilter UserName contains searchPattern, false otherwise</returns>
        public bool BySearchPatternUsername(User userToFilter, string searchPattern, bool isCaseSensitive)
        {
            // Substring match on UserName. An empty pattern accepts every user, and a user without
            // a name fails any other pattern.
            return BySearchPattern(userToFilter, searchPattern, isCaseSensitive, user => user.UserName);
        }

        /// <summary>
        /// Filters specified <paramref name="userToFilter"/> based on the <paramref name="searchPattern"/> compared to its email.
        /// </summary>
        /// <returns>True if userToFilter email contains searchPattern, false otherwise</returns>
        public bool BySearchPatternEmail(User userToFilter, string searchPattern, bool isCaseSensitive)
        {
            // Substring match on Email. An empty pattern accepts every user, and a user without an
            // email fails any other pattern.
            return BySearchPattern(userToFilter, searchPattern, isCaseSensitive, user => user.Email);
        }
    }
}
