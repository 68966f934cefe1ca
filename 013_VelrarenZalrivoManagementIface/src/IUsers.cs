/*
 * Contract for user accounts: listing, lookup, saving, password-hash validation and the login
 * audit trail.
 */
using System;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
	public interface IUsers
	{
		User[] GetUsers();
		bool AddUser(User user);
		bool RemoveUser(User user);
		User GetUser(string username);
		User GetUser(Guid id);
		bool UpdateUser(User user);
		bool IsValid(string userName, string passwordHash);
		void AuditTrail(string userName, bool success, string reason);
		bool IsFirstTimeLogged(string userName);
		/// <summary>
		/// The query result is returned through the out parameter alongside the page of audit rows.
		/// </summary>
		LoginAuditTrail[] GetLoginAuditTrail(RemoteQuery remoteQuery, out RemoteQueryResult queryResult, bool includeNodes, bool includeUsers);
	}
}
