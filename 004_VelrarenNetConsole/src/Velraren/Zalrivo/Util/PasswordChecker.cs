using System;
using System.Resources;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Implements methods for checking password strength.
    /// </summary>
    public class PasswordChecker
    {
        /// <summary>
        /// Key name for minimum length.
        /// </summary>
        internal const string MinimumLengthKey = "Minimum Length";

        /// <summary>
        /// Key name for alphanumeric use.
        /// </summary>        
        internal const string UseAlphanumericKey = "Use alpha-numeric characters";

        /// <summary>
        /// Key name for non-alphanumeric use.
        /// </summary>
        internal const string UseNonAlphanumericKey = "Use non alpha-numeric characters";

        /// <summary>
        /// Key name for blank passwords allowance.
        /// </summary>
        internal const string AllowBlankPasswordKey = "Allow blank password";

        #region Fields

        /// <summary>
        /// Internal store for configuration.
        /// </summary>
        private readonly Dictionary<string, string> _configuration;

        /// <summary>
        /// Resource manager to be used for obtaining error strings.
        /// </summary>
        private readonly ResourceManager _resourceManager;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets minimum allowed length of a password.
        /// </summary>
        private int MinimumLength
        {
            get
            {
                // Values are parsed on every read, so a malformed value throws FormatException
                // during GetErrors rather than in the constructor.
                return int.Parse(_configuration[MinimumLengthKey]);
            }
        }

        /// <summary>
        /// Gets value indicating whether alphanumeric characters are required.
        /// </summary>
        private bool UseAlphanumeric
        {
            get
            {
                return bool.Parse(_configuration[UseAlphanumericKey]);
            }
        }

        /// <summary>
        /// Gets value indicating whether non-alphanumeric characters are required.
        /// </summary>
        private bool UseNonAlphanumeric
        {
            get
            {
                return bool.Parse(_configuration[UseNonAlphanumericKey]);
            }
        }

        /// <summary>
        /// Gets vallue indicating whether blank passwords are allowed.
        /// </summary>
        private bool AllowBlankPassword
        { 
            get 
            { 
                return bool.Parse(_configuration[AllowBlankPasswordKey]); 
            } 
        }
        
        #endregion

        /// <summary>
        /// Initializes a <code>PasswordChecker</code> with specified configuration parameters.
        /// </summary>
        /// <param name="configData">Configuration parameters.</param>
        /// <param name="resourceManager">Resource manager to be used when extracting error texts.</param>
        public PasswordChecker(Dictionary<string, string> configData, ResourceManager resourceManager)
        {
            // The constructor checks only that the four keys exist, not that their values parse.
            if (configData == null)
            {
                throw new ArgumentNullException("configData");
            }

            if (!configData.ContainsKey(MinimumLengthKey))
            {
                throw new ArgumentException(string.Format("Missing key: '{0}'", MinimumLengthKey));
            }

            if (!configData.ContainsKey(UseAlphanumericKey))
            {
                throw new ArgumentException(string.Format("Missing key: '{0}'", UseAlphanumericKey));
            }

            if (!configData.ContainsKey(UseNonAlphanumericKey))
            {
                throw new ArgumentException(string.Format("Missing key: '{0}'", UseNonAlphanumericKey));
            }

            if (!configData.ContainsKey(AllowBlankPasswordKey))
            {
                throw new ArgumentException(string.Format("Missing key: '{0}'", AllowBlankPasswordKey));
            }

            // The dictionary is copied, so later changes to the caller's dictionary do not alter
            // the rules.
            _configuration = new Dictionary<string, string>(configData);
            _resourceManager = resourceManager;
        }

        /// <summary>
        /// Gets the list of errors for specified password. If the list is empty then the password can be used.
        /// </summary>
        /// <param name="password">Password the check.</param>
        /// <returns>List of errors.</returns>
        public string[] GetErrors(string password)
		{
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            var errors = new List<string>();

            // Checks are independent and all run; an empty password with blank passwords
            // disallowed and a minimum length of 8 yields both this error and the length error.
            if (password == string.Empty && !AllowBlankPassword)
            {
                errors.Add(_resourceManager.GetString("L0200"));
            }

            if (password.Length < MinimumLength)
            {
                // The L0201 text is expected to take the minimum length as its {0} argument.
                errors.Add(string.Format(_resourceManager.GetString("L0201"), MinimumLength));
            }

            if (UseAlphanumeric && !HasAlphanumericChars(password))
            {
                errors.Add(_resourceManager.GetString("L0202"));
            }

            // With both character rules on, "abc123" passes the first and fails this one, while
            // "abc12!" passes both.
            if (UseNonAlphanumeric && !HasNonAlphanumericChars(password))
            {
                errors.Add(_resourceManager.GetString("L0203"));
            }

            // An empty array means the password is acceptable.
            return errors.ToArray();
		}

        /// <summary>
        /// Checks whether specified string contains both letters and digits.
        /// </summary>
        /// <param name="password">String to check.</param>
        /// <returns><code>true</code> if the string contains both letters and digits, <code>false</code> otherwise.</returns>
        private static bool HasAlphanumericChars(string password)
        {
            // Both flags must be set by the end; a password of letters only, such as "abcdef",
            // fails this rule.
            var hasNumbers = false;
            var hasLetters = false;

            foreach (var ch in password)
            {
                if (char.IsLetter(ch))
                {
                    hasLetters = true;
                }

                // char.IsNumber also accepts non-decimal numeric characters, which is broader than
                // the char.IsLetterOrDigit test used for the non-alphanumeric rule.
                if (char.IsNumber(ch))
                {
                    hasNumbers = true;
                }
            }

            return hasNumbers && hasLetters;
        }

        /// <summary>
        /// Checks whether specified string contains at least one character which is not a digit or a letter.
        /// </summary>
        /// <param name="password">String to check.</param>
        /// <returns><code>true</code> if the string contains at least one character which is not a digit or a letter, <code>false</code> otherwise.</returns>
        private static bool HasNonAlphanumericChars(string password)
        {
            foreach (var ch in password)
            {
                if (!char.IsLetterOrDigit(ch))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
