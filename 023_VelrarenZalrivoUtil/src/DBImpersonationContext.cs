/*
 * Holds a username, domain and password that cannot change after construction, plus a static
 * Instance slot that any code may set or read and that stays null until assigned.
 */
using System.Security.Principal;

namespace Velraren.Zalrivo.Util
{
    public class DBImpersonationContext
    {
        public DBImpersonationContext(string username, string domain, string password)
        {
            Username = username;
            Domain = domain;
            Password = password;
        }


        public string Username
        {
            get; private set;
        }
        public string Domain
        {
            get; private set;
        }
        public string Password
        {
            get; private set;
        }

        public static DBImpersonationContext Instance { get; set; }
    }
}
