/*
 * Tests one user against a search pattern on either its user name or its email. Each method passes
 * BySearchPattern a selector for the field to compare.
 */
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Management.Iface {
	public class UserFilter : Filter<User> {
		public bool BySearchPatternUsername(User userToFilter, string searchPattern, bool isCaseSensitive)
		{
			return this.BySearchPattern(userToFilter, searchPattern, isCaseSensitive, user => user.UserName);
		}

		public bool BySearchPatternEmail(User userToFilter, string searchPattern, bool isCaseSensitive)
		{
			return this.BySearchPattern(userToFilter, searchPattern, isCaseSensitive, user => user.Email);
		}
	}
}
