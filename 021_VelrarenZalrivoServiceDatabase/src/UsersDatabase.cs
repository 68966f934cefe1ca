/*
 * Stores user accounts and records and queries the login audit trails for users and computers
 * through Entity Framework. Each method opens its own ZalrivoEntities context from the base class
 * connection string and disposes it before returning. Most methods catch exceptions, log them and
 * return false, null or an empty array; null-argument and state checks placed before a try still
 * throw. AddUser, UpdateUser and RemoveUser all end in SaveUser, which applies the entity's
 * tracked state. The two delete-old methods instead run through a DataContextWrapper that can join
 * a caller's transaction and let their exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Threading;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using EntityFramework.Extensions;
using Velraren.LinqExtensions;
using log4net;

using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Database
{
    public class UsersDatabase : AbstractDatabase, IUsersDatabase
    {
        /// <summary>
        /// One static logger, named after the declaring type, is shared by all instances.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UsersDatabase(string entityConnectionString, string rawConnectionString, ISpecificDatabase specificDatabase)
            : base(entityConnectionString, rawConnectionString, specificDatabase)
        {
        }

        #region Implementation of IUsersDatabase

        public User[] GetUsers()
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                return context.Users.ToArray();
            }
        }

        /// <summary>
        /// Throws for a null user or one whose tracker is not in Added state. Otherwise it returns
        /// true once saved, and false after logging for a duplicate user name or any save failure.
        /// </summary>
        public bool AddUser(User user)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            if (user.ChangeTracker.State != ObjectState.Added) throw new ArgumentException("user entity should be in Added state");
            try
            {
                // The key is assigned here when empty, so the row is inserted with a generated id.
                if (user.UserId == Guid.Empty)
                {
                    user.UserId = Guid.NewGuid();
                }

                if (!IsDuplicate(user))
                {
                    SaveUser(user);
                    return true;
                }
                // The catch below handles this exception too, so callers see false and a log entry
                // rather than the exception.
                throw new InvalidOperationException("Cannot add duplicate user with duplicate username");
            }
            catch (Exception ex)
            {
                _log.Error("Unable to add User " + user.UserName, ex);
                return false;
            }
        }

        /// <summary>
        /// Throws for a null user or an empty UserId. Updates never create ids; that is AddUser's
        /// job.
        /// </summary>
        public bool UpdateUser(User user)
        {
            if (user == null)
                throw new ArgumentNullException("user");
            if (user.UserId == Guid.Empty)
            {
                throw new InvalidOperationException("You cannot update user with Emtpy UserId. If you are adding new user, use AddUser method instead.");
            }

            if (String.IsNullOrEmpty(user.LanguageCode))
            {
                // A missing language code is filled from the thread's UI culture, for example
                // "en-US", before saving.
                user.LanguageCode = Thread.CurrentThread.CurrentUICulture.IetfLanguageTag;
            }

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

        /// <summary>
        /// ApplyChanges replays the entity's tracker state (Added, Modified or Deleted) into a
        /// fresh context, and SaveChanges then issues the matching insert, update or delete.
        /// </summary>
        private void SaveUser(User user)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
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
                // Setting the tracker to Deleted is what makes SaveUser delete the row instead of
                // updating it.
                user.MarkAsDeleted();
                SaveUser(user);
                return true;
            }
            catch (Exception ex)
            {
                _log.Error("Unable to remove User " + user.UserName, ex);
                return false;
            }
        }

        /// <summary>
        /// A null or empty name returns null without querying. SingleOrDefault gives null for no
        /// match and throws for several matches, which the catch turns into null.
        /// </summary>
        public User GetUser(string username)
        {
            if (!String.IsNullOrEmpty(username))
            {
                try
                {
                    using (var context = new ZalrivoEntities(_entityConnectionString))
                    {
                        return
                            context.CreateQuery<User>("SELECT VALUE u FROM Users as u WHERE u.UserName = @userName", new ObjectParameter("userName", username))
                                   .SingleOrDefault();
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(string.Format("Unable to get User by name \"{0}\"", username), ex);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Guid.Empty is rejected with a warning and null, without touching the database.
        /// </summary>
        public User GetUser(Guid id)
        {
            if (id != Guid.Empty)
            {
                try
                {
                    using (var context = new ZalrivoEntities(_entityConnectionString))
                    {
                        return context.Users.Where(u => u.UserId == id).SingleOrDefault();
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Unable to get User by id " + id, ex);
                    return null;
                }
            }
            _log.Warn("Attempt to get user by id with Guid.Empty");
            return null;
        }

        /// <summary>
        /// Returns true only when one stored row matches both the name and the hash exactly. The
        /// caller must hash the password the same way the stored value was produced. Database
        /// errors yield false.
        /// </summary>
        public bool IsValid(string userName, string passwordHash)
        {
            try
            {
                _log.Debug("Authenticating user");
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    return context.Users.Any(u => u.UserName == userName && u.PasswordHash == passwordHash);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error loading user by username and password hash.", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes one attempt with a UTC timestamp. A null user is allowed and leaves UserId unset.
        /// Failures are logged only, so a failed audit write never reaches the caller.
        /// </summary>
        public void UserAuditTrail(string userName, User user, bool success)
        {
            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    var auditEntry = new LoginAuditTrail()
                    {
                        AttemptDateTime = DateTime.UtcNow,
                        Success = success,
                        UserName = userName
                    };

                    if (user != null)
                        auditEntry.UserId = user.UserId;

                    context.LoginAuditTrails.AddObject(auditEntry);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                _log.Error(string.Concat("Error when creating audit trail for a user", userName), ex);
            }
        }

        /// <summary>
        /// Like UserAuditTrail, but this entity gets its own new Guid key, and a null node leaves
        /// NodeId unset.
        /// </summary>
        public void ComputerAuditTrail(string fullName, bool success, string reason, Node node)
        {
            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    var auditEntry = new ComputerAuditTrail()
                    {
                        Id = Guid.NewGuid(),
                        AttemptDateTime = DateTime.UtcNow,
                        Success = success,
                        FullName = fullName,
                        Reason = reason
                    };

                    if (node != null)
                        auditEntry.NodeId = node.NodeId;

                    context.ComputerAuditTrails.AddObject(auditEntry);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error when creating audit trail for a user/computer " + fullName, ex);
            }
        }

        /// <summary>
        /// Counts every audit row for the name, successful or not, and returns true only at zero.
        /// If the current attempt was already recorded through UserAuditTrail, this returns false.
        /// On error it also returns false.
        /// </summary>
        public bool IsFirstTimeLogged(string userName)
        {
            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    var loginsCount = context.LoginAuditTrails.Where(x => x.UserName == userName).Count();

                    return loginsCount < 1;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error when checking first time login for user " + userName, ex);
                return false;
            }
        }

        /// <summary>
        /// The name check runs in its own context, separate from the context SaveUser later opens.
        /// </summary>
        private bool IsDuplicate(User user)
        {
            using (ZalrivoEntities context = new ZalrivoEntities(_entityConnectionString))
            {
                return context.Users.Any(u => u.UserName == user.UserName);
            }
        }

        /// <summary>
        /// queryResult is created before the try, so the out value is always assigned and an error
        /// leaves an empty array with the counts unset.
        /// </summary>
        public ComputerAuditTrail[] GetComputerAuditTrail(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            List<ComputerAuditTrail> computerLogEntries = new List<ComputerAuditTrail>();

            queryResult = new RemoteQueryResult() { PagingInfo = query.PagingInfo };
            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    IQueryable<ComputerAuditTrail> items = query.Apply(context.ComputerAuditTrails.AsQueryable());

                    //Expandable extensions to allow for expressions
                    items = items.AsExpandable();

                    // TotalCount counts every row while ResultCount counts only the filtered ones.
                    // For example, 500 stored rows with 40 matching give 500 and 40, and Paginate
                    // then takes the requested page out of those 40.
                    queryResult.TotalCount = context.ComputerAuditTrails.Count();
                    queryResult.ResultCount = items.Count();

                    items = items.Paginate(query.PagingInfo);
                    computerLogEntries = items.ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error while trying to load login audit results.", ex);
            }

            return computerLogEntries.ToArray();
        }

        /// <summary>
        /// Same flow as GetComputerAuditTrail, applied to user login entries.
        /// </summary>
        public LoginAuditTrail[] GetLoginAuditTrail(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            List<LoginAuditTrail> logEntries = new List<LoginAuditTrail>();

            queryResult = new RemoteQueryResult() { PagingInfo = query.PagingInfo };
            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    IQueryable<LoginAuditTrail> items = query.Apply(context.LoginAuditTrails.AsQueryable());

                    //Expandable extensions to allow for expressions
                    items = items.AsExpandable();

                    queryResult.TotalCount = context.LoginAuditTrails.Count();
                    queryResult.ResultCount = items.Count();

                    items = items.Paginate(query.PagingInfo);
                    logEntries = items.ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error while trying to load user login audit results.", ex);
            }

            return logEntries.ToArray();
        }

        /// <summary>
        /// Removes records attempted before now minus timeSpan; with 30 days, everything older than
        /// 30 days before the current UTC time is removed. Delete() runs a bulk delete without
        /// loading the entities and returns the row count. There is no catch here.
        /// </summary>
        public void DeleteOldComputerAuditTrail(TimeSpan timeSpan, IContextTransaction tx)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);
                
                var deletedRecordCount = ctx.DataContext.ComputerAuditTrails.Where(x => x.AttemptDateTime < minTime).Delete();

                _log.DebugFormat("Deleted {0} old computer login audit trail records.", deletedRecordCount);
            }
        }

        /// <summary>
        /// Same cutoff rule as DeleteOldComputerAuditTrail, applied to user login records, within
        /// the caller's transaction when one is given.
        /// </summary>
        public void DeleteOldUserAuditTrail(TimeSpan timeSpan, IContextTransaction tx)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);

                var deletedRecordCount = ctx.DataContext.LoginAuditTrails.Where(x => x.AttemptDateTime < minTime).Delete();

                _log.DebugFormat("Deleted {0} old user login audit trail records.", deletedRecordCount);
            }
        }

        #endregion
    }
}
