using System;
using System.Collections.Generic;
using System.DirectoryServices;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// This class adapts functions of a windows active directory
    /// </summary>
    public class ADWrapper
    {
        /// <summary>
        /// Both fields are fixed at construction, so every GetADUsers call reuses the same root
        /// entry and filter.
        /// </summary>
        private readonly DirectoryEntry _entry;
        private readonly DirectorySearcher _dSearch;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="domain"><see cref="_entry"/> domain</param>
        /// <exception cref="ArgumentNullException">If domain is null or empty.</exception>
        public ADWrapper(string domain)
        {
            if (string.IsNullOrEmpty(domain))
                throw new ArgumentNullException("domain");

            if (!domain.StartsWith("LDAP://"))
                domain = "LDAP://" + domain;

            _entry = new DirectoryEntry(domain);
            _dSearch = new DirectorySearcher(_entry);

            // Only these attributes are requested from the directory; GetProperty yields an empty
            // string for any attribute not returned.
            _dSearch.PropertiesToLoad.AddRange(new[] {
                                                     "userPrincipalName", "cn", "givenName", "sn",
                                                     "title", "mail"
                                                 });
            //search for all users
            _dSearch.Filter = "(&(objectCategory=user))";
            // a non-zero page size makes the search page through all results
            _dSearch.PageSize = 1000;
        }


        /// <summary>
        /// Gets list of users from preset active directory
        /// </summary>
        /// <returns>List of users</returns>
        public List<ADUserInfo> GetADUsers()
        {
            var userInfos = new List<ADUserInfo>();
            // Entries without a userPrincipalName end up with an empty login name and are left out
            // of the result.
            using (SearchResultCollection results = _dSearch.FindAll())
            foreach (SearchResult result in results)
            {
                var info = new ADUserInfo();
                info.LoginName = GetLoginName(result, "userPrincipalName");
                info.FirstName = GetProperty(result, "givenName");
                info.LastName = GetProperty(result, "sn");
                info.Title = GetProperty(result, "title");
                info.EmailAddress = GetProperty(result, "mail");

                if(!string.IsNullOrEmpty(info.LoginName))
                    userInfos.Add(info);
            }

            return userInfos;
        }

        /// <summary>
        /// Gets Login name from search result for preset property name
        /// </summary>
        /// <param name="searchResult">search result</param>
        /// <param name="propertyName">Property name of login field</param>
        /// <returns>Login name or empty string</returns>
        private string GetLoginName(SearchResult searchResult, string propertyName)
        {
            string login = GetProperty(searchResult, propertyName);

            if (string.IsNullOrEmpty(login))
                return string.Empty;

            // Keeps only the part before the first '@', so "user@domain" becomes "user".
            if (login.Contains("@"))
            {
                var at = login.IndexOf("@");
                login = login.Substring(0, at);
            }

            return login;
        }

        /// <summary>
        /// Returns the first value of the attribute, or an empty string when the result lacks it.
        /// </summary>
        private static string GetProperty(SearchResult searchResult,
                                  string propertyName)
        {
            if (searchResult.Properties.Contains(propertyName))
            {
                return searchResult.Properties[propertyName][0].ToString();
            }
            return string.Empty;
        }
    }
}
