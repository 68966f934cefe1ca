/*
 * Checks a username and password hash against the users database, rejecting null or empty
 * arguments before any lookup is made.
 */
using System;
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Service.Core
{
    public class Auth : IAuth
    {
        private readonly IUsersDatabase _users;

        /// <summary>
        /// The users database is required, so a null one fails here rather than on the first check.
        /// </summary>
        public Auth(IUsersDatabase users)
        {
            if (users == null)
                throw new ArgumentNullException("users");

            _users = users;
        }
        public bool IsValid(string username, string passwordHash)
        {
            if (string.IsNullOrEmpty(username))
                throw new ArgumentException("username can't be null or empty");
            if (string.IsNullOrEmpty(passwordHash))
                throw new ArgumentException("passwordHash can't be null or empty");

            return _users.IsValid(username, passwordHash);
        }
    }
}
