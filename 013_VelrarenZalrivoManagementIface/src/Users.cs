/*
 * Keeps user accounts and the login audit trail in the Zalrivo database through Entity Framework.
 * Every public method opens a short-lived context from the connection string given to the
 * constructor, so no entity stays attached between calls. Add, update and remove all end in
 * SaveUser, which writes whatever state the entity itself tracks (added, modified or deleted).
 * Most methods log failures and return false, null or an empty array instead of throwing; argument
 * checks made before their try blocks still throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity.Core.Objects;
using Velraren.Zalrivo.Model;
using log4net;
using System.Reflection;
using Velraren.Zalrivo.Util;
using Velraren.LinqExtensions;
using System.Data.Common;
using System.Data;
using System.Threading;

namespace Velraren.Zalrivo.Management.Iface
{
	public class Users : IUsers
	{
		private readonly string _connectionString;

		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public Users(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				throw new ArgumentNullException("connectionString");

			_connectionString = connectionString;
		}

		public User[] GetUsers()
		{
			using (var context = new ZalrivoEntities(_connectionString))
			{
				// Read into an array inside the using block; this method has no catch, so database
				// errors reach the caller.
				var users = context.Users.ToArray();

				return users;
			}
		}

		public bool AddUser(User user)
		{
			if (user == null)
				throw new ArgumentNullException("user");

			// SaveUser writes the state the entity tracks, so an entity in any state other than
			// Added would not be inserted here.
			if (user.ChangeTracker.State != ObjectState.Added)
				throw new ArgumentException("user entity should be in Added state");

			try
			{
				// The id is assigned before the duplicate check, so the caller's object keeps the
				// new id even when the add fails.
				if (user.UserId == Guid.Empty)
				{
					user.UserId = Guid.NewGuid();
				}

				if (!IsDuplicate(user))
				{
					SaveUser(user);

					return true;
				}

				// Thrown inside the try on purpose: the catch below logs it and the caller just
				// gets false.
				throw new InvalidOperationException("Cannot add duplicate user with duplicate username");
			}
			catch (Exception ex)
			{
				_log.Error("Unable to add User " + user.UserName, ex);
				return false;
			}
		}

		public bool UpdateUser(User user)
		{
			if (user == null)
				throw new ArgumentNullException("user");

			if (user.UserId == Guid.Empty)
				throw new InvalidOperationException("You cannot update user with Emtpy UserId. If you are adding new user, use AddUser method instead.");

			// For example, on a thread whose UI culture is en-US, an empty LanguageCode becomes
			// "en-US".
			if (string.IsNullOrEmpty(user.LanguageCode))
				user.LanguageCode = Thread.CurrentThread.CurrentUICulture.IetfLanguageTag;

			try
			{
				SaveUser(user);
				return true;
			}
			catch (Exception ex)
			{
				_log.Error("Unable to update User " + user.UserName, ex);
				return false;
			}
		}

		private void SaveUser(User user)
		{
			using (var context = new ZalrivoEntities(_connectionString))
			{
				// The entity's own change-tracking state decides whether this becomes an insert,
				// an update or a delete.
				context.Users.ApplyChanges(user);

				context.SaveChanges();
			}
		}

		public bool RemoveUser(User user)
		{
			if (user == null)
				throw new ArgumentNullException("user");

			try
			{
				// Deletion goes through the same SaveUser path; marking the entity is what turns
				// the save into a delete.
				user.MarkAsDeleted();
				SaveUser(user);
				return true;
			}
			catch(Exception ex)
			{
				_log.Error("Unable to remove User " + user.UserName, ex);
				return false;
			}
		}

		public User GetUser(string username)
		{
			if (string.IsNullOrEmpty(username))
				return null;

			try
			{
				using (var context = new ZalrivoEntities(_connectionString))
				{
					const string query = @"SELECT VALUE u FROM Users as u WHERE u.UserName = @userName";

					var param = new ObjectParameter("userName", username);

					// Entity SQL with the name passed as a parameter. If more than one user has
					// the name, SingleOrDefault throws, and the catch returns null.
					var q = new ObjectQuery<User>(query, context) { Parameters = { param } };

					return q.SingleOrDefault();
				}
			}
			catch (Exception ex)
			{
				_log.Error(string.Format("Unable to get User by name \"{0}\"", username), ex);
				return null;
			}
		}

		public User GetUser(Guid id)
		{
			if (id == Guid.Empty)
			{
				_log.Warn("Attempt to get user by id with Guid.Empty");
				return null;
			}

			try
			{
				using (var context = new ZalrivoEntities(_connectionString))
				{
					var result = (from u in context.Users where u.UserId == id select u).SingleOrDefault();

					return result;
				}
			}
			catch (Exception ex)
			{
				_log.Error("Unable to get User by id " + id, ex);
				return null;
			}
		}


		public bool IsValid(string userName, string passwordHash)
		{
			try
			{
				_log.Debug("Authenticating user");

				using (var context = new ZalrivoEntities(_connectionString))
				{
					// True only when a row matches both the name and the hash exactly; any
					// database error counts as not valid.
					return context.Users.Any(u => u.UserName == userName && u.PasswordHash == passwordHash);
				}
			}
			catch (Exception ex)
			{
				_log.Error("Error loading user by username and password hash.", ex);

				return false;
			}
		}

		public void AuditTrail(string userName, bool success, string reason)
		{
			try
			{
				using (var context = new ZalrivoEntities(_connectionString))
				{
					// GetUser opens its own context; this context is used only to add and save the
					// audit row.
					var user = GetUser(userName);
					if (user != null)
					{
						 context.LoginAuditTrails.AddObject(new LoginAuditTrail()
						 {
							 AttemptDateTime = DateTime.UtcNow,
							 UserId = user.UserId,
							 Success = success,
							 UserName = userName,
							 Reason = reason
						 });
					}
					else
					{
						// When no user has the name, the name is looked up as a node name, so node
						// logins are audited as well.
						const string query =
								@"SELECT VALUE n FROM Nodes as n WHERE n.Name = @userName";

						var param = new ObjectParameter("userName", userName);

						var q = new ObjectQuery<Node>(query, context) { Parameters = { param } };
						var node = q.SingleOrDefault();
						if (node != null)
						{
							context.LoginAuditTrails.AddObject(new LoginAuditTrail()
							{
								AttemptDateTime = DateTime.UtcNow,
								NodeId = node.NodeId,
								Success = success,
								UserName = userName,
								Reason = reason
							});
						}
						else
						{
							// Unknown names are still recorded, with an empty UserId and no
							// NodeId.
							context.LoginAuditTrails.AddObject(new LoginAuditTrail()
							{
								AttemptDateTime = DateTime.UtcNow,
								Success = success,
								UserName = userName,
								Reason = reason,
								UserId = Guid.Empty
							});
						}
					}

					
					context.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				// Audit failures are only logged, so a failed write never stops the login flow
				// that called this method.
				_log.Error("Error when creating audit trail for a user/computer " + userName, ex);
			}
		}

		public bool IsFirstTimeLogged(string userName)
		{
			try
			{
				using (var context = new ZalrivoEntities(_connectionString))
				{
					var numberOfLogins = context.LoginAuditTrails
						.Where(x => x.UserName == userName)
						.Count();
					// Counts every recorded attempt under the name. With 0 or 1 rows the result is
					// true; with 2 or more it is false.
					return numberOfLogins > 1 ? false : true;
				}
			}
			catch (Exception ex)
			{
				_log.Error("Error when checking first time login for user " + userName, ex);
				return false;
			}
		}

		private bool IsDuplicate(User user)
		{
			using (var context = new ZalrivoEntities(_connectionString))
			{
				// Matches on UserName only, so an existing name blocks the add whatever the id is.
				return context.Users.Any(u => u.UserName == user.UserName);
			}
		}

		public LoginAuditTrail[] GetLoginAuditTrail(RemoteQuery query, out RemoteQueryResult queryResult, bool includeNodes, bool includeUsers)
		{
			var results = new List<LoginAuditTrail>();
			// Set before the try, so after an error the caller still gets the paging info, with
			// default counts and an empty array.
			queryResult = new RemoteQueryResult { PagingInfo = query.PagingInfo };
			try
			{
				using (var context = new ZalrivoEntities(_connectionString))
				{
					var queryAll = GetLoginAuditQuery(includeNodes, includeUsers, context);
					var filteredQuery = query.Apply(queryAll);
					filteredQuery = filteredQuery.AsExpandable();
					// TotalCount counts every audit row of the chosen kind; ResultCount counts
					// what remains after the filter, before paging.
					queryResult.TotalCount = queryAll.Count();
					queryResult.ResultCount = filteredQuery.Count();
					var pagedQuery = filteredQuery.Paginate(query.PagingInfo);
					results = pagedQuery.ToList();
				}
			}
			catch (Exception ex)
			{
				_log.Error("Error while trying to load login audit results.", ex);
			}

			return results.ToArray();
		}

		private IQueryable<LoginAuditTrail> GetLoginAuditQuery(bool includeNodes, bool includeUsers, ZalrivoEntities context)
		{
			// Exactly one of the two flags must be true. If both are true or both are false, the
			// exception below is caught and logged by GetLoginAuditTrail, which then returns an
			// empty array.
			if (includeUsers && !includeNodes)
			{
				return context.LoginAuditTrails.Where(x => x.UserId != null);
			}

			if (!includeUsers && includeNodes)
			{
				return context.LoginAuditTrails.Where(x => x.NodeId != null);
			}
			throw new ArgumentOutOfRangeException();
		}
	}
}
